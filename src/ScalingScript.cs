/*
 * Pulses the object's x and y scale for as long as it is enabled by chaining two linear iTween
 * scales, each naming the other as its oncomplete callback. isStartScaleUp picks which leg runs
 * first, and disabling the object stops its tweens so the chain ends.
 */
using UnityEngine;

public class ScalingScript : MonoBehaviour {

    [SerializeField] private float scaleUpValue = 1.0f;

    [SerializeField] private float scaleDownValue = 1.0f;

    [SerializeField] private float time = 1.0f;

    [SerializeField] private bool isStartScaleUp = true;

    private void OnEnable()
    {
        if (this.isStartScaleUp)
        {
            this.OnCompleteCheckScaleUp();
        }
        else
        {
            this.OnCompleteCheckScaleDown();
        }

    }

    private void OnDisable()
    {
        iTween.Stop(this.gameObject);
    }

    private void OnCompleteCheckScaleUp()
    {
         // z is left out, so only x and y pulse; each leg lasts time seconds, so one full cycle
         // takes twice that.
         iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.scaleUpValue, "y", this.scaleUpValue, "time", this.time, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleDown", "oncompletetarget", this.gameObject));
    }

    private void OnCompleteCheckScaleDown()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.scaleDownValue, "y", this.scaleDownValue, "time", this.time, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleUp", "oncompletetarget", this.gameObject));
    }
}
