// Stand-in for PUN's PhotonTransformView: the owner sends its position and rotation; the other side applies them.
using UnityEngine;

public class PhotonTransformView : MonoBehaviour
{
	Vector3 mSynchronizedSpeed;
	float mSynchronizedTurnSpeed;

	// The owner's current speed (units/s) and turn speed (degrees/s), sent along with the transform.
	public void SetSynchronizedValues(Vector3 speed, float turnSpeed)
	{
		mSynchronizedSpeed = speed;
		mSynchronizedTurnSpeed = turnSpeed;
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
			stream.SendNext(mSynchronizedSpeed);
			stream.SendNext(mSynchronizedTurnSpeed);
		}
		else
		{
			transform.position = (Vector3)stream.ReceiveNext();
			transform.rotation = (Quaternion)stream.ReceiveNext();
			mSynchronizedSpeed = (Vector3)stream.ReceiveNext();
			mSynchronizedTurnSpeed = (float)stream.ReceiveNext();
		}
	}
}
