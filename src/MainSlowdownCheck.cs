/*
 * Reacts to contact with objects tagged TargetPack or MyPack. A TargetPack has its velocity
 * overridden, a MyPack halves the time scale, and leaving contact with either restores normal
 * time.
 */
using UnityEngine;

public class MainSlowdownCheck : MonoBehaviour
{
    /// <summary>
    /// ヒット時のエフェクトオブジェクト
    /// </summary>
    public ParticleSystem[] mStrikeEffect;

    /// <summary>
    /// コリジョンに入ったときの呼び出し
    /// </summary>
    /// <param name="_col"></param>
    public void OnCollisionEnter(Collision _col)
    {
        //的パックのタグかどうか
        if (_col.gameObject.tag == "TargetPack")
        {
            //プレイヤーが押しているパックの速度を強制的に変更させる
            CalcManager.mCalcVector3.x = _col.gameObject.GetComponent<Rigidbody>().velocity.x * 0.1f;
            // X keeps a tenth of the current speed (4 becomes 0.4) while Y and Z are replaced
            // outright; every component of the shared scratch vector is written before use.
            CalcManager.mCalcVector3.y = -1.5f;
            CalcManager.mCalcVector3.z = 0.5f;
            _col.gameObject.GetComponent<Rigidbody>().velocity = CalcManager.mCalcVector3;

            Debug.Log("Define.TAG_TARGET_PACK");

        }
        else if (_col.gameObject.tag == "MyPack")
        {

            // Time.timeScale is global, so the whole game runs at half speed until OnCollisionExit
            // resets it.
            Time.timeScale = 0.5f;

            Debug.Log("スロウううううううう");
        }

    }

    public void OnCollisionExit(Collision _col)
    {
        //的パックのタグかどうか
        if (_col.gameObject.tag == "TargetPack" || _col.gameObject.tag == "MyPack")
        {
            //時間を通常に戻す
            Time.timeScale = 1;
        }
    }



}
