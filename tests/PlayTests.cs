/*
 * Drives Scene.Build and Scene.Frame as the console start does, then checks Scene.Status text,
 * Scene.Board lines and the static fields of GameData, Spawner, Movement and GUIController. All
 * game state is static and each Play rebuilds the scene from scratch, so tests must not run in
 * parallel, which the assembly attribute in LevelDataTests turns off. PlayerPrefs counters live
 * for the whole run, so tests read them first and check the difference.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Plays the scene the start builds, one typed line a frame.</summary>
public class PlayTests
{
    /// <summary>
    /// Night and torch stay off; each line must be a command, so a mistyped move fails the test
    /// instead of skipping a frame.
    /// </summary>
    static string Play (int nLevel, params string[] sLines) {
        Scene.Build (nLevel, false, false);
        foreach (string sLine in sLines) {
            Assert.True (Scene.Frame (sLine));
        }
        return Scene.Status ();
    }

    /// <summary>
    /// Spawner.Place's formula: in level 2, where nSize is 19, Slot(7, 1) is 0 + 12 = 12. Adding 1
    /// gives the edge right of the cell, and adding nSize gives the edge under it.
    /// </summary>
    static int Slot (int nColumn, int nRow) {
        return 2 * (nRow - 1) * GameData.nSize + 2 * (nColumn - 1);
    }

    /// <summary>
    /// Line i is grid row i: even lines are cell rows, odd lines edge rows, and the last element is
    /// empty because Board ends with a newline.
    /// </summary>
    static string[] BoardLines () {
        return Scene.Board ().Split ('\n');
    }

    [Fact]
    public void EveryLevelPutsPlayerAndMowerWhereTheLevelSays () {
        for (int nLevel = 1; nLevel <= 12; nLevel++) {
            string sStatus = Play (nLevel);
            string sLevel = Regex.Matches (LevelData.sLevelString, "<Level>.*?</Level>") [nLevel - 1].Value;
            // Reads the level's own tags, e.g. "<PC>2<" gives "2", and builds the "column,row"
            // text that Scene.Cell prints.
            string sCell (string sColumn, string sRow) => Regex.Match (sLevel, sColumn + ">(\\d+)<").Groups [1].Value + "," + Regex.Match (sLevel, sRow + ">(\\d+)<").Groups [1].Value;
            Assert.StartsWith ("player " + sCell ("PC", "PR") + "  mower " + sCell ("LC", "LR"), sStatus);
            // Both are set only at the end of Spawner.Start, so they show the whole level was
            // built.
            Assert.Equal (11, GameData.nGameState);
            Assert.True (Spawner.bSpawningCompleted);
        }
    }

    [Fact]
    public void BoardMatchesTheLevelRows () {
        Play (3);
        string[] sLines = BoardLines ();
        Assert.Equal ("m X m m m", sLines [0].TrimEnd ());
        Assert.Equal ("  - - - -", sLines [1].TrimEnd ());
        Assert.Equal ("m|O K O M", sLines [2].TrimEnd ());
        Assert.Equal ("  L - - -", sLines [7].TrimEnd ());
        Assert.Equal ("x|P O x O O O O O O", sLines [12].TrimEnd ());
        Assert.Equal ("            - L - -", sLines [13].TrimEnd ());
        Play (5);
        sLines = BoardLines ();
        Assert.Equal ("K               O", sLines [6].TrimEnd ());
        Assert.Equal ("                v", sLines [7].TrimEnd ());
        // "\\" is one backslash: index 3 is the edge right of column 2, the one-way gate checked
        // again in the next test.
        Assert.Equal ("O O\\O O O P OLO O", sLines [12].TrimEnd ());
    }

    [Fact]
    public void RowParserReadsTokensSeparatorsShortEdgeRowsAndVoids () {
        Play (2);
        Assert.Equal (19, GameData.nSize);
        Assert.Equal ('K', Spawner.cItems [Slot (7, 1)]);
        Assert.Equal (0, GameData.nGrid [Slot (7, 1)]);
        Assert.Equal (0, GameData.nGrid [Slot (8, 1)]);
        Assert.Equal (-1, GameData.nGrid [Slot (5, 1) + 1]);
        Assert.Equal (-4, GameData.nGrid [Slot (4, 3) + 1]);
        Assert.Equal (-9, GameData.nGrid [Slot (1, 2) + GameData.nSize]);
        Assert.Equal (-1, GameData.nGrid [Slot (4, 4) + GameData.nSize]);
        Assert.Equal (-9, GameData.nGrid [Slot (5, 4) + GameData.nSize]);
        Play (7);
        Assert.Equal ('s', Spawner.cItems [Slot (4, 4)]);
        Assert.Equal (-9, GameData.nGrid [Slot (1, 3)]);
        Assert.Equal (3, GameData.nGrid [Slot (3, 3)]);
        Play (5);
        Assert.Equal (-5, GameData.nGrid [Slot (2, 7) + 1]);
        // '\' is tile letter 11, so nGateDirections[11 - 9] = 1: it opens from the right.
        Assert.Equal (1, ((BehaviorGrass)Spawner.tInstance [Slot (2, 7) + 1].GetComponent (typeof(BehaviorGrass))).nDirection);
        Play (9);
        Assert.Equal (2, GameData.nGrid [Slot (4, 1)]);
        Play (1);
        Assert.Equal ("Tree", Spawner.tInstance [Slot (2, 1)].tag);
        // Only 'X' gets the "Tree" tag; every other tile keeps the default.
        Assert.Equal ("Untagged", Spawner.tInstance [Slot (8, 1)].tag);
    }

    [Fact]
    public void KeysAndSwipesMoveThePlayerOneCell () {
        int nSteps = PlayerPrefs.GetInt ("Steps Taken");
        // The player starts at 1,4: right reaches 2,4 and up reaches 1,3.
        Assert.StartsWith ("player 2,4", Play (1, "right"));
        Assert.Contains ("facing right", Scene.Status ());
        Assert.Contains ("steps 1", Scene.Status ());
        Assert.Equal (nSteps + 1, PlayerPrefs.GetInt ("Steps Taken"));
        Assert.StartsWith ("player 2,4", Play (1, "swipe right"));
        Assert.StartsWith ("player 1,3", Play (1, "up"));
    }

    [Theory]
    [InlineData (1, "up up up", "player 1,2", "up")]                         // fence
    [InlineData (1, "right right right up", "player 4,4", "up")]            // rock
    [InlineData (6, "space left left left", "player 7,8", "left")]          // mud while pushing the mower
    [InlineData (10, "left left", "player 6,7", "left")]                     // 0 without the mower
    [InlineData (5, "left up", "player 5,7", "left")]                        // a void: not even a turn
    public void BlockedMovesOnlyTurnThePlayer (int nLevel, string sMoves, string sWhere, string sFacing) {
        // Each move is its own typed line, so it runs its own frame.
        string sStatus = Play (nLevel, sMoves.Split (' '));
        Assert.StartsWith (sWhere, sStatus);
        Assert.Contains ("facing " + sFacing, sStatus);
    }

    static bool Lit (int nColumn, int nRow) {
        // At night unlit tiles carry cNight, so white means lit.
        return Spawner.spInstance [Slot (nColumn, nRow)].color.Equals (Color.white);
    }

    [Fact]
    public void MowerAttachesCutsFollowsAndDetaches () {
        Play (1, "up", "up");
        // Button state is 1 once the player is at the mower, 2 while attached and 0, disabled,
        // after leaving it.
        Assert.Equal (1, GUIController.lawnmowerButton.state);
        Scene.Frame ("space");
        Assert.Equal (2, GUIController.lawnmowerButton.state);
        Assert.Equal (1, GameData.nGrid [Slot (1, 2)]);
        Scene.Frame ("right");
        Assert.StartsWith ("player 2,2  mower 2,2  facing right  attached yes", Scene.Status ());
        Assert.Equal (1, GameData.nGrid [Slot (2, 2)]);
        Scene.Frame ("space");
        Assert.Equal (1, GUIController.lawnmowerButton.state);
        Scene.Frame ("right");
        Assert.StartsWith ("player 3,2  mower 2,2  facing right  attached no", Scene.Status ());
        // The cell stays tall grass because Follow._CutGrass cuts only while the mower is
        // attached.
        Assert.Equal (0, GameData.nGrid [Slot (3, 2)]);
        Assert.Equal (0, GUIController.lawnmowerButton.state);
        Assert.True (GUIController.lawnmowerButton.disabled);
        // Action 0 attaches the mower just as space does.
        Assert.Contains ("attached yes", Play (1, "up", "up", "action 0"));
        Assert.Equal (2, GUIController.lawnmowerButton.state);
    }

    [Fact]
    public void SeedIsPickedUpAndPlantedOnMud () {
        int nPlanted = PlayerPrefs.GetInt ("Seeds Planted");
        Play (7, "right", "right", "space");
        // Space on mud without a seed changes nothing.
        Assert.Equal (3, GameData.nGrid [Slot (3, 4)]);
        Scene.Frame ("right");
        Assert.Contains ("seeds 1", Scene.Status ());
        Scene.Frame ("left");
        Scene.Frame ("space");
        Assert.Contains ("seeds 0", Scene.Status ());
        Assert.Equal (0, GameData.nGrid [Slot (3, 4)]);
        Assert.Equal (nPlanted + 1, PlayerPrefs.GetInt ("Seeds Planted"));
    }

    [Fact]
    public void AxeChopsTheTreeInFrontButNoRock () {
        int nChopped = PlayerPrefs.GetInt ("Trees Chopped");
        Play (1, "up", "up", "right", "up", "space");
        Assert.Equal (-1, GameData.nGrid [Slot (2, 1)]);
        // The axe is given directly instead of walking to one.
        GameData.bAxe = true;
        Scene.Frame ("space");
        Assert.Equal (0, GameData.nGrid [Slot (2, 1)]);
        Assert.Equal (nChopped + 1, PlayerPrefs.GetInt ("Trees Chopped"));
        Play (1, "right", "right", "right", "up");
        GameData.bAxe = true;
        Scene.Frame ("space");
        // Cell 4,3 is the rock the blocked-move test runs into, and it stays -1 even with the axe.
        Assert.Equal (-1, GameData.nGrid [Slot (4, 3)]);
    }

    [Fact]
    public void LockedGateOpensWithAKeyAndOpenGatesPassBothWays () {
        int nOpened = PlayerPrefs.GetInt ("Gates Opened");
        Assert.StartsWith ("player 7,7", Play (5, "right", "right"));
        Assert.Equal (-4, GameData.nGrid [Slot (7, 7) + 1]);
        Assert.StartsWith ("player 1,4", Play (5, "right left left left left left left left up up up".Split (' ')));
        Assert.Contains ("keys 1", Scene.Status ());
        foreach (string sLine in "down down down right right right right right right right right".Split (' ')) {
            Scene.Frame (sLine);
        }
        Assert.StartsWith ("player 8,7", Scene.Status ());
        Assert.Contains ("keys 0", Scene.Status ());
        // Over this walk the counter rises by two, and the key is spent.
        Assert.Equal (nOpened + 2, PlayerPrefs.GetInt ("Gates Opened"));
    }

    [Theory]
    [InlineData (5, 3, 7, 3, true)]     // '\' from its right
    [InlineData (5, 2, 7, 1, false)]
    [InlineData (5, 9, 4, 2, true)]     // 'v' from above
    [InlineData (5, 9, 5, 0, false)]
    [InlineData (6, 9, 7, 0, true)]     // '^' from below
    [InlineData (6, 9, 6, 2, false)]
    [InlineData (6, 2, 1, 1, true)]     // '/' from its left
    [InlineData (6, 3, 1, 3, false)]
    public void OneWayGateOpensOnlyFromItsOpenSide (int nLevel, int nColumn, int nRow, int nDirection, bool bOpens) {
        Play (nLevel);
        // Puts the player straight on the cell and sends the swipe itself, skipping the frames a
        // walk would take.
        Movement.nGridPosition = Slot (nColumn, nRow);
        new MessageSwipeMovement (GameData.nDirectionalValue [nDirection]);
        // The edge lies half a move away: +1 for right (offset 2) and +nSize for down. An opened
        // gate becomes -9 and the player stays put, so opening takes up the move.
        Assert.Equal (bOpens ? -9 : -5, GameData.nGrid [Slot (nColumn, nRow) + GameData.nDirectionalValue [nDirection] / 2]);
        Assert.Equal (Slot (nColumn, nRow), Movement.nGridPosition);
    }

    [Theory]
    [InlineData (28, "gold")]
    [InlineData (29, "silver")]
    [InlineData (40, "bronze")]
    [InlineData (41, "no medal")]
    public void LastCutEndsTheLevelWithTheMedalOfItsSteps (int nSteps, string sMedal) {
        // This path leaves exactly one tall grass cell on level 1.
        string[] sPath = "up up space right right right right right right right down left left down right right left left left left left left left up right".Split (' ');
        Play (1, sPath);
        Assert.Contains ("tall grass 1  complete no", Scene.Status ());
        // The final right adds one step, so nSteps is the count judged. With 28 gold and 29
        // silver, Gold is 28; 40 bronze and 41 none put Bronze at 40.
        Spawner.nSteps = nSteps - 1;
        Scene.Frame ("right");
        Assert.EndsWith ("tall grass 0  complete " + sMedal, Scene.Status ());
        // The player can still move after the level is complete.
        Scene.Frame ("left");
        Assert.StartsWith ("player 3,3", Scene.Status ());
    }

    [Fact]
    public void NightLightsOnlyTheListedTilesAroundThePlayer () {
        Scene.Build (1, true, false);
        Assert.True (Lit (1, 3));
        Assert.False (Lit (3, 4));
        Scene.Frame ("right");
        Assert.True (Lit (3, 4));
        Assert.True (Lit (1, 3));   // the upper-left diagonal from the second column
        for (int nSlot = 0; nSlot < GameData.nGrid.Length; nSlot++) {
            if (Spawner.spInstance [nSlot] != null) {
                // After a move, a tile is white exactly when it is listed in nColorCleanUp.
                Assert.Equal (System.Array.IndexOf (SpriteController.nColorCleanUp, nSlot) >= 0, Spawner.spInstance [nSlot].color.Equals (Color.white));
            }
        }
        Movement.nGridPosition = Slot (3, 1);   // the top row
        Movement.GetAdjacentGrid ();
        // Entry 9 is -1 for a player on the top row, and also on the last column.
        Assert.Equal (-1, Movement.nAdjacentGrid [9]);
        Movement.nGridPosition = Slot (8, 2);   // the last column
        Movement.GetAdjacentGrid ();
        Assert.Equal (-1, Movement.nAdjacentGrid [9]);
        Scene.Build (1, true, true);
        // With the torch, 3,4 is lit from the start at 1,4, but 4,4 is not.
        Assert.True (Lit (3, 4));
        Assert.False (Lit (4, 4));
    }
}
