// Stand-in for the VBXSE sprite engine, which is not in the repository: written from its callers in src/.
using Microsoft.Xna.Framework.Graphics;

namespace VBXSE
{
    /// <summary>
    /// An image at a world position, drawn less the engine's camera offset.
    /// </summary>
    public class Sprite : GObject
    {
        internal Texture2D texture;

        public void SetPosition(float x, float y)
        {
            position.X = x;
            position.Y = y;
        }
    }
}
