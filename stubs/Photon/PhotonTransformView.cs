// Stand-in for PUN's PhotonTransformView: the owner sends its position and rotation; the other side applies them.
using UnityEngine;

public class PhotonTransformView : MonoBehaviour
{
	// The owner's current speed (units/s) and turn speed (degrees/s); PUN extrapolates with them, this stand-in does not.
	public void SetSynchronizedValues(Vector3 speed, float turnSpeed) { }

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}
		else
		{
			transform.position = (Vector3)stream.ReceiveNext();
			transform.rotation = (Quaternion)stream.ReceiveNext();
		}
	}
}
