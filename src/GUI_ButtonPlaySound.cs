/*
 * Plays the assigned clip through the shared audio manager whenever a sibling GUI_Button is
 * clicked.
 */
using UnityEngine;


public class GUI_ButtonPlaySound : MonoBehaviour 
{

	//-----初始化函数-----
	// Use this for initialization
	void Start () 
	{

		button = GetComponent<GUI_Button>();
		// Without a GUI_Button here, nothing is hooked; PlayAudio still works if called directly.
		if(button!=null)
		{
			button.onClick.AddListener(OnClickPlay);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	//-----主要函数-----
	public void PlayAudio()
	{
		Cyvotor_AudioManager.inter.Play(audioClip, false, false, 0f);
	}



	//-----事件-----
	void OnClickPlay()
	{
		PlayAudio();
	}



	//私有变量
	private GUI_Button button;

	//公共变量
	public AudioClip audioClip;
}
