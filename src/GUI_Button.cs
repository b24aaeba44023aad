/*
 * A button that hands its own GameObject to one click listener. SetNewListener replaces the
 * listener set through it before and leaves other onClick listeners as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Button : Button
{
    public delegate void OnGUI_ButtonEventClick(GameObject go);

    private OnGUI_ButtonEventClick m_clickEvent;
    private bool m_isListening;

    public void SetNewListener(OnGUI_ButtonEventClick clickEvent)
    {
        m_clickEvent = clickEvent;

        if (!m_isListening)
        {
            onClick.AddListener(OnClick);
            m_isListening = true;
        }
    }

    //Writes the text of the button's label
    public void SetText(string text)
    {
        Text label = GetComponentInChildren<Text>(true);
        if (label != null)
        {
            label.text = text;
        }
    }

    void OnClick()
    {
        if (m_clickEvent != null)
        {
            m_clickEvent(gameObject);
        }
    }
}
