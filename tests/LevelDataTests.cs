/*
 * Checks that LevelData.Awake leaves exactly twelve levels, tagged level1 to level12 in order, and
 * sets GameData.bLite, which is cleared first so the last assertion proves Awake set it.
 */
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelDataTests
{
    [Fact]
    public void AwakeHoldsTheLiteLevelsInOrder () {
        GameData.bLite = false;
        new UnityEngine.GameObject ("Levels").AddComponent<LevelData> ().Awake ();
        MatchCollection levels = Regex.Matches (LevelData.sLevelString, "<Level><level(\\d+)>");
        Assert.Equal (12, levels.Count);
        for (int i = 0; i < 12; i++) {
            Assert.Equal ((i + 1).ToString (), levels [i].Groups [1].Value);
        }
        Assert.True (GameData.bLite);
    }
}
