/*
 * Networked counterpart of the object base. It derives from PunBehaviour so that subclasses get a
 * photonView, and it keeps the same setters and the same delayed cosine drift. Update is virtual
 * so MainNormalObject can call it and then add its network handling.
 */
using UnityEngine;

public class MainObjectBasePhoton : Photon.PunBehaviour
{
	
    protected ParticleSystem	mApperEffectPref;
	protected ParticleSystem	mApperEffect;
	protected ObjDeleteEffect 	mDeleteEffectPref;
	protected ObjDeleteEffect 	mDeleteEffect;
	protected bool				mDeleteEffectFlg;
	protected Material			mMaterial;
	protected bool				mCreateEffectFlg;
	
	protected bool				mMoveFlg;
	protected float				mMoveTime;
	protected Vector3			mMoveDir;
	protected Vector3			MOVE_MAG = new Vector3(1.8f,0,2);
	protected float				MOVE_SPEED = 1f;

	protected int				mType;
    protected float MoveDelayTime = 3.5f;


	
	public void Awake () {
		mCreateEffectFlg = true;
		mMoveFlg = false;
		mMoveTime = 0;
		mDeleteEffectFlg = true;
	}
	
	public virtual void Update () {
        MoveDelayTime -= Time.deltaTime;
        

        // Motion needs both mMoveFlg and MoveDelayTime below zero, which comes 3.5 s after spawn
        // with the default value.
        if( mMoveFlg == true && MoveDelayTime < 0){
			mMoveTime += Time.deltaTime;
			// mMoveTime only runs once motion begins, so the cosine starts near 1; at mMoveTime =
			// π it is -1, giving -1.8 and -2 times the direction's x and z.
			CalcManager.mCalcVector3 = Mathf.Cos(mMoveTime) * mMoveDir;
			CalcManager.mCalcVector3.x *= MOVE_MAG.x;
			CalcManager.mCalcVector3.y *= MOVE_MAG.y;
			CalcManager.mCalcVector3.z *= MOVE_MAG.z;
            this.gameObject.GetComponent<Rigidbody>().velocity = CalcManager.mCalcVector3;
        }
	}

	public void ObjectDestroy(){
		Destroy(this.gameObject);
	}
	
	public void SetMaterial(Material _material){
		mMaterial = _material;
	}
	
	public void SetCreateEffectFlg(bool _flg){
		mCreateEffectFlg = _flg;
	}

	public void SetApeerEffect(ParticleSystem _ApperEffect){
		mApperEffectPref = _ApperEffect;
	}
	
	public void SetDeleteEffect(ObjDeleteEffect _DeleteEffect){
		mDeleteEffectPref = _DeleteEffect;
	}

	
	public void SetMoveFlg(bool _flg){
		mMoveFlg = _flg;
	}

	/// <summary>
	/// Setting a direction also turns movement on, so SetMoveFlg(false) is needed afterwards to
	/// keep the object still.
	/// </summary>
	public void SetMoveDir(Vector3 _moveDir){
		mMoveFlg = true;
		mMoveDir = _moveDir;
	}
	public void SetObjectType(int _type){
		mType = _type;
	}
	
	public int GetObjectType(){
		return mType;
	}

}
