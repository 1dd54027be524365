using UnityEngine;

/// <summary>
/// The on-screen pad: NGUI sends it the press and the drag, and the player moves along direction.
/// </summary>
public class MovePad : MonoBehaviour
{
    [HideInInspector]
    public Vector3 direction;
    Vector2 drag;

    void OnPress(bool pressed)
    {
        drag = Vector2.zero;
        direction = Vector3.zero;
    }

    void OnDrag(Vector2 delta)
    {
        drag += delta;
        direction = drag.normalized;
    }
}
