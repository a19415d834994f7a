// The tests start the game through the host's own scenes and input.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]
