// Stand-in for the sprite manager the game draws its tiles with: it makes one Sprite for an object,
// which keeps its draw layer, colour and frame; nothing is drawn (the start prints the board instead).
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public Sprite AddSprite (GameObject client)
    {
        return new Sprite ();
    }

    /// <summary>Nothing is drawn, so there is no drawing order to keep.</summary>
    public void SortDrawingOrder ()
    {
    }
}

public class Sprite
{
    public int drawLayer;
    public Color color = Color.white;
    public int frame;
}
