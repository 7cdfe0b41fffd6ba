using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands each message to the components listening for its name the moment it is made. The name
/// is the class name less "Message", first letter lower; the handler is "_" plus the class name
/// less "Message" (MessageCutGrass: "cutGrass", _CutGrass).
/// </summary>
public class Messenger : MonoBehaviour
{
    public static Messenger instance;

    Dictionary<string, List<MonoBehaviour>> dListeners = new Dictionary<string, List<MonoBehaviour>> ();

    public void Awake () {
        instance = this;
    }

    public void Listen (string sMessage, MonoBehaviour mbListener) {
        if (!dListeners.ContainsKey (sMessage)) {
            dListeners [sMessage] = new List<MonoBehaviour> ();
        }
        dListeners [sMessage].Add (mbListener);
    }

    public void Send (object msg) {
        string sHandler = msg.GetType ().Name.Substring ("Message".Length);
        List<MonoBehaviour> lListeners;
        if (dListeners.TryGetValue (char.ToLower (sHandler [0]) + sHandler.Substring (1), out lListeners)) {
            foreach (MonoBehaviour mbListener in lListeners.ToArray ()) {
                mbListener.GetType ().GetMethod ("_" + sHandler).Invoke (mbListener, new object[] { msg });
            }
        }
    }
}
