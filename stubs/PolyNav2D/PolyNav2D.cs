// Replacement for the PolyNav2D navigation plug-in: the scene's walkable polygon and the two
// queries the game asks of it.
using UnityEngine;

public class PolyNav2D : MonoBehaviour
{
    public Vector2[] points;

    public static PolyNav2D current { get { return FindObjectOfType<PolyNav2D>(); } }

    // Even-odd rule: a ray from an inside point crosses the edges an odd number of times.
    public bool PointIsValid(Vector2 point)
    {
        bool inside = false;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
        {
            Vector2 a = points[i], b = points[j];
            if ((a.y > point.y) != (b.y > point.y) && point.x < a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y))
                inside = !inside;
        }
        return inside;
    }

    public Vector2 GetCloserEdgePoint(Vector2 point)
    {
        Vector2 closest = points[0];
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
        {
            Vector2 start = points[j], edge = points[i] - start, offset = point - start;
            float t = System.Math.Clamp((offset.x * edge.x + offset.y * edge.y) / edge.sqrMagnitude, 0f, 1f);
            Vector2 candidate = start + edge * t;
            if ((point - candidate).sqrMagnitude < (point - closest).sqrMagnitude)
                closest = candidate;
        }
        return closest;
    }
}
