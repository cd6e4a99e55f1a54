/*
 * Plain record of one puck's stats, filled field by field by the constructor, with the price
 * defaulting to 0. PuckStatusManager builds its status table, indexed by puck number, from these
 * records.
 */
using UnityEngine;

public class PuckStatus : MonoBehaviour {

    public float mSpeed;            // 速度
    public float mMass;             // 重さ
    public float mRot;              // 回転
    public int mStock;              // ストック
    public int mSpecialAbilityNo;   // 特殊能力ナンバー
    public float mEnemySpeed;       // 敵の速度
    public bool mEnemyRotFlg;       // 敵の回転フラグ
    public int mPrice;              // 価格

    /// <summary>
    /// All eight values are copied as given, with no range checks.
    /// </summary>
    public PuckStatus(float _speed, float _mass, float _rot, int _stock, int _specialAbilityNo, float _enemySpeed, bool _enemyRotFlg, int _price = 0) {
        mSpeed = _speed;
        mMass = _mass;
        mRot = _rot;
        mStock = _stock;
        mSpecialAbilityNo = _specialAbilityNo;
        mEnemySpeed = _enemySpeed;
        mEnemyRotFlg = _enemyRotFlg;
        mPrice = _price;
    }
}
