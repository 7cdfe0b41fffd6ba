using UnityEngine;

/// <summary>
/// On every board tile. For a one-way gate, nDirection is the side it opens from (0 up, 1 right,
/// 2 down, 3 left), read by Movement._ClickOpenGate.
/// </summary>
public class BehaviorGrass : MonoBehaviour
{
    public int nDirection;
}
