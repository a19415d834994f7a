// Stand-in for Unity's UnityEngine.U2D.SpriteAtlasManager: asks for late-bound sprite atlases; as nothing is drawn, no sprite ever needs one, so none is asked for.
using System;

namespace UnityEngine.U2D
{
    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
    }
}
