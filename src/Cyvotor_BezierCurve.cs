/*
 * A Bézier curve through its control points, given in this object's space: linear, quadratic or
 * cubic for 2, 3 or 4 points.
 */
using UnityEngine;

public class Cyvotor_BezierCurve : MonoBehaviour
{
    [SerializeField]
    private Vector3[] m_points = new Vector3[0];

    public Vector3[] points
    {
        get { return m_points; }
    }

    public Vector3 GetPointInCurve(float t)
    {
        switch (m_points.Length)
        {
            case 2:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(GetPoint(0), GetPoint(1), t);
            case 3:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(GetPoint(0), GetPoint(1), GetPoint(2), t);
            case 4:
                return Cyvotor_BezierCurveTools.GetBezierCurvePoint(GetPoint(0), GetPoint(1), GetPoint(2), GetPoint(3), t);
        }
        return transform.position;
    }

    /// <summary>
    /// Measured along 100 straight steps of the curve.
    /// </summary>
    public float curveLenght
    {
        get
        {
            float length = 0;
            Vector3 last = GetPointInCurve(0);
            for (int i = 1; i <= 100; i++)
            {
                Vector3 point = GetPointInCurve(i / 100f);
                length += Vector3.Distance(last, point);
                last = point;
            }
            return length;
        }
    }

    Vector3 GetPoint(int index)
    {
        return transform.TransformPoint(m_points[index]);
    }
}
