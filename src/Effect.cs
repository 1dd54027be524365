using UnityEngine;

/// <summary>
/// Base of the pooled effects that their manager ticks each frame.
/// </summary>
public abstract class Effect : MonoBehaviour
{
    public abstract void Tick();
}
