/// <summary>Small helpers shared by the game's scripts.</summary>
public static class Functions
{
    /// <summary>A move's grid offset as 0 up, 1 right, 2 down, 3 left (-1 for any other value).</summary>
    public static int FacingToDirection (int nDirectionVector) {
        return System.Array.IndexOf (GameData.nDirectionalValue, nDirectionVector);
    }
}
