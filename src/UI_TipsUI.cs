/*
 * Shows a short message, plays the attached tween, and starts hidden after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TipsUI : Cyvotor_ComponentSingletonObject<UI_TipsUI>
{
    public Text text;

    Cyvotor_TweenRuntime tween;

    public override void Awake()
    {
        base.Awake();
        tween = GetComponent<Cyvotor_TweenRuntime>();
        Hide();
    }

    public void Show(string textStr)
    {
        // The text is set before showing, so the tween plays with the new message.
        text.text = textStr;
        Show();
    }


    public override void Show()
    {
        base.Show();
        tween.Play();
    }
}
