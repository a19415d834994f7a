using System;

/// <summary>
/// Base of a game's config data (the game's item references and settings), held by its config
/// manager.
/// </summary>
[Serializable]
public class GCConfigBase
{
}
