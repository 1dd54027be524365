using UnityEngine;

/// <summary>
/// A character card of the menu's carousel; its lock image shows while that character is locked.
/// </summary>
public class UICharacterItem : MonoBehaviour
{
    public int index;
    public string characterName;
    public GameObject lockImage;
    public float width = 300f;

    // Shown, the card stands in the middle; hidden, it has left toward the side it moved to.
    public void Shift(bool show, bool moveRight)
    {
        transform.localPosition = show ? Vector3.zero : new Vector3(moveRight ? -width : width, 0f);
        gameObject.SetActive(show);
        if (show)
            NGUITools.SetActive(lockImage, SecurePlayerPrefs.GetInt(string.Format("character_{0}", index), 0) == 0);
    }

    public string GetName()
    {
        return characterName;
    }

    public void Open()
    {
        NGUITools.SetActive(lockImage, false);
    }
}
