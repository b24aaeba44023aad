/*
 * Moves this object back and forth along curve by changing t each frame.
 */
using UnityEngine;

public class BezierTest : MonoBehaviour
{
    public Cyvotor_BezierCurve curve;

    private float t = 0;
    private float speed = 1;

	void Start ()
    {
		
	}
	
	void Update ()
    {
        // At speed 1, t changes by 0.1 per second, so one pass along the curve takes about ten
        // seconds before it turns.
        t += Time.deltaTime * 0.1f * speed;

        if (t >= 1)
        {
            speed = -1;
        }

        if (t <= 0)
        {
            speed = 1;
        }

        this.transform.position = curve.GetPointInCurve(t);
    }
}
