/*
 * Plays a hit sound when this object starts touching another collider. The sound is chosen by the
 * object's tag, so each material tag has its own effect.
 */
using UnityEngine;

public class MiniGameNormalObject : MonoBehaviour {

    void OnCollisionEnter( Collision col )
    {
        // The tag checked is this object's own, not the other collider's. Tags not listed here
        // play no sound.
        switch ( tag )
        {
            case "NormalObj":    SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT07, false ); break;
            case "PlasticObj":   SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT02, false ); break;
            case "WoodenObj":    SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT03, false ); break;
            case "MetalObj":     SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT06, false ); break;
            case "HeavyObj":     SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT05, false ); break;
            case "LightObj":     SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT08, false ); break;
        }
    }
}
