using UnityEngine;

/// <summary>
/// The game's shared state. The Spawner fills the board when a level starts; the scene sets
/// nLevel, nNightMode and bTorch before that.
/// </summary>
public static class GameData
{
    public static int nLevel = 1;
    public static int nSize;
    /// <summary>Grid offsets of one move, indexed 0 up, 1 right, 2 down, 3 left.</summary>
    public static int[] nDirectionalValue;
    public static int[] nGrid;
    public static int nGameState;
    public static bool bTutorialDone = true;
    /// <summary>-1 while playing, then the medal: 0 gold, 1 silver, 2 bronze, 3 none.</summary>
    public static int nLevelComplete = -1;
    public static int nSeeds;
    public static int nKeys;
    public static bool bAxe;
    public static int nNightMode;
    public static bool bTorch;
    public static bool bLite;
    public static GameObject goPlayerObject;
    public static Sprite goPlayerSprite;
}
