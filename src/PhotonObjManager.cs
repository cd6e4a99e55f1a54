/*
 * Spawns and then locates the networked pieces of one online round. EraserCreate resets the
 * readiness state. On the master client only, it also instantiates two erasers and one or two
 * field objects through Photon, parked at large x positions. Update then polls once a second on
 * every client until it has found both erasers and the field objects, and then broadcasts
 * ReadyObj_RPC; readyObjOkFlg turns true once two such calls arrive. ReadyStart works the same way
 * for readyStartOkFlg, and GetEraser and GetObject hand the found components to other code.
 */
using System;
using UnityEngine;

public class PhotonObjManager : SingletonCustomPhoton<PhotonObjManager>
{
	private void Start ()
	{
	}

	public void EraserCreate (int _eraserNo)
	{
		this.readyObjOkFlg = false;
		this.readyStartOkFlg = false;
		this.checkStartFlg = false;
		this.setEraserFlg = false;
		this.setObjectFlg = false;
		this.checkInterval = 1f;
		this.checkReadyCount = 0;
		this.checkReadyObjCount = 0;
		// Rebuilt for each round; on a non-master client its entries stay null until Update fills
		// them.
		this.mEraser = new MainObjectEraser[2];
		this.checkStartFlg = true;
		PuckStatusManager.SetMultiUseEraserNo (0, _eraserNo);
		PuckStatusManager.SetMultiUseEraserNo (1, _eraserNo);
		if (PhotonNetwork.isMasterClient) {
			for (int i = 0; i < 2; i++) {
				// The player whose index equals the start-turn player gets the plain eraser name,
				// and so do both players when no colour variant exists ("none"). Otherwise the
				// other player gets the colour variant.
				string eraserName = SingletonCustom<GlobalEraserManager>.Instance.GetEraserNameColor (_eraserNo);
				if (eraserName == "none") {
					eraserName = SingletonCustom<GlobalEraserManager>.Instance.GetEraserName (_eraserNo);
				} else if (i == GameSaveData.GetStartTurnPlayer ()) {
					eraserName = SingletonCustom<GlobalEraserManager>.Instance.GetEraserName (_eraserNo);
				}
				GameObject eraserObj = PhotonNetwork.Instantiate (eraserName, CalcManager.mCalcVector3, CalcManager.mCalcQuaternion, 0);
				this.mEraser [i] = eraserObj.GetComponent<MainObjectEraser> ();
				this.mEraser [i].SetPlayerNum (i);
				// Erasers sit at x 30000 and 30100, and objects at 20000, 20100 and so on, so the
				// spawns do not overlap.
				this.mEraser [i].transform.position = new Vector3 (30000 + i * 100, 0f, 0f);
			}
			// Both limits take the smaller value of the two players, then are clamped from 1 to
			// the prefab count. For example, 21 and 18 give 18, so Random.Range(0, 18) picks
			// indices 0 to 17. The list must hold data for both players.
			int maxSmallObjectNo = OnlineState.playerDataList [0].maxSmallObjectNo;
			int maxBigObjectNo = OnlineState.playerDataList [0].maxBigObjectNo;
			if (OnlineState.playerDataList [0].maxSmallObjectNo > OnlineState.playerDataList [1].maxSmallObjectNo) {
				maxSmallObjectNo = OnlineState.playerDataList [1].maxSmallObjectNo;
			}
			if (OnlineState.playerDataList [0].maxBigObjectNo > OnlineState.playerDataList [1].maxBigObjectNo) {
				maxBigObjectNo = OnlineState.playerDataList [1].maxBigObjectNo;
			}
			maxSmallObjectNo = Mathf.Clamp (maxSmallObjectNo, 1, this.mCreateSmallObjPrefName.Length);
			maxBigObjectNo = Mathf.Clamp (maxBigObjectNo, 1, this.mCreateBigObjPrefName.Length);
			// Integer Random.Range excludes its upper bound, so this gives one or two small
			// objects. A big object may be added only when there is one small object, so a round
			// has one or two objects in all.
			int smallObjectNum = UnityEngine.Random.Range (1, 3);
			int bigObjectNum = 0;
			if (smallObjectNum <= 1) {
				bigObjectNum = UnityEngine.Random.Range (0, 2);
			}
			this.mObject = new MainObjectBasePhoton[smallObjectNum + bigObjectNum];
			int objectIndex = 0;
			for (int j = 0; j < smallObjectNum; j++) {
				int smallObjectNo = UnityEngine.Random.Range (0, maxSmallObjectNo);
				GameObject smallObj = PhotonNetwork.Instantiate (this.mCreateSmallObjPrefName [smallObjectNo], default(Vector3), default(Quaternion), 0);
				this.mObject [objectIndex] = smallObj.GetComponent<MainObjectBasePhoton> ();
				this.mObject [objectIndex].transform.position = new Vector3 (20000 + objectIndex * 100, 0f, 0f);
				objectIndex++;
			}
			for (int k = 0; k < bigObjectNum; k++) {
				int bigObjectNo = UnityEngine.Random.Range (0, maxBigObjectNo);
				GameObject bigObj = PhotonNetwork.Instantiate (this.mCreateBigObjPrefName [bigObjectNo], default(Vector3), default(Quaternion), 0);
				this.mObject [objectIndex] = bigObj.GetComponent<MainObjectBasePhoton> ();
				this.mObject [objectIndex].transform.position = new Vector3 (20000 + objectIndex * 100, 0f, 0f);
				objectIndex++;
			}
		}
	}

