using UnityEngine;

public class GameObjectController : MonoBehaviour
{
	public bool mStartVisibleFlg = false;
	
	// Use this for initialization
	void Start ()
	{
		// Start only runs while the object is active, so false hides it after its first
		// activation.
		this.gameObject.SetActive(mStartVisibleFlg);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
