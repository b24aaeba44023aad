/*
 * Shows an on or off sprite on the sibling Image and resizes it to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Milight : MonoBehaviour {


    // Use this for initialization
    void Awake()
    {
        image = GetComponent<Image>();
    }
	

	public void SetLightOff(bool off)
	{
		// true shows closeSprite, false shows openSprite.
		if (off)
		{
			Close();
		}else
		{
			Open();
		}
	}

    public void Open()
    {
        image.sprite = openSprite;
        image.SetNativeSize();
    }

    public void Close()
    {
        image.sprite = closeSprite;
        image.SetNativeSize();
    }


    public Sprite openSprite;
    public Sprite closeSprite;
    Image image;
}
