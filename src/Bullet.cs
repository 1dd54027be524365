/*
 * Declares only the bullet kinds, SLOW or POISON, which Trap reuses.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public enum TYPE
    {
        SLOW,
        POISON
    }
}
