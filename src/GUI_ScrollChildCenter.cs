/*
 * Marks the scroll view whose content holds the level pages' grid.
 */
using UnityEngine;

public class GUI_ScrollChildCenter : MonoBehaviour
{
    public RectTransform content;
}
