using UnityEngine;

/// <summary>
/// One segment of the bonus game's red path, between two points of the ladder grid. StartRun draws it
/// over runTime seconds; isRun stays true until it is drawn.
/// </summary>
public class MiniGameLineHandler : MonoBehaviour
{
    public float cellWidth = 120f;
    public float cellHeight = 80f;
    public float thickness = 6f;
    public float runTime = 0.2f;
    public bool isRun;

    private Vector3 fullSize;
    private float elapsed;

    private Vector3 GetPosition(PointNode node)
    {
        return new Vector3(node.col * cellWidth, -node.row * cellHeight, 0);
    }

    public void Init(PointNode start, PointNode end)
    {
        Vector3 offset = GetPosition(end) - GetPosition(start);
        transform.localPosition = GetPosition(start);
        fullSize = new Vector3(System.Math.Max(System.Math.Abs(offset.x), thickness), System.Math.Max(System.Math.Abs(offset.y), thickness), 1);
        transform.localScale = new Vector3(0, 0, 1);
        isRun = false;
    }

    public void StartRun()
    {
        elapsed = 0;
        isRun = true;
    }

    void Update()
    {
        if (!isRun)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float p = Mathf.Min(1f, elapsed / runTime);
        transform.localScale = new Vector3(fullSize.x * p, fullSize.y * p, 1);
        if (p >= 1f)
        {
            isRun = false;
        }
    }
}
