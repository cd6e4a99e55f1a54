/*
 * Drives one networked physics object. On start it picks a random material index, stores it in the
 * shared CalcManager.mCalcInt, and puts that material on every renderer in mObject. On clients
 * other than the master it makes the Rigidbody kinematic and turns off gravity, so only the master
 * simulates it. Each frame it runs the base drift movement, zeroes velocity on non-master clients,
 * and passes the Rigidbody velocity to PhotonTransformView when this view is locally owned. Each
 * collision plays a hit sound chosen by the object's own tag. In an online battle, the first floor
 * hit after touching player 0's TargetPack adds one to the DROP_OBJECT achievement.
 */
using UnityEngine;

public class MainNormalObject : MainObjectBasePhoton
{
    public GameObject[] mObject; 
    public Material[] mObjectMaterial;
    /// <summary>
    /// Set once player 0's TargetPack touches this object in the main scene; a floor hit only
    /// counts after this.
    /// </summary>
    private bool hitPlayerFlg;
    /// <summary>
    /// Keeps one object from adding more than one drop, even if it bounces on the floor again.
    /// </summary>
    private bool hitFloorFlg;

    PhotonTransformView photonTransformView;
    Rigidbody rigid;
    bool rigidInitFlg;


    void Start()
    {
        photonTransformView = GetComponent<PhotonTransformView>();
        rigid = GetComponent<Rigidbody>();
        rigidInitFlg = true;
        hitPlayerFlg = false;
        hitFloorFlg = false;
        // Integer Random.Range leaves out the upper bound, so with three materials the index is 0,
        // 1 or 2.
        CalcManager.mCalcInt = Random.Range(0, mObjectMaterial.Length);

        for (int i = 0; i < mObject.Length; i++)
        {
            mObject[i].gameObject.GetComponent<Renderer>().material = mObjectMaterial[CalcManager.mCalcInt];
        }

        // Non-master clients neither simulate nor fall, which leaves the object's motion to the
        // master.
        if (!PhotonNetwork.isMasterClient)
        {
            rigid.isKinematic = true;
            rigid.useGravity = false;
        }

    }

    public override void Update()
    {
        base.Update();

        if (!PhotonNetwork.isMasterClient)
        {
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = Vector3.zero;
        }


        if (rigidInitFlg)
        {
            if (photonView.isMine == true)
            {
                photonTransformView.SetSynchronizedValues(rigid.velocity, 0);
            }
        }
    }


    void OnCollisionEnter(Collision col)
    {

        switch (this.tag)
        {

            case "NormalObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT07, false, 0, 1, 1);
                break;

            case "PlasticObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT02, false, 0, 1, 1);
                break;

            case "WoodenObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT03, false, 0, 1, 1);
                break;

            case "MetalObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT06, false, 0, 1, 1);
                break;

            case "HeavyObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT05, false, 0, 1, 1);
                break;

            case "LightObj":
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT08, false, 0, 1, 1);
                break;

            default:
                break;
        }
        if (col.gameObject.tag == "TargetPack" && SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.MAIN) == true && col.gameObject.GetComponent<MainObjectEraser>().GetPlayerNo() == 0)
        {// メインだったら操作用ブロックと接触時にFlgON

            hitPlayerFlg = true;
        }

        // All three conditions must hold, and hitFloorFlg is set at once, so later floor contacts
        // add nothing.
        if (col.gameObject.tag == "Floor" && Scene_Main.IsOnlineBattle() && hitFloorFlg == false && hitPlayerFlg == true)
        {
            OnlineUserData.PlusAchieveInt(OnlineUserData.ACHIEVE_TYPE.DROP_OBJECT, 1);
            hitFloorFlg = true;
        }

    }

}
