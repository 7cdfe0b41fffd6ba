using UnityEngine;

/// <summary>The lawnmower: it goes where the player pushes it and cuts the tall grass it passes.</summary>
public class Follow : MonoBehaviour
{
    public static int nGridPosition;

    public void Start () {
        Messenger.instance.Listen ("moveMower", this);
        Messenger.instance.Listen ("cutGrass", this);
    }

    /// <summary>Sent after the player has stepped, so the mower takes the player's cell.</summary>
    public void _MoveMower (MessageMoveMower msg) {
        nGridPosition = Movement.nGridPosition;
        transform.position = GameData.goPlayerObject.transform.position;
    }

    /// <summary>
    /// With the mower attached, tall grass (0) is cut to short grass (1). The last cut ends the
    /// level: a step count up to Gold earns gold (0), up to Silver silver (1), up to Bronze bronze
    /// (2), more than that no medal (3).
    /// </summary>
    public void _CutGrass (MessageCutGrass msg) {
        if (Movement.bMoveMower && GameData.nGrid [msg.nGridPosition] == 0) {
            new MessageChangeSpriteUV (msg.nGridPosition, 1);
            if (System.Array.IndexOf (GameData.nGrid, 0) < 0) {
                int nMedal = 0;
                while (nMedal < 3 && Spawner.nSteps > Spawner.nMedalSteps [nMedal]) {
                    nMedal++;
                }
                GameData.nLevelComplete = nMedal;
            }
        }
    }
}
