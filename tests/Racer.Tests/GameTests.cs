/*
 * Drives Game1 one frame at a time with MonoGame's RunOneFrame, after a first frame from Started.
 * Between frames the tests read and overwrite the game's non-public fields by name through
 * reflection with Get and Set, then check the result. They cover the HUD text, the speed limit,
 * the camera, wall hits, edge bounces, the end of the run and where a Field places its tiles.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using VBXSE;
using Xunit;
using ZeroHourRacer;

// MonoGame runs one Game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Racer.Tests
{
    public class GameTests
    {
        /// <summary>
        /// A Game1 that has run its first frame, one Update a frame (no key can be pressed here).
        /// </summary>
        private static Game1 Started()
        {
            Game1 game = new Game1();
            game.IsFixedTimeStep = false;
            game.RunOneFrame();
            return game;
        }

        private static object Get(object o, string name)
        {
            // Only non-public instance fields of the runtime type are searched, so a public or
            // misspelled name gives a null FieldInfo and the call throws NullReferenceException
            // instead of returning null.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        [Fact]
        public void StartShowsFieldAndHud()
        {
            using Game1 game = Started();
            Field field = (Field)Get(game, "field");
            // One sprite for each tile of a 64 by 64 field.
            Assert.Equal(64 * 64, field.sprites.Count);
            Assert.NotEmpty(field.walls);
            Assert.Equal("Hits: 0", game.hits.text);
            Assert.Equal("North: NOPE |East: NOPE |South: NOPE |West: NOPE", game.completion.text);
        }

        [Fact]
        public void SpeedIsHeldToMaximumAndCameraFollows()
        {
            using Game1 game = Started();
            Sprite player = (Sprite)Get(game, "player");
            // The speed is set far above any limit, so the movement bound below can only hold if
            // Update clamps it: at most 400 per unit of game.time, with 0.01 slack for float
            // rounding.
            Set(game, "playerSpeedX", 5000f);
            float x = player.position.X;
            float time = game.time;
            game.RunOneFrame();
            float moved = player.position.X - x;
            Assert.True(moved > 0 && moved <= 400 * (game.time - time) + 0.01f, $"moved {moved}");
            // The camera keeps the point 32 right of and below the player's position at screen
            // point (512, 384).
            Assert.Equal(player.position.X - 512 + 32, SpriteEngine.cameraOffsetX);
            Assert.Equal(player.position.Y - 384 + 32, SpriteEngine.cameraOffsetY);
        }

        [Fact]
        public void WallUnderCarCountsOneHit()
        {
            using Game1 game = Started();
            Sprite player = (Sprite)Get(game, "player");
            Field field = (Field)Get(game, "field");
            // The wall starts 32 up and left of the player, so it overlaps the car during the next
            // frame.
            field.walls.Add(new Wall((int)player.position.X - 32, (int)player.position.Y - 32));
            game.RunOneFrame();
            Assert.Equal(1, game.hitcount);
            Assert.Equal("Hits: 1", game.hits.text);

            Wall wall = new Wall(0, 0);
            // Both points are a multiple of 32 away from a wall at the origin, and Collide must
            // report no hit for either.
            Assert.False(wall.Collide(0, 32));
            Assert.False(wall.Collide(32, 64));
        }

        /// <summary>
        /// In the first row the car sits at x -10 moving left, so it is put back at x 0, its speed
        /// becomes 100 and West is marked done. In the second row y 5000 is clamped to 4032, which
        /// is 4096 less 64, so the car stays inside the field.
        /// </summary>
        [Theory]
        [InlineData(-10f, 2048f, "playerSpeedX", -100f, 0f, 2048f, "West: DONE")]
        [InlineData(2048f, 5000f, "playerSpeedY", 100f, 2048f, 4032f, "South: DONE")]
        public void EdgeStopsReversesAndCounts(float x, float y, string speed, float v, float ex, float ey, string done)
        {
            using Game1 game = Started();
            Sprite player = (Sprite)Get(game, "player");
            player.SetPosition(x, y);
            Set(game, speed, v);
            game.RunOneFrame();
            Assert.Equal(new Vector2(ex, ey), player.position);
            // Hitting the edge flips the sign of that speed.
            Assert.Equal(-v, (float)Get(game, speed));
            Assert.Contains(done, game.completion.text);
        }

        [Fact]
        public void AllFourEdgesFinishTheRun()
        {
            using Game1 game = Started();
            Sprite player = (Sprite)Get(game, "player");
            // All four edges are already marked, so the next frame ends the run. The two frames
            // after it must leave both the position and the clock unchanged.
            game.compN = game.compE = game.compS = game.compW = true;
            Set(game, "playerSpeedX", 100f);
            game.RunOneFrame();
            Assert.False(game.playing);
            Vector2 position = player.position;
            float time = game.time;
            game.RunOneFrame();
            game.RunOneFrame();
            Assert.Equal(position, player.position);
            Assert.Equal(time, game.time);
            // The timer shows the frozen time through float's default ToString.
            Assert.Equal("Time: " + time, game.timer.text);
            Assert.Equal("North: DONE |East: DONE |South: DONE |West: DONE", game.completion.text);
        }

        [Fact]
        public void FieldShowsItsTilesInItsOwnSquare()
        {
            using Game1 game = Started();
            // With Field(1, 2) the tiles must be offset by 4096 in x and 8192 in y. The upper
            // bounds below, 8128 and 12224, are those offsets plus 4032, the top-left corner of
            // the last 64-pixel tile.
            Field field = new Field(1, 2);
            field.Show();
            Array tiles = (Array)Get(field, "tiles");
            Assert.Equal(4096, field.sprites.Count);
            // There is one wall for each tile whose enum name is Wall.
            Assert.Equal(tiles.Cast<object>().Count(t => t.ToString() == "Wall"), field.walls.Count);
            Assert.All(field.sprites, s => Assert.InRange(s.position.X, 4096, 8128));
            Assert.All(field.sprites, s => Assert.InRange(s.position.Y, 8192, 12224));
            Assert.All(field.walls, w => Assert.InRange((int)Get(w, "x"), 4096, 8128));
            Assert.All(field.walls, w => Assert.InRange((int)Get(w, "y"), 8192, 12224));
        }
    }
}
