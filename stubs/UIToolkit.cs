// Stand-in for the UI toolkit's touch buttons: a button that can be disabled, and one that shows a
// numbered state. Nothing is drawn and no touch is read.
public class UITouchableSprite
{
    public bool disabled;
}

public class UIStateButton : UITouchableSprite
{
    public int state;
}
