using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Plays the scene the start builds, one typed line a frame.</summary>
public class PlayTests
{
    static string Play (int nLevel, params string[] sLines) {
        Scene.Build (nLevel, false, false);
        foreach (string sLine in sLines) {
            Assert.True (Scene.Frame (sLine));
        }
        return Scene.Status ();
    }

    static int Slot (int nColumn, int nRow) {
        return 2 * (nRow - 1) * GameData.nSize + 2 * (nColumn - 1);
    }

    static string[] BoardLines () {
        return Scene.Board ().Split ('\n');
    }

    [Fact]
    public void EveryLevelPutsPlayerAndMowerWhereTheLevelSays () {
        for (int nLevel = 1; nLevel <= 12; nLevel++) {
            string sStatus = Play (nLevel);
            string sLevel = Regex.Matches (LevelData.sLevelString, "<Level>.*?</Level>") [nLevel - 1].Value;
            string sCell (string sColumn, string sRow) => Regex.Match (sLevel, sColumn + ">(\\d+)<").Groups [1].Value + "," + Regex.Match (sLevel, sRow + ">(\\d+)<").Groups [1].Value;
            Assert.StartsWith ("player " + sCell ("PC", "PR") + "  mower " + sCell ("LC", "LR"), sStatus);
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
        Assert.Equal (1, ((BehaviorGrass)Spawner.tInstance [Slot (2, 7) + 1].GetComponent (typeof(BehaviorGrass))).nDirection);
        Play (9);
        Assert.Equal (2, GameData.nGrid [Slot (4, 1)]);
        Play (1);
        Assert.Equal ("Tree", Spawner.tInstance [Slot (2, 1)].tag);
        Assert.Equal ("Untagged", Spawner.tInstance [Slot (8, 1)].tag);
    }

    [Fact]
    public void KeysAndSwipesMoveThePlayerOneCell () {
        int nSteps = PlayerPrefs.GetInt ("Steps Taken");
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
        string sStatus = Play (nLevel, sMoves.Split (' '));
        Assert.StartsWith (sWhere, sStatus);
        Assert.Contains ("facing " + sFacing, sStatus);
    }
}
