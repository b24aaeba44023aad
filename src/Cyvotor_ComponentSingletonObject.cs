/*
 * Generic base that stores the most recent instance to run Awake in a static field, one per type
 * argument T, and exposes it cast to T. Show and Hide toggle that stored instance's GameObject,
 * which need not be their own.
 */
using UnityEngine;

/// <summary>
/// Cyvotor component singleton object.
/// </summary>
public class Cyvotor_ComponentSingletonObject<T> : MonoBehaviour where T : MonoBehaviour
{
	
	private static MonoBehaviour _instance = null;

	public static T instance 
	{
		get {return (T)_instance;}
	}

	public virtual void Awake()
	{
		SetInstance(this);
	}

	public void SetInstance(MonoBehaviour setI)
	{
		_instance = setI;
	}

	public virtual void Show()
	{
		if (_instance != null) 
		{
			_instance.gameObject.SetActive (true);
		}
	}

	public virtual void Hide()
	{
		if(_instance != null)
		{
			_instance.gameObject.SetActive(false);
		}
	}
}
