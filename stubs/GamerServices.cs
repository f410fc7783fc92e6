// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, which MonoGame lacks: src/ names it in a
// using and calls nothing in it, so the namespace is declared here, empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
