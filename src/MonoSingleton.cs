using UnityEngine;

/// <summary>
/// instance is set in Awake, or found in the scene or made on a new GameObject at first use. Init
/// runs once, when the instance is set.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				T found = (T)FindObjectOfType(typeof(T));
				SetInstance(found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>());
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			SetInstance((T)this);
		}
	}

	private static void SetInstance(T value)
	{
		if (_instance == value)
			return;

		_instance = value;
		_instance.Init();
	}

	public virtual void Init()
	{
	}
}
