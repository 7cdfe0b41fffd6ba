using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds the board of level GameData.nLevel from LevelData.sLevelString when the scene starts,
/// after every Awake has run. Cell (r, c) of the level lies on grid slot 2r*nSize + 2c, the edge
/// right of it on the next slot and the edge under it nSize slots further on.
/// </summary>
public class Spawner : MonoBehaviour
{
    public GameObject goPlayer;
    public GameObject goLawnmower;

    public static bool bSpawningCompleted;
    /// <summary>The tile object on each grid slot, null where there is none.</summary>
    public static Transform[] tInstance;
    public static Sprite[] spInstance;
    /// <summary>The item lying on each cell: 'K' key, 's' seed, 'a' axe, '\0' none.</summary>
    public static char[] cItems;
    public static int nSteps;
    /// <summary>The level's Gold, Silver and Bronze step counts.</summary>
    public static int[] nMedalSteps;

    // Tile letters and their grid codes; the last four are one-way gates.
    const string sTiles = "Oo0mXx|-L^v\\/";
    static readonly int[] nTileCodes = { 0, 1, 2, 3, -1, -1, -1, -1, -4, -5, -5, -5, -5 };
    // The side each one-way gate opens from, as Functions.FacingToDirection counts.
    static readonly int[] nGateDirections = { 2, 0, 1, 3 };

    public void Start () {
        Messenger.instance.Listen ("playerMoved", this);

        string sLevel = Regex.Matches (LevelData.sLevelString, "<Level>.*?</Level>") [GameData.nLevel - 1].Value;
        List<string> lRows = new List<string> ();
        int nWidth = 0, nHeight = 0;
        foreach (Match mRow in Regex.Matches (sLevel, "<Row>(.*?)</Row>")) {
            lRows.Add (mRow.Groups [1].Value);
            if (IsCellRow (mRow.Groups [1].Value)) {
                nHeight++;
                nWidth = Math.Max (nWidth, mRow.Groups [1].Value.Count (c => "Oom0xX.".IndexOf (c) >= 0));
            }
        }

        int nSize = GameData.nSize = 2 * Math.Max (nWidth, nHeight) - 1;
        GameData.nDirectionalValue = new int[] { -2 * nSize, 2, 2 * nSize, -2 };
        GameData.nGrid = Enumerable.Repeat (-9, nSize * nSize).ToArray ();
        tInstance = new Transform[nSize * nSize];
        spInstance = new Sprite[nSize * nSize];
        cItems = new char[nSize * nSize];

        int nRow = -1;
        foreach (string sRow in lRows) {
            if (IsCellRow (sRow)) {
                // Each cell is a letter and maybe an item letter, then one separator: the edge
                // right of it.
                nRow++;
                for (int i = 0, nSlot = 2 * nRow * nSize; i < sRow.Length; nSlot += 2) {
                    SpawnTile (nSlot, sRow [i++]);
                    if (i < sRow.Length && "Ksa".IndexOf (sRow [i]) >= 0) {
                        cItems [nSlot] = sRow [i++];
                    }
                    if (i < sRow.Length) {
                        SpawnTile (nSlot + 1, sRow [i++]);
                    }
                }
            } else {
                // The i-th token is the edge under column i of the cell row above.
                string[] sTokens = sRow.Split (' ');
                for (int nCol = 0; nCol < sTokens.Length; nCol++) {
                    SpawnTile ((2 * nRow + 1) * nSize + 2 * nCol, sTokens [nCol] [0]);
                }
            }
        }

        nMedalSteps = new int[] { Value (sLevel, "Gold"), Value (sLevel, "Silver"), Value (sLevel, "Bronze") };
        Movement.nGridPosition = Place (goPlayer, Value (sLevel, "PC"), Value (sLevel, "PR"));
        Follow.nGridPosition = Place (goLawnmower, Value (sLevel, "LC"), Value (sLevel, "LR"));
        Movement.bMoveMower = false;
        GameData.goPlayerObject = goPlayer;
        GameData.goPlayerSprite = SpriteController.SM.AddSprite (goPlayer);
        GameData.nKeys = 0;
        GameData.nSeeds = 0;
        GameData.bAxe = false;
        nSteps = 0;
        GameData.nLevelComplete = -1;
        SpriteController.ProcessAdjacentSpriteColor ();

        GameData.nGameState = 11;
        bSpawningCompleted = true;
    }

    /// <summary>Counts the step and takes the item lying on the new cell.</summary>
    public void _PlayerMoved (MessagePlayerMoved msg) {
        nSteps++;
        char cItem = cItems [msg.nGridPosition];
        if (cItem == 'K') {
            GameData.nKeys++;
        } else if (cItem == 's') {
            GameData.nSeeds++;
        } else if (cItem == 'a') {
            GameData.bAxe = true;
        } else {
            return;
        }
        cItems [msg.nGridPosition] = '\0';
        new MessageGotOrUsedItem (cItem == 'K' ? "Key" : cItem == 's' ? "Seed" : "Axe");
    }

    static bool IsCellRow (string sRow) {
        return sRow.IndexOfAny ("Oom0xX".ToCharArray ()) >= 0;
    }

    static int Value (string sLevel, string sTag) {
        return int.Parse (Regex.Match (sLevel, "<" + sTag + ">(\\d+)</").Groups [1].Value);
    }

    /// <summary>A space or '.' leaves the slot empty (-9).</summary>
    void SpawnTile (int nSlot, char cTile) {
        int nTile = sTiles.IndexOf (cTile);
        if (nTile < 0) {
            return;
        }
        GameData.nGrid [nSlot] = nTileCodes [nTile];
        GameObject goTile = new GameObject ("Tile " + nSlot);
        goTile.transform.position = Position (nSlot);
        if (cTile == 'X') {
            goTile.tag = "Tree";
        }
        goTile.AddComponent<BehaviorGrass> ().nDirection = nTile >= 9 ? nGateDirections [nTile - 9] : 0;
        tInstance [nSlot] = goTile.transform;
        spInstance [nSlot] = SpriteController.SM.AddSprite (goTile);
        spInstance [nSlot].frame = nTileCodes [nTile];
        if (GameData.nNightMode != 0) {
            spInstance [nSlot].color = SpriteController.cNight;
        }
    }

    /// <summary>Puts the object on the cell at the 1-based column and cell row; returns its slot.</summary>
    static int Place (GameObject go, int nColumn, int nRow) {
        int nSlot = 2 * (nRow - 1) * GameData.nSize + 2 * (nColumn - 1);
        go.transform.position = Position (nSlot);
        return nSlot;
    }

    /// <summary>World position of a slot, stepped as Movement.MovementGoodToGo steps it.</summary>
    static Vector3 Position (int nSlot) {
        int nRow = nSlot / GameData.nSize, nCol = nSlot % GameData.nSize;
        return new Vector3 (4 * (nCol - nRow), -2 * (nCol + nRow), 0);
    }
}
