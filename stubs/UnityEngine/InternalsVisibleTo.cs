// The stand-in's own controls (Engine, settings the player would set) are internal: the host plays
// Unity's part with them, and the tests start the game through the host.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Game.Tests")]
