/*
 * Evaluates linear, quadratic and cubic Bézier points at t, weighting the control points with
 * Bernstein polynomials.
 */
using UnityEngine;

public class Cyvotor_BezierCurveTools
{
	public static Vector3 GetBezierCurvePoint(Vector3 P0, Vector3 P1, float t)
    {
        Vector3 p = Vector3.zero;
        float k = 1 - t;

        // At t = 0.25 the point is 0.75 of P0 plus 0.25 of P1.
        p = k *  P0 + P1*t;

        return p;
    }
    public static Vector3 GetBezierCurvePoint(Vector3 P0, Vector3 P1,Vector3 P2, float t)
    {
        Vector3 p = Vector3.zero;
        float k0 = (1-t)*(1 -t);
        // The middle weight is doubled below, so at t = 0.5 the weights are 0.25, 0.5 and 0.25.
        float k1 = t*(1-t);
        float k2 = t*t;

        p = P0*k0 + 2*k1*P1 + k2*P2;

        return p;
    }

    public static Vector3 GetBezierCurvePoint(Vector3 P0, Vector3 P1, Vector3 P2,Vector3 P3, float t)
    {
        Vector3 p = Vector3.zero;
        float k0 = (1 - t) * (1 - t)*(1-t);
        float k1 = (1 - t) * (1-t) * t;
        float k2 = t*(1-t)*t;
        float k3 = t*t*t;

        // The inner terms take a factor of 3, so at t = 0.5 each weight is 0.125, 0.375, 0.375 and
        // 0.125.
        p = P0 * k0 + 3 * k1 * P1 + 3*k2* P2 + P3*k3;

        return p;
    }
}
