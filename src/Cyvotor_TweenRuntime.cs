/*
 * Plays its tweens over animationTime while enabled: a camera's field of view, a local position, a
 * local scale or the alpha of the graphics below it, once, looping or ping-pong. A tween played
 * once stops at its end, so that a value set after it stays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cyvotor_TweenRuntime : MonoBehaviour
{
    public enum TweenType
    {
        FieldOfView,   //uses x of the values
        LocalPosition,
        LocalScale,
        Alpha,         //uses x of the values
    }

    public enum PlayType
    {
        Once,
        Loop,
        PingPong,
    }

    [System.Serializable]
    public class Tween
    {
        public TweenType type;
        public Vector3 from;
        public Vector3 to;
    }

    public float animationTime = 1;
    public PlayType playType;
    public List<Tween> tweens = new List<Tween>();

    private float time;

    void Update()
    {
        time += Time.deltaTime;
        PlayAtTime(time);
        if (playType == PlayType.Once && time >= animationTime)
        {
            enabled = false;
        }
    }

    public void Play()
    {
        time = 0;
        PlayAtTime(0);
        enabled = true;
    }

    public void PlayAtTime(float setTime)
    {
        float ratio = 1;
        if (animationTime > 0)
        {
            switch (playType)
            {
                case PlayType.Once: ratio = Mathf.Clamp01(setTime / animationTime); break;
                case PlayType.Loop: ratio = Mathf.Repeat(setTime, animationTime) / animationTime; break;
                case PlayType.PingPong: ratio = Mathf.PingPong(setTime, animationTime) / animationTime; break;
            }
        }

        foreach (Tween tween in tweens)
        {
            Vector3 value = tween.from + (tween.to - tween.from) * ratio;
            switch (tween.type)
            {
                case TweenType.FieldOfView:
                    GetComponent<Camera>().fieldOfView = value.x;
                    break;
                case TweenType.LocalPosition:
                    transform.localPosition = value;
                    break;
                case TweenType.LocalScale:
                    transform.localScale = value;
                    break;
                case TweenType.Alpha:
                    foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
                    {
                        Color color = graphic.color;
                        graphic.color = new Color(color.r, color.g, color.b, value.x);
                    }
                    break;
            }
        }
    }

    public void SetFirstTweenValue(float from, float to)
    {
        if (tweens.Count > 0)
        {
            tweens[0].from = Vector3.one * from;
            tweens[0].to = Vector3.one * to;
        }
    }
}
