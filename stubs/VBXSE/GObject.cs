// Stand-in for the VBXSE sprite engine, which is not in the repository: written from its callers in src/.
using Microsoft.Xna.Framework;

namespace VBXSE
{
    /// <summary>
    /// Something the engine draws. A larger depth is drawn first, so it lies under a smaller one.
    /// </summary>
    public class GObject
    {
        public Vector2 position;
        public int depth;
    }
}
