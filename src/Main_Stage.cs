/*
 * Supplies the spawn anchor for a player's eraser according to the player count, with optional
 * single-mode anchors for two-player games. It also swaps the material on every desk object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main_Stage : MonoBehaviour {

    public Transform[] createAnchor2Player = new Transform[ 2 ];
    public Transform[] createAnchor3Player = new Transform[ 3 ];
    public Transform[] createAnchor4Player = new Transform[ 4 ];

    public Transform[] createAnchorSingleMode;

    [SerializeField]
    private GameObject[] deskObject;

    public Transform GetCreateEraserTransform( int _PlayerNum , int _PlayerNo , bool _singleMode )
    {
        switch( _PlayerNum )
        {
        case 2:
            {
                // Single-mode anchors apply only with two players. They fall back to the
                // two-player anchor when that slot does not exist.
                if( _singleMode && ThereIsCreateAnchorSingleMode( _PlayerNo ) )
                {
                    return createAnchorSingleMode[ _PlayerNo ];
                }
                return createAnchor2Player[ _PlayerNo ];
            }

        case 3:
                return createAnchor3Player[ _PlayerNo ];

        case 4:
                return createAnchor4Player[ _PlayerNo ];

        // Player counts other than 2–4 log a message and return null, so callers must handle a
        // null result.
        default:
            Debug.Log( "プレイヤーの人数が正しくありません" );
            return null;
        }
    }

    public bool ThereIsCreateAnchorSingleMode( int _PlayerNo )
    {
        // Returns false when the array is unset or shorter than the index; for example, a length
        // of 1 covers player 0 only.
        return ( createAnchorSingleMode != null &&
            createAnchorSingleMode.Length > _PlayerNo );
    }

    public void ChangeDeskMaterial( Material _mat )
    {
        for( int counter = 0 ; counter < deskObject.Length ; counter++ )
        {
            // Every desk object needs a Renderer; otherwise GetComponent returns null and this
            // line throws.
            deskObject[ counter ].GetComponent<Renderer>().material = _mat;
        }
    }
}
