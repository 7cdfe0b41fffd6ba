// The start: does the engine's part that the scene file and Unity would do, and no more. It
// builds the scene's objects, calls Awake and then Start on every component, and runs one frame
// (Update on every component) per typed line. In place of the renderer it prints the board as
// text after each frame, with one status line.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Scene
{
    static readonly string[] sDirections = { "up", "right", "down", "left" };
    static readonly string[] sMedals = { "gold", "silver", "bronze", "no medal" };

    public static void Build (int nLevel, bool bNight, bool bTorch) {
        GameObject.all.Clear ();
        GameData.nLevel = nLevel;
        GameData.nNightMode = bNight ? 1 : 0;
        GameData.bTorch = bTorch;

        GameObject goGame = new GameObject ("Game");
        goGame.AddComponent<Messenger> ();
        goGame.AddComponent<LevelData> ();
        goGame.AddComponent<SpriteManager> ();
        goGame.AddComponent<SpriteController> ();
        goGame.AddComponent<GUIController> ();
        Spawner spawner = goGame.AddComponent<Spawner> ();
        new GameObject ("Title Music").AddComponent<MusicController> ();
        spawner.goPlayer = new GameObject ("Player");
        spawner.goPlayer.AddComponent<Movement> ().goCamera = new GameObject ("Main Camera").AddComponent<Camera> ();
        spawner.goLawnmower = new GameObject ("Lawnmower");
        spawner.goLawnmower.AddComponent<Follow> ();

        Call ("Awake");
        Call ("Start");
    }

    /// <summary>Runs one frame for a typed line; false when the line is no command.</summary>
    public static bool Frame (string sLine) {
        string[] sWords = sLine.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
        int nArgument = sWords.Length == 2 ? Array.IndexOf (sDirections, sWords [1]) : -1;
        if (sWords.Length == 1 && (sDirections.Contains (sWords [0]) || sWords [0] == "space")) {
            Input.buttonDown = char.ToUpper (sWords [0] [0]) + sWords [0].Substring (1);
        } else if (sWords.Length == 2 && sWords [0] == "swipe" && nArgument >= 0) {
            new MessageSwipeMovement (GameData.nDirectionalValue [nArgument]);
        } else if (sWords.Length == 2 && sWords [0] == "action" && int.TryParse (sWords [1], out nArgument)) {
            new MessageDoAction (nArgument);
        } else {
            return false;
        }
        Call ("Update");
        Input.buttonDown = null;
        return true;
    }

    static void Call (string sMethod) {
        foreach (GameObject go in GameObject.all.ToArray ()) {
            foreach (Component component in go.components.ToArray ()) {
                component.GetType ().GetMethod (sMethod)?.Invoke (component, null);
            }
        }
    }

    /// <summary>
    /// One character a grid slot: P player, M mower, K s a items, the level's tile letters
    /// (O tall grass, o short, 0 mower only, m mud, X tree, x rock, | - fences, L locked gate,
    /// ^ v \ / one-way gates); blank for nothing, an open edge, or a tile left dark at night.
    /// </summary>
    public static string Board () {
        StringBuilder sb = new StringBuilder ();
        for (int nSlot = 0; nSlot < GameData.nGrid.Length; nSlot++) {
            sb.Append (Tile (nSlot));
            if (nSlot % GameData.nSize == GameData.nSize - 1) {
                sb.Append ('\n');
            }
        }
        return sb.ToString ().TrimEnd () + "\n";
    }

    static char Tile (int nSlot) {
        int nCode = GameData.nGrid [nSlot];
        if (nSlot == Movement.nGridPosition) {
            return 'P';
        } else if (nSlot == Follow.nGridPosition) {
            return 'M';
        } else if (Spawner.spInstance [nSlot] == null || !Spawner.spInstance [nSlot].color.Equals (Color.white) || nCode == -9) {
            return ' ';
        } else if (Spawner.cItems [nSlot] != '\0') {
            return Spawner.cItems [nSlot];
        } else if (nCode >= 0) {
            return "Oo0m" [nCode];
        } else if (nCode == -4) {
            return 'L';
        } else if (nCode == -5) {
            return "v\\^/" [((BehaviorGrass)Spawner.tInstance [nSlot].GetComponent (typeof(BehaviorGrass))).nDirection];
        } else if (nSlot / GameData.nSize % 2 == 1) {
            return '-';
        } else if (nSlot % GameData.nSize % 2 == 1) {
            return '|';
        }
        return Spawner.tInstance [nSlot].tag == "Tree" ? 'X' : 'x';
    }

    public static string Status () {
        int nFacing = Functions.FacingToDirection (Movement.nFacingDirection);
        return "player " + Cell (Movement.nGridPosition) + "  mower " + Cell (Follow.nGridPosition)
            + "  facing " + (nFacing < 0 ? "none" : sDirections [nFacing])
            + "  attached " + (Movement.bMoveMower ? "yes" : "no")
            + "  keys " + GameData.nKeys + "  seeds " + GameData.nSeeds + "  axe " + (GameData.bAxe ? "yes" : "no")
            + "  steps " + Spawner.nSteps + "  tall grass " + GameData.nGrid.Count (n => n == 0)
            + "  complete " + (GameData.nLevelComplete < 0 ? "no" : sMedals [GameData.nLevelComplete]);
    }

    /// <summary>1-based column and cell row, as the level's PC and PR count them.</summary>
    static string Cell (int nSlot) {
        return (nSlot % GameData.nSize / 2 + 1) + "," + (nSlot / GameData.nSize / 2 + 1);
    }
}

public static class Program
{
    public static int Main (string[] args) {
        int nLevel = args.Length > 0 && args [0].All (char.IsDigit) ? int.Parse (args [0]) : 1;
        if (nLevel < 1 || nLevel > 12) {
            Console.Error.WriteLine ("This lite build holds levels 1 to 12.");
            return 1;
        }
        Scene.Build (nLevel, args.Contains ("night"), args.Contains ("torch"));
        Console.Write (Scene.Board ());
        Console.WriteLine (Scene.Status ());
        string sLine;
        while ((sLine = Console.ReadLine ()) != null && sLine.Trim () != "quit") {
            if (!Scene.Frame (sLine)) {
                Console.WriteLine ("Commands: up, down, left, right, space, swipe up|right|down|left, action 0|1|2, quit");
            }
            Console.Write (Scene.Board ());
            Console.WriteLine (Scene.Status ());
        }
        foreach (string sCounter in new[] { "Steps Taken", "Gates Opened", "Seeds Planted", "Trees Chopped" }) {
            Console.WriteLine (sCounter + ": " + PlayerPrefs.GetInt (sCounter));
        }
        return 0;
    }
}
