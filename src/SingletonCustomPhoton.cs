using UnityEngine;

/// <summary>
/// SingletonCustom on Photon.PunBehaviour, for managers that send RPCs: the one live T in the
/// scene, found on first use and cached. Null while there is none; nothing is created.
/// </summary>
public class SingletonCustomPhoton<T> : Photon.PunBehaviour where T : MonoBehaviour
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
