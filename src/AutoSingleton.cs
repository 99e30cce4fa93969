using UnityEngine;

/// <summary>
/// Instance is the one in the scene, or one made on a new GameObject at first use. Subclasses
/// hook OnAwake and OnStart instead of Awake and Start.
/// </summary>
public class AutoSingleton<T> : MonoBehaviour where T : AutoSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	private void Awake()
	{
		if (instance == null)
		{
			instance = (T)this;
		}
		OnAwake();
	}

	private void Start()
	{
		OnStart();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnStart()
	{
	}
}
