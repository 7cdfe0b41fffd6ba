using UnityEngine;

/// <summary>Shows the board's tiles and the player through the sprite manager.</summary>
public class SpriteController : MonoBehaviour
{
    public static SpriteManager SM;
    /// <summary>The tiles lit after the last move, filled by Movement.GetAdjacentGrid.</summary>
    public static int[] nColorCleanUp = new int[44];
    /// <summary>The colour of a tile left unlit at night.</summary>
    public static Color cNight = new Color (0.2f, 0.2f, 0.2f);

    public void Awake () {
        SM = (SpriteManager)GetComponent (typeof(SpriteManager));
    }

    public void Start () {
        Messenger.instance.Listen ("changeSpriteUV", this);
        Messenger.instance.Listen ("plantSeed", this);
    }

    public void _ChangeSpriteUV (MessageChangeSpriteUV msg) {
        GameData.nGrid [msg.nGridPosition] = msg.nValue;
        Spawner.spInstance [msg.nGridPosition].frame = msg.nValue;
    }

    /// <summary>The planted mud shows tall grass.</summary>
    public void _PlantSeed (MessagePlantSeed msg) {
        Spawner.spInstance [msg.nGridPosition].frame = 0;
    }

    /// <summary>Frames 0-3 face up, right, down, left; 4-7 the same pushing the mower.</summary>
    public static void HandlePlayerSprites (int nDirection) {
        GameData.goPlayerSprite.frame = Functions.FacingToDirection (nDirection) + (Movement.bMoveMower ? 4 : 0);
    }

    /// <summary>The tiles lit last time go back to the base colour: dark at night, else white.</summary>
    public static void CleanColor () {
        Tint (GameData.nNightMode != 0 ? cNight : Color.white);
    }

    public static void ProcessAdjacentSpriteColor () {
        Movement.GetAdjacentGrid ();
        Tint (Color.white);
    }

    /// <summary>Colours each tile listed in nColorCleanUp; slots off the grid or without a tile are skipped.</summary>
    static void Tint (Color color) {
        foreach (int nSlot in nColorCleanUp) {
            if (nSlot >= 0 && nSlot < GameData.nGrid.Length && Spawner.spInstance [nSlot] != null) {
                Spawner.spInstance [nSlot].color = color;
            }
        }
    }
}
