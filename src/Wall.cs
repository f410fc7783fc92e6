/*
 * Holds the top-left pixel of one wall tile and tests whether a point lies strictly inside its
 * TS-sized square.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using VBXSE;

namespace ZeroHourRacer
{
    public class Wall
    {
        public const int TS = 64;
        int x;
        int y;
        public Wall(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public bool Collide(float thatx, float thaty)
        {
            // The edges are exclusive: for a wall at (192, 320), the point (192, 330) misses while
            // (193, 330) hits.
            if(thatx > x && thatx < x + TS)
            {
                if(thaty > y && thaty < y + TS)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
