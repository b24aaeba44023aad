/*
 * Greys out a widget and restores it: Awake records every child Image plus the original colour of
 * each child Text and Shadow and loads two materials from Resources, then SetGrayShader and
 * CancelGrayShader swap materials and colours, with isGray making each call a no-op when already
 * in that state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GUI_Materials : MonoBehaviour 
{


	void Awake()
	{

		images = GetComponentsInChildren<Image>();

		Text[] texts = GetComponentsInChildren<Text>();
		Shadow[] shadows = GetComponentsInChildren<Shadow>();

		for(int i = 0;i<texts.Length;i++)
		{
			ColorInfo colorInfo = new ColorInfo();
			// Texts and shadows share one list; each entry fills only graphic or shadow, so the
			// later loops check both.
			colorInfos.Add(colorInfo);
			colorInfo.defaultColor = texts[i].color;
			colorInfo.graphic = texts[i];
		}

		for(int i = 0;i<shadows.Length;i++)
		{
			ColorInfo colorInfo = new ColorInfo();
			colorInfos.Add(colorInfo);
			colorInfo.defaultColor = shadows[i].effectColor;
			colorInfo.shadow = shadows[i];
		}

		if(buttonDefaultMaterial == null)
		{
			buttonDefaultMaterial = (Material)Resources.Load ("Cyvotor_ButtonDefulMaterial",typeof(Material));
		}

		if(buttonGrayMaterial == null)
		{
			buttonGrayMaterial = (Material)Resources.Load ("Cyvotor_ButtonGrayMaterial",typeof(Material));
		}

	}


	public void SetGrayShader()
	{
		if(isGray)
		{
			return;
		}
		// Only images found in Awake are changed; children added later keep their material.
		for(int i = 0;i<images.Length;i++)
		{
			images[i].material = buttonGrayMaterial;
		}

		for(int i = 0;i<colorInfos.Count;i++)
		{
			if(colorInfos[i].graphic!=null)
			{
				// Text goes white and shadows half-transparent black; the originals stay in
				// defaultColor for CancelGrayShader.
				colorInfos[i].graphic.color = Color.white;
			}
			if(colorInfos[i].shadow!=null)
			{
				colorInfos[i].shadow.effectColor = new Color(0,0,0,0.5f);
			}
		}
		isGray = true;
	}

	public void CancelGrayShader()
	{
		if(!isGray)
		{
			return;
		}
		for(int i = 0;i<images.Length;i++)
		{
			images[i].material = buttonDefaultMaterial;
		}
		for(int i = 0;i<colorInfos.Count;i++)
		{
			if(colorInfos[i].graphic!=null)
			{
				colorInfos[i].graphic.color = colorInfos[i].defaultColor;
			}
			if(colorInfos[i].shadow!=null)
			{
				colorInfos[i].shadow.effectColor = colorInfos[i].defaultColor;
			}
		}
		isGray = false;
	}

	bool isGray = false;
	Image[] images;
	Material buttonDefaultMaterial;
	Material buttonGrayMaterial;
	List<ColorInfo> colorInfos = new List<ColorInfo>();




	public class ColorInfo
	{
		public Color defaultColor;
		public Graphic graphic;
		public Shadow shadow;
	}
}
