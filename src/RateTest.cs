using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Console test of rating-based matchmaking. Press Space to run it with the inspector rate.
/// </summary>
public class RateTest : MonoBehaviour
{
	private void Start ()
	{
	}

	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Space)) {
			this.CheckRate (this.inpubMyRate);
		}
	}

	public void CheckRate (int _myRate)
	{
		int myRate = _myRate;
		List<int> list = new List<int> ();
		string text = "○マッチング候補\n";
		for (int i = 0; i < 10; i++) {
			// Int Random.Range excludes its maximum, so candidates are 1000 to 1999.
			int num = UnityEngine.Random.Range (1000, 2000);
			// Inclusive window. With rate 1500 and a difference of 100, candidates from 1400 to
			// 1600 are kept.
			if (Math.Abs (myRate - num) <= this.differenceRate) {
				list.Add (num);
				text = text + num + "\n";
			} else {
				Debug.Log (num + "は対象外");
			}
		}
		Debug.Log (text);
		// Bubble sort by distance from myRate, nearest first. Equal distances keep their original
		// order.
		for (int j = 0; j < list.Count; j++) {
			for (int k = list.Count - 1; k > j; k--) {
				int num2 = global::UnityEngine.Mathf.Abs (myRate - list [k]);
				int num3 = global::UnityEngine.Mathf.Abs (myRate - list [k - 1]);
				if (num2 < num3) {
					int num4 = list [k];
					list [k] = list [k - 1];
					list [k - 1] = num4;
				}
			}
		}
		string text2 = "○レートが近い順\n";
		for (int l = 0; l < list.Count; l++) {
			text2 = text2 + list [l] + "\n";
		}
		Debug.Log (text2);
	}

	[SerializeField]
	[Header ("自分のレート")]
	private int inpubMyRate = 1500;

	[SerializeField]
	[Header ("許容するレート差")]
	private int differenceRate = 100;
}
