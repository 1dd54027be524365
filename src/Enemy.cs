using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Damage per second while it touches the player.
    public float atk;
    public STATE state;

    public enum STATE
    {
        eMOVE
    }
}
