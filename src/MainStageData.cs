/*
 * Holds inspector-edited stage layouts for three areas and returns one by area and stage index.
 * Each layout lists object spawns, typed by OBJECT_TYPE, and warp zones with start and end points
 * and directions.
 */
using UnityEngine;

public class MainStageData : MonoBehaviour {
    [System.Serializable]
    public class STAGE_DATE {
        public int            mFieldAddNum;
        public Vector3[]      mTargetPos;
        public CREATE_OBJ_DATE[]   mCreateObjData;
        public CREATE_WARP_DATE[]  mWarpZone;
        public float[]        mFieldLeftSidePos;
        public float[]        mFieldRightSidePos;
    }

    /// <summary>
    /// MAX_NUM follows the twelve real types, so its value is the count of object kinds.
    /// </summary>
    public enum OBJECT_TYPE {
        PENCIL,
        SCISSORS,
        BANANA,
        RULER,
        CAR1,
        SKI_CHARA,
        SUSHI_MAGURO,
        SUSHI_TAMAGO,
        FUDEBAKO,
        NOTE,
        CAR2,
        CONPAS,
        MAX_NUM
    }

    [System.Serializable]
    public class CREATE_OBJ_DATE {
        public OBJECT_TYPE  mType;
        public Vector3      mCreatePos;
        public Vector3      mMoveDir;
    }

    [System.Serializable]
    public class CREATE_WARP_DATE {
        public Vector3      mCreatePosStart;
        public Vector3      mCreatePosEnd;
        public Vector3      mMoveDirStart;
        public Vector3      mMoveDirEnd;
    }

    private STAGE_DATE[] mStateData;
    public STAGE_DATE[]  mStateData01 = new STAGE_DATE[Define.STAGE_NUM]; 
    public STAGE_DATE[]  mStateData02 = new STAGE_DATE[Define.STAGE_NUM]; 
    public STAGE_DATE[]  mStateData03 = new STAGE_DATE[Define.STAGE_NUM]; 

	/// <summary>
	/// Areas 0 to 2 select their array. Any other area falls back to stage 0 of the first area, but
	/// an out-of-range stage index still throws an index exception.
	/// </summary>
	public STAGE_DATE GetStageData(int _areaNo, int _stageNo ){
		switch( _areaNo ) {
		case 0: return mStateData01[_stageNo];
		case 1: return mStateData02[_stageNo];
		case 2: return mStateData03[_stageNo];
		}
		return mStateData01[0];
	}
	
	/// <summary>
	/// Returns 12, because MAX_NUM sits after the twelve object kinds.
	/// </summary>
	public int GetObjectMaxNum(){
		return (int)OBJECT_TYPE.MAX_NUM;
	}
}
