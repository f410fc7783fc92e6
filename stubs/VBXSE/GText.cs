// Stand-in for the VBXSE sprite engine, which is not in the repository: written from its callers in src/.
using Microsoft.Xna.Framework;

namespace VBXSE
{
    /// <summary>
    /// A line of text at a screen position, not moved by the camera.
    /// </summary>
    public class GText : GObject
    {
        public string text;
        public Color color = Color.White;
    }
}
