using UnityEngine;

/// <summary>Builds the board of level GameData.nLevel when the scene starts.</summary>
public class Spawner : MonoBehaviour
{
    public static bool bSpawningCompleted;
    /// <summary>The tile object on each grid slot, null where there is none.</summary>
    public static Transform[] tInstance;
}
