using UnityEngine;

/// <summary>The lawnmower.</summary>
public class Follow : MonoBehaviour
{
    public static int nGridPosition;
}
