/*
 * Runs a one-field game in which the arrow keys accelerate the player across a 4096-pixel map,
 * wall overlaps raise a hit counter, and touching each map edge marks that side done. Update reads
 * the keyboard, integrates speed and then position, bounces the player off edges by reversing
 * velocity, moves the camera and refreshes three on-screen texts. LoadContent must run before
 * Update, because Update uses the field, player and texts it creates. Once all four sides are
 * marked, playing turns false and both movement and the timer stop.
 */
using VBXSE;
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ZeroHourRacer
{
    public class Game1 : Game
    {
        float playerSpeedX = 0;
        float playerSpeedY = 0;
        public const int FIELDS = 1;
        /// <summary>
        /// Speeds are in pixels per second. Each axis is clamped on its own, so diagonal motion can
        /// reach about 566 pixels per second.
        /// </summary>
        private static float playerMaxSpeedX = 400;
        private static float playerMaxSpeedY = 400;
        /// <summary>
        /// Reaching full speed from rest takes 400 / 600 ≈ 0.67 s. Update holds each speed within
        /// plus or minus its maximum.
        /// </summary>
        private static float playerAccel = playerMaxSpeedX * 1.5f;
        Sprite player;
        public float time = 0;
        public bool playing = true;
        public int playerProgress = 0;
        /// <summary>
        /// Counts frames rather than separate hits: each Update adds one for every wall whose
        /// square holds the player's position, so resting inside a wall keeps adding.
        /// </summary>
        public int hitcount = 0;

        public GText timer;
        public GText hits;
        public GText completion;
        /// <summary>
        /// Each flag is set when the player reaches the matching edge and is never cleared; all
        /// four together end the run.
        /// </summary>
        public bool compN = false;
        public bool compS = false;
        public bool compW = false;
        public bool compE = false;

        Field field;
        KeyboardState newKeys = Keyboard.GetState();
        KeyboardState oldKeys;

        public Game1()
        {
            Content.RootDirectory = "Content";
            SpriteEngine.Initialize(this, 1024, 768);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            SpriteEngine.LoadContent();
            field = new Field();
            field.Show();
            // Starts at the centre of the 4096-pixel field created just above.
            player = SpriteEngine.CreateSprite("player", 2048, 2048, 2);
            player.depth = -500;

            timer = SpriteEngine.CreateGText("Time: 0", 20, 700);
            hits = SpriteEngine.CreateGText("Hits: 0", 20, 740);
            completion = SpriteEngine.CreateGText("", 20, 660);

            timer.color = Color.DarkBlue;
            hits.color = Color.DarkBlue;
            completion.color = Color.DarkBlue;
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            SpriteEngine.Update(gameTime);

            oldKeys = newKeys;
            newKeys = Keyboard.GetState();

            if (playing)
            {
                // At 60 frames per second, one frame of a held key adds 600 / 60 = 10 pixels per
                // second. Opposite keys held together cancel out.
                if (newKeys.IsKeyDown(Keys.Up))
                    playerSpeedY -= playerAccel * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (newKeys.IsKeyDown(Keys.Down))
                    playerSpeedY += playerAccel * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (newKeys.IsKeyDown(Keys.Left))
                    playerSpeedX -= playerAccel * (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (newKeys.IsKeyDown(Keys.Right))
                    playerSpeedX += playerAccel * (float)gameTime.ElapsedGameTime.TotalSeconds;
                playerSpeedX = MathHelper.Clamp(playerSpeedX, -playerMaxSpeedX, playerMaxSpeedX);
                playerSpeedY = MathHelper.Clamp(playerSpeedY, -playerMaxSpeedY, playerMaxSpeedY);

                float nextx = player.position.X + playerSpeedX * (float)gameTime.ElapsedGameTime.TotalSeconds;
                float nexty = player.position.Y + playerSpeedY * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The test uses the position from before this frame's move, and it never blocks
                // the move, so the player passes through walls.
                for (int i = 0; i < field.walls.Count; i++)
                {
                    if (field.walls[i].Collide(player.position.X, player.position.Y))
                    {
                        hitcount++;
                    }
                }
                player.SetPosition(nextx, nexty);

                // The largest allowed position on each axis is 64 * 64 - 64 = 4032, the top-left
                // corner of the last tile.
                int mx = Field.TS * Field.SIZE - Field.TS;
                int my = Field.TS * Field.SIZE - Field.TS;

                // Overshoot is clamped back to the edge and that axis's speed is reversed: a
                // player at -5 moving at -300 ends at 0 moving at 300.
                if (player.position.X < 0)
                {
                    player.position.X = 0;
                    FlipX();
                    compW = true;
                }
                if (player.position.Y < 0)
                {
                    player.position.Y = 0;
                    FlipY();
                    compN = true;
                }
                if (player.position.X > mx)
                {
                    player.position.X = mx;
                    FlipX();
                    compE = true;
                }
                if (player.position.Y > my)
                {
                    player.position.Y = my;
                    FlipY();
                    compS = true;
                }
                // The offset is the position minus 480 horizontally and minus 352 vertically; the
                // start position of 2048 gives offsets of 1568 and 1696.
                SpriteEngine.cameraOffsetX = player.position.X - 512 + 32;
                SpriteEngine.cameraOffsetY = player.position.Y - 384 + 32;
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            // Refreshed even after playing ends, so the final time and hit count stay shown.
            timer.text = "Time: " + time;
            hits.text = "Hits: " + hitcount;

            String completetext = "";

            if(compN)
            {
                completetext += "North: DONE |";
            } else
            {
                completetext += "North: NOPE |";
            }
            if(compE)
            {
                completetext += "East: DONE |";
            } else
            {
                completetext += "East: NOPE |";
            }
            if(compS)
            {
                completetext += "South: DONE |";
            } else
            {
                completetext += "South: NOPE |";
            }
            if(compW)
            {
                completetext += "West: DONE";
            } else
            {
                completetext += "West: NOPE";
            }

            completion.text = completetext;

            // Checked after the text is built, so the frame that completes the last side still
            // shows it as DONE.
            if (compN && compS && compW && compE)
                playing = false;

            base.Update(gameTime);
        }

        public void FlipX()
        {
            playerSpeedX = -playerSpeedX;
        }

        public void FlipY()
        {
            playerSpeedY = -playerSpeedY;
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            SpriteEngine.Draw(gameTime);

            base.Draw(gameTime);
        }
    }
}
