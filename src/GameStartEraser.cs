/*
 * Knocks away start-text objects that enter this eraser's trigger. The text's collider becomes a
 * trigger so it passes through, and its rigidbody gets an angular velocity cap, a spin and an
 * upward impulse. Its tag is then cleared, so each text is hit only once.
 */
using UnityEngine;

public class GameStartEraser : MonoBehaviour {

    public float TEXT_ROT = 4000f;  // ぶつかったときに回転する威力
    public float TEXT_CRASH_POWER = 1000f;  // ぶつかったときに移動する威力

    /// <summary>
    /// 当たり判定
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // スタートの文字との当たり判定
        if (col.gameObject.tag == "StartText")
        {
            // ENTENのすりぬけをする
            col.isTrigger = true;
            col.gameObject.GetComponent<Rigidbody>().maxAngularVelocity = Define.MAX_ANGULAR_VELOCITY;
            col.gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(0f, 0f, -TEXT_ROT), ForceMode.Acceleration );
            col.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up.normalized * TEXT_CRASH_POWER * Time.deltaTime, ForceMode.Impulse );

            // 2回判定がおきないように処理しておく
            col.gameObject.tag = "Untagged";
        }
    }
}
