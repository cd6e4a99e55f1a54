using UnityEngine;

/// <summary>
/// SingletonCustom on Photon.PunBehaviour, for managers that send RPCs: the same look-up and cache
/// as SingletonCustom (the one live T in the scene, null while there is none).
/// </summary>
public class SingletonCustomPhoton<T> : Photon.PunBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			return SingletonCustom<T>.Instance;
		}
	}
}
