/*
 * Two-step scene switch: LoadScene stores the target name statically and opens the Load scene,
 * whose instance waits 0.7 s, then loads the target asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneController : MonoBehaviour {
	static string			loadSceneName;
	AsyncOperation			async;
	public Slider			slider;
	float					sliderValue;

	IEnumerator Start()
	{
		slider.value = 0;
		yield return new WaitForSeconds (0.7f);
		async = SceneManager.LoadSceneAsync (loadSceneName);
	}

	void Update()
	{
		if (async != null) {
			sliderValue = async.progress;
		}
		if (sliderValue > slider.value) {
			slider.value = sliderValue;
		} else {
			// Until real progress catches up, the bar creeps at half per second.
			slider.value += 0.5f * Time.deltaTime;
		}
	}

	public static void LoadScene (string sceneName) {
		loadSceneName = sceneName;
		SceneManager.LoadScene ("Load");
	}
}
