using UnityEngine;

/// <summary>
/// Gives a scene's one T to every script through Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get { return FindObjectOfType<T>(); } }
}
