// Stand-in: empty declarations of the XNA 4 namespaces that MonoGame does not have
// (GamerServices, Net, Storage). The game names them in using lines and calls nothing in them.
namespace Microsoft.Xna.Framework.GamerServices { }
namespace Microsoft.Xna.Framework.Net { }
namespace Microsoft.Xna.Framework.Storage { }
