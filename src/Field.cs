/*
 * Builds a SIZE by SIZE tile map in which each tile has a 5% chance of being a wall. Show turns
 * the map into one sprite per tile, plus a Wall object for each wall tile, placed at world pixel
 * positions. Hide erases the sprites that Show created.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using VBXSE;

namespace ZeroHourRacer
{
    public class Field
    {
        private enum TileType {
            Floor,
            Wall
        };
        /// <summary>
        /// Indexed [column, row].
        /// </summary>
        private TileType[,] tiles = new TileType[SIZE,SIZE];
        public const int SIZE = 64;
        public const int TS = 64;
        public List<Sprite> sprites;
        public List<Wall> walls;
        public int x = 0;
        public int y = 0;

        /// <summary>
        /// x and y place this field in a grid of fields, so its pixel origin is (x * TS * SIZE, y *
        /// TS * SIZE); field (1, 0) starts at pixel 4096.
        /// </summary>
        public Field(int x = 0, int y = 0)
        {
            sprites = new List<Sprite>();
            walls = new List<Wall>();
            this.x = x;
            this.y = y;
            Random r = new Random();
            for(int i = 0; i < SIZE; i++)
            {
                for(int j = 0; j < SIZE; j++)
                {
                    tiles[i, j] = TileType.Floor;
                    // Each tile draws its own random value, so on average about 205 of the 4096
                    // tiles become walls.
                    if(r.NextDouble() < 0.05)
                    {
                        tiles[i, j] = TileType.Wall;
                    }
                }
            }
        }

        public void Show()
        {
            for(int i = 0; i < SIZE; i++)
            {
                for(int j = 0; j < SIZE; j++)
                {
                    String s = "floor";
                    if(tiles[i, j] == TileType.Wall)
                    {
                        s = "wall";
                        // Tile (3, 5) of field (0, 0) gives a wall and a sprite at (192, 320);
                        // Game1 scans walls to count hits.
                        walls.Add(new Wall(x * Field.TS * SIZE + i * TS, y * Field.TS * SIZE + j * TS));
                    }
                    sprites.Add(SpriteEngine.CreateSprite(s, x * Field.TS * SIZE + i * TS, y * Field.TS * SIZE + j * TS, 2));
                }
            }
        }

        /// <summary>
        /// Only erases the sprites; the walls list and the sprites list keep their entries.
        /// </summary>
        public void Hide()
        {
            for(int i = 0; i < sprites.Count; i++)
            {
                SpriteEngine.EraseGObject(sprites[i]);
            }
        }
    }
}