	private void Update ()
	{
		if (!this.checkStartFlg) {
			return;
		}
		// Polling stops once both searches succeed, so each client sends ReadyObj_RPC once per
		// EraserCreate.
		if (!this.setEraserFlg || !this.setObjectFlg) {
			// The first search runs about one second after EraserCreate, then once every second.
			if (this.checkInterval > 0f) {
				this.checkInterval -= Time.deltaTime;
			} else {
				this.checkInterval = 1f;
				if (!this.setEraserFlg) {
					MainObjectEraser[] erasers = UnityEngine.Object.FindObjectsOfType (typeof(MainObjectEraser)) as MainObjectEraser[];
					if (erasers.Length >= 2) {
						// The pair is ordered by GetPlayerNo so that mEraser[0] is player 0; when
						// more than two erasers are found, only the first two are used.
						if (erasers [0].GetPlayerNo () == 0) {
							this.mEraser [0] = erasers [0];
							this.mEraser [1] = erasers [1];
						} else {
							this.mEraser [0] = erasers [1];
							this.mEraser [1] = erasers [0];
						}
						this.mEraser [0].ShowTrailEffect (false);
						this.mEraser [1].ShowTrailEffect (false);
						this.setEraserFlg = true;
					}
				}
				// A remote client searches only after the master's ReadyObj: the master sends it after its
				// last Instantiate, so every field object it spawned has arrived by then.
				if (!this.setObjectFlg && (PhotonNetwork.isMasterClient || this.checkReadyObjCount > 0)) {
					// Whatever MainObjectBasePhoton components exist replace the array built in
					// EraserCreate.
					MainObjectBasePhoton[] objects = UnityEngine.Object.FindObjectsOfType (typeof(MainObjectBasePhoton)) as MainObjectBasePhoton[];
					if (objects.Length >= 1) {
						this.mObject = new MainObjectBasePhoton[objects.Length];
						this.mObject = objects;
						this.setObjectFlg = true;
					}
				}
				if (this.setEraserFlg && this.setObjectFlg) {
					this.photonView.RPC ("ReadyObj_RPC", PhotonTargets.AllViaServer, new object[0]);
				}
			}
		}
	}

	[PunRPC]
	private void ReadyObj_RPC ()
	{
		// Each client's ReadyObj reaches everyone, so the count reaches 2 once both searches are
		// done. EraserCreate resets the count.
		this.checkReadyObjCount++;
		if (this.checkReadyObjCount >= 2) {
			this.readyObjOkFlg = true;
		}
	}

	/// <summary>
	/// Meant to be called once by each client; readyStartOkFlg turns true on a client after two
	/// calls have reached it.
	/// </summary>
	public void ReadyStart ()
	{
		this.photonView.RPC ("ReadyStart_RPC", PhotonTargets.AllViaServer, new object[0]);
	}

	[PunRPC]
	private void ReadyStart_RPC ()
	{
		// Only EraserCreate resets this count, so a round needs EraserCreate before ReadyStart.
		this.checkReadyCount++;
		if (this.checkReadyCount >= 2) {
			this.readyStartOkFlg = true;
		}
	}

	public MainObjectEraser[] GetEraser ()
	{
		return this.mEraser;
	}

	public MainObjectBasePhoton[] GetObject ()
	{
		return this.mObject;
	}

	public bool readyObjOkFlg;

	public bool readyStartOkFlg;

	public float checkInterval = 1f;

	private int checkReadyCount;

	private int checkReadyObjCount;

	private MainObjectEraser[] mEraser;

	private MainObjectBasePhoton[] mObject;

	public bool checkStartFlg;

	public bool setEraserFlg;

	public bool setObjectFlg;

	public string[] mCreateSmallObjPrefName;

	public string[] mCreateBigObjPrefName;
}
