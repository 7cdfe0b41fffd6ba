// Stand-in for the UI toolkit's state button: it can be disabled and shows a numbered state.
// Nothing is drawn and no touch is read.
public class UIStateButton
{
    public bool disabled;
    public int state;
}
