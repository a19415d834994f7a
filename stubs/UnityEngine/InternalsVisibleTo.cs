// Not a stand-in: it opens the stand-ins' internal controls (Engine, Input.SetKey, JsonUtility's
// AssetResolver, ...) to the host, which plays the Unity player's part, and to the tests.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Game.Tests")]
