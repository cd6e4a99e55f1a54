/*
 * Simulates matchmaking by rate. Pressing Space draws ten random rates, keeps those within
 * differenceRate of the set rate, and logs the kept rates before and after ordering them by
 * closeness.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
		List<int> list = new List<int> ();
		string candidateText = "○マッチング候補\n";
		for (int i = 0; i < 10; i++) {
			// Integer Random.Range gives 1000 to 1999. With a rate of 1500 and a difference of
			// 100, 1450 and 1600 are kept and 1620 is dropped.
			int rate = UnityEngine.Random.Range (1000, 2000);
			if (Math.Abs (_myRate - rate) <= this.differenceRate) {
				list.Add (rate);
				candidateText = candidateText + rate + "\n";
			} else {
				Debug.Log (rate + "は対象外");
			}
		}
		Debug.Log (candidateText);
		// Bubble sort by distance from _myRate, nearest first. Equal distances keep their original
		// order.
		for (int j = 0; j < list.Count; j++) {
			for (int k = list.Count - 1; k > j; k--) {
				int distance = Mathf.Abs (_myRate - list [k]);
				int prevDistance = Mathf.Abs (_myRate - list [k - 1]);
				if (distance < prevDistance) {
					int swap = list [k];
					list [k] = list [k - 1];
					list [k - 1] = swap;
				}
			}
		}
		string sortedText = "○レートが近い順\n";
		for (int l = 0; l < list.Count; l++) {
			sortedText = sortedText + list [l] + "\n";
		}
		Debug.Log (sortedText);
	}

	[SerializeField]
	[Header ("自分のレート")]
	private int inpubMyRate = 1500;

	[SerializeField]
	[Header ("許容するレート差")]
	private int differenceRate = 100;
}
