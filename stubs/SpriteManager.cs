// Stand-in for the sprite manager the game draws its tiles with: it makes one Sprite for an object
// and keeps its draw layer, colour and frame; nothing is drawn (the start prints the board instead).
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public readonly List<Sprite> sprites = new List<Sprite> ();

    public Sprite AddSprite (GameObject client)
    {
        Sprite sprite = new Sprite ();
        sprites.Add (sprite);
        return sprite;
    }

    /// <summary>Lower draw layers are drawn first.</summary>
    public void SortDrawingOrder ()
    {
        sprites.Sort ((a, b) => a.drawLayer.CompareTo (b.drawLayer));
    }
}

public class Sprite
{
    public int drawLayer;
    public Color color = Color.white;
    public int frame;
}
