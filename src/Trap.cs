/*
 * Marks a trap with one bullet kind, SLOW or POISON.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public Bullet.TYPE type;
}
