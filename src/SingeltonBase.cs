using UnityEngine;

/// <summary>
/// Gives the scene's one T: found in the scene, or made on a new GameObject when there is none.
/// The instance is cached and found again once the cached one has been destroyed.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			// Unity's == makes a destroyed instance equal null.
			if ((Object)instance == null)
			{
				instance = Object.FindObjectOfType<T>();
				if ((Object)instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
