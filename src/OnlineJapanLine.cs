/*
 * Stretches and slides a guide line so it runs from one edge of the map to the target marker, like
 * one arm of a crosshair. Each Update sets the line's X scale from the target's distance to its
 * edge and copies one coordinate of the target's position.
 */
using UnityEngine;

public class OnlineJapanLine : MonoBehaviour
{
    public enum STATE_TYPE 
    {
        UP,
        BOTTOM,
        LEFT,
        RIGHT
    }
    /// <summary>
    /// Chooses which edge the line starts from and which axis of the target it follows.
    /// </summary>
    public STATE_TYPE StateType;

    [SerializeField] private GameObject obj;
    [SerializeField] private GameObject target;

    private Vector3 pos;
    private Vector3 scale;


    // Start is called before the first frame update
    void Start()
    {
        // Y and Z of the scale, and the coordinate not copied from the target, keep these starting
        // values.
        pos     = obj.transform.localPosition;
        scale   = obj.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if ( StateType == STATE_TYPE.UP ) 
        {
            // Length falls from 1 at y = 0 to 0 at y = 245; for example, y = 122.5 gives 0.5.
            scale.x = ( 1.0f - target.transform.localPosition.y / 245.0f );
            pos.x   = target.transform.localPosition.x;
        }
        if ( StateType == STATE_TYPE.BOTTOM ) 
        {
            scale.x = ( 1.0f - target.transform.localPosition.y / -245.0f );
            pos.x   = target.transform.localPosition.x;
        }
        if ( StateType == STATE_TYPE.LEFT ) 
        {
            // Equals 1 + x/295, so the line shrinks to 0 as the target nears x = −295.
            scale.x = ( 1.0f - target.transform.localPosition.x / -295.0f );
            pos.y   = target.transform.localPosition.y;
        }
        if ( StateType == STATE_TYPE.RIGHT ) 
        {
            scale.x = ( 1.0f - target.transform.localPosition.x / 295.0f );
            pos.y   = target.transform.localPosition.y;
        }

        // A target past the edge would give a negative scale and flip the line, so it is held at
        // zero.
        if ( scale.x <= 0.0f )
        {
            scale.x = 0.0f;
        }

        obj.transform.localPosition = pos;
        obj.transform.localScale    = scale;
    }
}
