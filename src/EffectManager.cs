/*
 * Places the single hit-effect object at a position and switches it on.
 */
using UnityEngine;

public class EffectManager : Singleton<EffectManager>
{
    public GameObject hitEffect;

    public void HitEffect(Vector3 position)
    {
        hitEffect.transform.localPosition = position;
        hitEffect.SetActive(true);
    }
}
