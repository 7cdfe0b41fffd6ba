using UnityEngine;

/// <summary>Shows the board's tiles and the player through the sprite manager.</summary>
public class SpriteController : MonoBehaviour
{
    public static SpriteManager SM;
    /// <summary>The tiles lit after the last move, filled by Movement.GetAdjacentGrid.</summary>
    public static int[] nColorCleanUp = new int[44];

    public void Awake () {
        SM = (SpriteManager)GetComponent (typeof(SpriteManager));
    }

    public static void HandlePlayerSprites (int nDirection) {
    }

    public static void CleanColor () {
    }

    public static void ProcessAdjacentSpriteColor () {
    }
}
