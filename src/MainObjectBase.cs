/*
 * Base behaviour for spawned stage objects. It keeps effect, material and type settings through
 * setters and moves the Rigidbody back and forth. Awake resets the flags, and SetMoveDir stores a
 * direction and also turns movement on. Update waits until MoveDelayTime runs out, then sets the
 * velocity from the cosine of the time spent moving.
 */
using UnityEngine;

public class MainObjectBase : MonoBehaviour
{

    protected ParticleSystem mApperEffectPref;
    protected ParticleSystem mApperEffect;
    protected ObjDeleteEffect mDeleteEffectPref;
    protected ObjDeleteEffect mDeleteEffect;
    protected bool mDeleteEffectFlg;
    protected Material mMaterial;
    protected bool mCreateEffectFlg;

    protected bool mMoveFlg;
    protected float mMoveTime;
    protected Vector3 mMoveDir;
    /// <summary>
    /// Per-axis scale on the swinging velocity; y is 0, so the movement has no vertical part.
    /// </summary>
    protected Vector3 MOVE_MAG = new Vector3(1.8f, 0, 2);
    protected float MOVE_SPEED = 1f;

    protected int mType;
    protected float MoveDelayTime = 3.5f;



    public void Awake()
    {
        mCreateEffectFlg = true;
        mMoveFlg = false;
        mMoveTime = 0;
        mDeleteEffectFlg = true;
    }

    public void Update()
    {
        // The delay counts down every frame even while movement is off, so movement turned on
        // after 3.5 s starts at once.
        MoveDelayTime -= Time.deltaTime;


        if (mMoveFlg == true && MoveDelayTime < 0)
        {
            mMoveTime += Time.deltaTime;
            // Velocity is cos(mMoveTime) times the direction, so it swings between +dir and -dir
            // about every 6.28 s; for dir (1,0,1) near mMoveTime 0 the scaled result is about
            // (1.8,0,2).
            CalcManager.mCalcVector3 = Mathf.Cos(mMoveTime) * mMoveDir;
            CalcManager.mCalcVector3.x *= MOVE_MAG.x;
            CalcManager.mCalcVector3.y *= MOVE_MAG.y;
            CalcManager.mCalcVector3.z *= MOVE_MAG.z;
            this.gameObject.GetComponent<Rigidbody>().velocity = CalcManager.mCalcVector3;
        }
    }

    public void ObjectDestroy()
    {
        Destroy(this.gameObject);
    }

    public void SetMaterial(Material _material)
    {
        mMaterial = _material;
    }

    public void SetCreateEffectFlg(bool _flg)
    {
        mCreateEffectFlg = _flg;
    }

    public void SetApeerEffect(ParticleSystem _ApperEffect)
    {
        mApperEffectPref = _ApperEffect;
    }

    public void SetDeleteEffect(ObjDeleteEffect _DeleteEffect)
    {
        mDeleteEffectPref = _DeleteEffect;
    }


    public void SetMoveFlg(bool _flg)
    {
        mMoveFlg = _flg;
    }

    public void SetMoveDir(Vector3 _moveDir)
    {
        mMoveFlg = true;
        mMoveDir = _moveDir;
    }
    public void SetObjectType(int _type)
    {
        mType = _type;
    }

    public int GetObjectType()
    {
        return mType;
    }

}
