/*
 * Moves its object from fromVector to toVector over animationTime after Play, then tells
 * onFinishing that it arrived.
 */
using UnityEngine;

public class Cyvotor_PositionTween : MonoBehaviour
{
    public delegate void OnFinishing(GameObject go);
    public OnFinishing onFinishing;

    public Vector3 fromVector;
    public Vector3 toVector;
    public float animationTime = 1;

    /// <summary>
    /// Seconds since the last Play.
    /// </summary>
    private float time;
    private bool isPlaying;

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }

        time += Time.deltaTime;
        // A zero or negative animationTime jumps straight to toVector on the first frame. With
        // animationTime 2, after 0.5 s the ratio is 0.25, a quarter of the way.
        float ratio = animationTime > 0 ? time / animationTime : 1;
        // Lerp clamps the ratio, so the frame that passes animationTime ends exactly on toVector.
        transform.position = Vector3.Lerp(fromVector, toVector, ratio);

        if (ratio >= 1)
        {
            // Clearing isPlaying first lets onFinishing call Play to start again.
            isPlaying = false;
            if (onFinishing != null)
            {
                onFinishing(gameObject);
            }
        }
    }

    public void Play()
    {
        time = 0;
        isPlaying = true;
        transform.position = fromVector;
    }
}
