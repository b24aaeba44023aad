/*
 * Draws bezierCurve into the LineRenderer as points spaced about pointDistance apart. It redraws
 * when enabled, when inspector values change, and, in edit mode too, when this object moves.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode()]
public class Cyvotor_BezierCurveLineRender : MonoBehaviour 
{
    public Cyvotor_BezierCurve bezierCurve;

    private LineRenderer lineRender;
    /// <summary>
    /// The last position drawn at, used to spot movement.
    /// </summary>
    private Vector3 pos;

    [Range(0.01f, 2)]
    public float pointDistance = 0.1f;

    void Awake()
    {
        this.lineRender = this.GetComponent<LineRenderer>();
        this.pos = this.transform.position;
    }

    void OnEnable()
    {
        DrawLine();
    }

    void Update () 
    {
        // Redraws only after a move, not every frame.
        if (transform.position != pos)
        {
            DrawLine();
            pos = transform.position;
        }
    }

    void DrawLine()
    {
        if (bezierCurve == null)
        {
            return;
        }

        // Fetched again here because OnValidate can run before Awake.
        if (this.lineRender == null)
        {
            this.lineRender = GetComponent<LineRenderer>();
        }
        if (this.lineRender == null)
        {
            return;
        }

        // A 5-unit curve at 0.1 spacing gives 50 segments and 51 points. A curve shorter than one
        // spacing gives 0, and the line is left as it was.
        int pointCount = (int)(bezierCurve.curveLenght / pointDistance);
        if (pointCount > 0)
        {
            lineRender.positionCount = pointCount + 1;

            for (int i = 0; i < pointCount + 1; i++)
            {
                float t = i * 1f / pointCount;
                // Keeps t from going past the curve's end.
                t = t > 1 ? 1 : t;
                Vector3 pos = bezierCurve.GetPointInCurve(t);
                lineRender.SetPosition(i, pos);
            }
        }
    }

    void OnValidate()
    {
        DrawLine();
    }
}
