/*
 * Shakes the object around the position it held when the shake began. ToShake records that
 * position and picks a first random target, then Update moves toward each target and picks a new
 * one on arrival. The final legs return to the start position, after which the shake stops and its
 * counter resets.
 */
using UnityEngine;


public class CameraShake : MonoBehaviour
{
    private Vector3 startPosition;

    private bool isShake;

    private float min = 0.1f;
    private float max = 0.2f;
    private int shakeCount = 8;
    private float time;

    private Vector3 fromPosition, toPosition;

    void Update()
    {
        if (isShake)
        {
            // Leg duration scales with distance, so every leg moves at 50 units per second; a
            // 0.26-unit leg takes about 0.005 s.
            float moveTime = Vector3.Distance(toPosition, fromPosition) / 50;
            float ratio = (Time.time - time) / moveTime;
            ratio = ratio > 1f ? 1f : ratio;

            transform.position = (toPosition - fromPosition) * ratio + fromPosition;

            if (ratio >= 1)
            {
                transform.position = toPosition;
                SetShakePosition();

                // Targets are random while curShakeCount is 0 to 6. The pick made at 7 is
                // startPosition, and the arrival that finds the count at 8 ends the shake.
                if (curShakeCount >= shakeCount)
                {
                    isShake = false;
                    curShakeCount = 0;
                }
                else
                {
                    curShakeCount++;
                }
            }
        }
    }

    private int curShakeCount;
    void SetShakePosition()
    {
        float offsetValue = Random.Range(min, max);
        fromPosition = transform.position;
        // Each axis gets its own offset within ±offsetValue, which is drawn once per leg from
        // [0.1, 0.2].
        toPosition = new Vector3(startPosition.x + Random.Range(-offsetValue, offsetValue), startPosition.y + Random.Range(-offsetValue, offsetValue), startPosition.z + Random.Range(-offsetValue, offsetValue));
        time = Time.time;
        if (curShakeCount >= shakeCount - 1)
        {
            toPosition = startPosition;
        }
    }

    public void ToShake()
    {
        // A call during a running shake keeps the original rest position and does not reset the
        // leg count.
        if (!isShake)
        {
            startPosition = transform.position;
        }
        isShake = true;
        SetShakePosition();
    }

}
