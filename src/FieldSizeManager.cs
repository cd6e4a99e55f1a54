/*
 * Holds a serialized table of field sizes, one Vector3 per field type with x as width and z as
 * length, and turns an entry into edge coordinates around this object's position. Callers pick a
 * type index, then read its size or one of its four anchor edges.
 */
using UnityEngine;

public class FieldSizeManager : MonoBehaviour {
    private const int FRONT_ANCHOR      = 0;
    private const int REAR_ANCHOR       = 1;
    private const int LEFT_ANCHOR       = 2;
    private const int RIGHT_ANCHOR      = 3;

	[SerializeField]
	private Vector3[] mFieldSizeData;

	void OnDrawGizmos() {
	}

	public float GetFieldLength(int _no) {
		if( _no < mFieldSizeData.Length && _no >= 0 ) { return mFieldSizeData[_no].z; }
		Debug.LogError("No Field Data");
		return 0;
	}
	
	public float GetFieldWidth(int _no) {
		if( _no < mFieldSizeData.Length && _no >= 0 ) { return mFieldSizeData[_no].x; }
		Debug.LogError("No Field Data");
		return 0;
	}

    /// <summary>
    /// Edges are the centre plus or minus half the size. With position z 10 and length 4, FRONT
    /// gives 8 and REAR gives 12. An unknown anchor gives 0.
    /// </summary>
    public float GetPos(int _no,int _pos){
        switch(_pos){
        case FRONT_ANCHOR:
            return transform.position.z - mFieldSizeData[_no].z * 0.5f ;
        case REAR_ANCHOR:
            return transform.position.z + mFieldSizeData[_no].z * 0.5f ;
        case LEFT_ANCHOR:
            return transform.position.x - mFieldSizeData[_no].x * 0.5f ;
        case RIGHT_ANCHOR:
            return transform.position.x + mFieldSizeData[_no].x * 0.5f ;
        default:
            return 0;
        }
    }
}
