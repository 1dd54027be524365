// Stand-in for NGUI, the UI framework on Unity: widgets that hold what the game sets. Taps reach
// the game as calls of the handlers that its buttons name, drags as OnPress/OnDrag messages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    Vector2 viewSize;

    public Vector2 GetViewSize()
    {
        return viewSize;
    }

    public void SetRect(float x, float y, float width, float height)
    {
        viewSize = new Vector2(width, height);
    }
}

public class UIWidgetContainer : MonoBehaviour
{
    public float cellWidth = 100f;

    public List<Transform> GetChildList()
    {
        return Enumerable.Range(0, transform.childCount).Select(transform.GetChild).ToList();
    }

    // Lays the active children out in a row, one cell apart.
    public void Reposition()
    {
        int cell = 0;
        foreach (Transform child in GetChildList().Where(child => child.gameObject.activeSelf))
            child.localPosition = new Vector3(cellWidth * cell++, 0f);
    }
}

public class UIGrid : UIWidgetContainer
{
}

public class UITable : UIWidgetContainer
{
}

// Moves its object to the end position at once.
public class TweenPosition : MonoBehaviour
{
    public Vector3 to;

    public void PlayForward()
    {
        transform.localPosition = to;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
