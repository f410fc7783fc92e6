// Stand-in for the VBXSE sprite engine, which is not in the repository: written from its callers in src/.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VBXSE
{
    public static class SpriteEngine
    {
        /// <summary>
        /// World position drawn at the top-left corner of the screen.
        /// </summary>
        public static float cameraOffsetX = 0;
        public static float cameraOffsetY = 0;

        private static Game game;
        private static SpriteBatch batch;
        private static SpriteFontBase font;
        private static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private static List<GObject> objects = new List<GObject>();

        public static void Initialize(Game game, int width, int height)
        {
            SpriteEngine.game = game;
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(game);
            graphics.PreferredBackBufferWidth = width;
            graphics.PreferredBackBufferHeight = height;
            objects.Clear();
            cameraOffsetX = 0;
            cameraOffsetY = 0;
        }

        /// <summary>
        /// Loads every image in the game's content folder as a texture named by its file name
        /// without extension, and the TTF font there.
        /// </summary>
        public static void LoadContent()
        {
            batch = new SpriteBatch(game.GraphicsDevice);
            string folder = Path.Combine(System.AppContext.BaseDirectory, game.Content.RootDirectory);
            textures.Clear();
            foreach (string file in Directory.GetFiles(folder, "*.png"))
            {
                textures[Path.GetFileNameWithoutExtension(file)] = Texture2D.FromFile(game.GraphicsDevice, file);
            }
            FontSystem fonts = new FontSystem();
            fonts.AddFont(File.ReadAllBytes(Directory.GetFiles(folder, "*.ttf")[0]));
            font = fonts.GetFont(24);
        }

        public static Sprite CreateSprite(string name, float x, float y, int depth)
        {
            Sprite sprite = new Sprite { texture = textures[name], depth = depth };
            sprite.SetPosition(x, y);
            objects.Add(sprite);
            return sprite;
        }

        public static GText CreateGText(string text, float x, float y)
        {
            GText gtext = new GText { text = text, position = new Vector2(x, y) };
            objects.Add(gtext);
            return gtext;
        }

        public static void EraseGObject(GObject gobject)
        {
            objects.Remove(gobject);
        }

        public static void Update(GameTime gameTime)
        {
        }

        public static void Draw(GameTime gameTime)
        {
            Vector2 camera = new Vector2(cameraOffsetX, cameraOffsetY);
            batch.Begin();
            foreach (GObject gobject in objects.OrderByDescending(o => o.depth))
            {
                if (gobject is Sprite sprite)
                {
                    batch.Draw(sprite.texture, sprite.position - camera, Color.White);
                }
                else if (gobject is GText gtext)
                {
                    batch.DrawString(font, gtext.text, gtext.position, gtext.color);
                }
            }
            batch.End();
        }
    }
}
