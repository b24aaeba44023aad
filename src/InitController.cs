/*
 * Startup setup: keeps the screen awake, targets 60 fps, caps resolution, then initialises both
 * managers.
 */
using UnityEngine;

public class InitController : MonoBehaviour
{
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		int maxWidth = 1080;
		if (Screen.width > Screen.height) {
			maxWidth = 1920;
		}
		if (Screen.width > maxWidth) {
			// Keeps aspect ratio: 2400x1080 landscape becomes 1920x864.
			int maxHeight = (int)(Screen.height * 1.0f / Screen.width * maxWidth);
			Screen.SetResolution (maxWidth, maxHeight, true);
		}

		TimeManager.inter.Init ();
		PlayerDataManager.inter.Init ();
	}

}
