using UnityEngine;

/// <summary>
/// Empty behaviour; Start does nothing, so adding this component has no effect on the scene.
/// </summary>
public class SoccerController : MonoBehaviour {

    // Use this for initialization
		
	void Start () {

    }
		
}
