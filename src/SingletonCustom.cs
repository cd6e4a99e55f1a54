using UnityEngine;

/// <summary>
/// The one live T in the scene, found on first use and cached. Null while there is none; nothing
/// is created. No Awake here, so subclasses may declare their own.
/// </summary>
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so it is looked up again.
			if(mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}
}
