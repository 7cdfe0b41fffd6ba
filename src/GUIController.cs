using UnityEngine;

/// <summary>Holds the on-screen lawnmower button; Movement sets its state.</summary>
public class GUIController : MonoBehaviour
{
    public static UIStateButton lawnmowerButton;

    public void Awake () {
        lawnmowerButton = new UIStateButton ();
    }
}
