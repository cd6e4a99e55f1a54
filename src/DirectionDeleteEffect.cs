/*
 * Singleton holding the delete-line particle systems. Run as a coroutine, _StartDeleteEffect waits
 * _waitTime seconds and then ends; StrikeCutIn starts it with its own fade delay.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class DirectionDeleteEffect : SingletonCustom<DirectionDeleteEffect>
{
    public ParticleSystem[] mDeleteEffect;
    
    /// <summary>
    /// 決定線の消し線エフェクトを出す
    /// </summary>
    public IEnumerator _StartDeleteEffect(int _effectNo, float _waitTime)
    {

        yield return new WaitForSeconds(_waitTime);

    }

    /// <summary>
    /// エフェクト発生
    /// </summary>
    /// <param name="_effectNo"></param>
    public void StartDeleteEffect(int _effectNo)
    {
        
    }
}
