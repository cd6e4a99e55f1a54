/*
 * Runs a queue of requests against the NCMB backend for a game: a server status check, a shared
 * histogram of player rates, and a player ranking table. Each public Call method stores a callback
 * through AccessInit, fills argData, enqueues one or more access kinds and calls AccessStart.
 * AccessStart runs the access at the head of the queue. Each access ends in AccessEnd, which
 * either starts the next queued access or hands returnData to the callback. argData, returnData,
 * the queue and the callback are shared by every request, so only one request chain should be in
 * flight at a time; GetAccessFlg tells callers whether one is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NCMB;
using UnityEngine;

/// <summary>
/// One shared instance through SingletonCustom; every request and result goes through its fields.
/// </summary>
public class NiftyNetwork : SingletonCustom<NiftyNetwork>
{
    /// <summary>
    /// Public request kinds. SEND_BATTLE has no access of its own and expands into two queued
    /// accesses in AccessEnqueue; NONE enqueues nothing.
    /// </summary>
    public enum NETWORK_KIND
    {
        NONE,
        SERVER,
        SEND_RATE,
        GET_RATE,
        SEND_RANKING,
        GET_RANKING,
        SEND_BATTLE,
    }
    /// <summary>
    /// The single steps that StartAccess can run; each value maps to one async method.
    /// </summary>
    public enum ACCESS_KIND
    {
        SERVER,
        SEND_RATE,
        GET_RATE,
        SEND_RANKING,
        GET_RANKING,
    }
    public enum PLATFORM
    {
        ANDROID,
        iOS,
        OTHER,
    }
    /// <summary>
    /// Outcome passed to AccessEnd and stored in returnData.result. AccessEnd only branches on
    /// FALSE, SUCCESS, OLD_VERSION, SERVER_INFO and SERVER_STOP.
    /// </summary>
    public enum RESULT
    {
        FALSE,
        SUCCESS,
        OLD_VERSION,
        SERVER_INFO,
        SERVER_STOP,
        SEND_RANKING,
        GET_RANKING,
    }
    /// <summary>
    /// Server state read from the integer status column, converted by position: 0 NORMAL, 1 INFO, 2
    /// STOP, 3 OLD. OLD is also set locally when the server version is higher than NETWORK_VERSION.
    /// </summary>
    public enum SERVER_STATUS
    {
        NORMAL,
        INFO,
        STOP,
        OLD,
    }

    /// <summary>
    /// Receives a copy of the ReturnData struct. Its arrays are still shared references, but each
    /// later Init allocates new arrays rather than clearing the old ones.
    /// </summary>
    public delegate void CallBackData(ReturnData value);
    [SerializeField]
    bool debugError = false;
    [SerializeField]
    int debugAddHour = 0;

    /// <summary>
    /// Last requested kind, kept so Retry can queue the same request again.
    /// </summary>
    public NETWORK_KIND NetworkKind = NETWORK_KIND.NONE;

    /// <summary>
    /// Inputs of the current request, written by the Call methods before the queue starts and read
    /// by the async steps.
    /// </summary>
    ArgData argData;
    /// <summary>
    /// Accumulates results across all queued steps; only the step that runs reads or writes its own
    /// part.
    /// </summary>
    ReturnData returnData;
    /// <summary>
    /// Replaced by every AccessInit, so a new request before the previous callback fires redirects
    /// the old result to the new callback.
    /// </summary>
    CallBackData callbackData;
    /// <summary>
    /// True from AccessInit until CallbackData runs.
    /// </summary>
    bool accessFlg = false;

    /// <summary>
    /// Enabled only while an access is running: it is switched on in AccessStart and off at the end
    /// of AccessEnd.
    /// </summary>
    [SerializeField]
    NCMBSettings ncmbSettings;
    /// <summary>
    /// Client protocol version compared in ServerAsync; a server version of 4 or more marks this
    /// client as old.
    /// </summary>
    int NETWORK_VERSION = 3;

    /// <summary>
    /// PlayerPrefs key holding the fieldList index this client last added to the shared rate
    /// histogram, or -1 when it has never added one.
    /// </summary>
    string PREF_BEFORE_RATE_INDEX = "PREF_BEFORE_RATE_INDEX";
    /// <summary>
    /// PlayerPrefs key for the persistent random user ID created in Awake.
    /// </summary>
    string PREF_USER_ID = "PREF_USER_ID";
    /// <summary>
    /// Pending accesses; the head is the access in progress and is only dequeued when it succeeds.
    /// </summary>
    public Queue<ACCESS_KIND> AccessQueue = new Queue<ACCESS_KIND>();
    //フィールド
    static string FIELD_USER_ID = "userId";
    /// <summary>
    /// Column names shared by the Ranking queries, the saved objects and UserData.Init.
    /// </summary>
    static string FIELD_USER_NAME = "userName";
    static string FIELD_RATE = "rate";

    /// <summary>
    /// Lower bounds of the rate buckets, in ascending order. Their string forms are the column
    /// names of the single Rate record, so index i of returnData.rateData.rateDataList is the count
    /// in the bucket starting at fieldList[i]. CheckRateIndex depends on the ascending order.
    /// </summary>
    public static int[] fieldList = new int[]
    {
        999,
        1000,
        1050,
        1100,
        1150,
        1200,
        1250,
        1300,
        1350,
        1400,
        1450,
        1500,
        1550,
        1600,
        1650,
        1700,
        1750,
        1800,
        1850,
        1900,
        1950,
        2000
    };

    /// <summary>
    /// Static copy of this client's ID, compared against ranking entries in GetRankingAsync to find
    /// this player's own rank.
    /// </summary>
    public static string userId = string.Empty;

    /// <summary>
    /// Loads the user ID, or creates and saves a new 10 character one on the first run. It then
    /// gives both data structs their arrays and defaults before any request can use them.
    /// </summary>
    public void Awake()
    {
        // "none" is the missing-value marker, so any stored string other than "none" is taken as
        // the ID.
        if (PlayerPrefs.GetString(PREF_USER_ID, "none") == "none")
        {
            userId = GenerateId(10);
            PlayerPrefs.SetString(PREF_USER_ID, userId);
            PlayerPrefs.Save();
        }
        else
        {
            userId = PlayerPrefs.GetString(PREF_USER_ID, "none");
        }

        // Must run before any request: RankingData.Init sizes idList, and GetRankingAsync reads
        // its length to set the query limit.
        argData.Init();
        returnData.Init();

        // Keeps the backend settings off until the first AccessStart.
        ncmbSettings.enabled = false;
    }

    /// <summary>
    /// キューに追加する
    /// </summary>
    void AccessEnqueue( NETWORK_KIND kind )
    {
        // Records the kind before it is expanded, so Retry after a failed SEND_BATTLE queues both
        // steps again.
        NetworkKind = kind;
        switch (NetworkKind)
        {
            case NETWORK_KIND.SERVER:
                AccessQueue.Enqueue(ACCESS_KIND.SERVER);
                break;
            case NETWORK_KIND.SEND_RATE:
                AccessQueue.Enqueue(ACCESS_KIND.SEND_RATE);
                break;
            case NETWORK_KIND.GET_RATE:
                AccessQueue.Enqueue(ACCESS_KIND.GET_RATE);
                break;
            case NETWORK_KIND.SEND_RANKING:
                AccessQueue.Enqueue(ACCESS_KIND.SEND_RANKING);
                break;
            case NETWORK_KIND.GET_RANKING:
                AccessQueue.Enqueue(ACCESS_KIND.GET_RANKING);
                break;
            // A battle result first sends the rate bucket and then the ranking entry, as two
            // queued steps that run one after the other.
            case NETWORK_KIND.SEND_BATTLE:
                AccessQueue.Enqueue(ACCESS_KIND.SEND_RATE);
                AccessQueue.Enqueue(ACCESS_KIND.SEND_RANKING);
                break;
        }

        // Builds a one-kind-per-line text of the queue for the debug log only; it has no effect on
        // the queue.
        var arr = AccessQueue.ToArray();
        string queueText = string.Empty;
        for (var i = 0; i < AccessQueue.Count; i++)
        {
            queueText = queueText + arr[i] + "\n";
        }
        Debug.Log(queueText);
    }

    /// <summary>
    /// Stands in for a network failure: after one second it ends the access with FALSE, which
    /// clears the queue and fires the callback.
    /// </summary>
    IEnumerator _DebugError()
    {
        yield return new WaitForSeconds(1);
        AccessEnd(RESULT.FALSE);
    }
    /// <summary>
    /// アクセス開始
    /// </summary>
    void AccessStart()
    {
        // With debugError set in the inspector, no request is sent and every call fails.
        if( debugError )
        {
            StartCoroutine(_DebugError());
            return;
        }
        // Must come before StartAccess so the backend settings are active when the first query is
        // issued.
        ncmbSettings.enabled = true;
        StartAccess();
    }

    /// <summary>
    /// どのアクセスを開始するか選択
    /// </summary>
    void StartAccess()
    {
        // Peeks without removing the head; AccessEnd removes it once the step succeeds. Queue.Peek
        // throws InvalidOperationException on an empty queue, which happens if the queue was empty
        // when this runs, for example after AccessEnqueue with NONE.
        switch (AccessPeek())
        {
            case ACCESS_KIND.SERVER:
                ServerAsync();
                break;
            case ACCESS_KIND.SEND_RATE:
                SendRateAsync();
                break;
            case ACCESS_KIND.GET_RATE:
                GetRateAsync();
                break;
            case ACCESS_KIND.SEND_RANKING:
                SendRankingAsync();
                break;
            case ACCESS_KIND.GET_RANKING:
                GetRankingAsync();
                break;
        }
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public void Retry()
    {
        // A failed access empties the queue, so the last request is queued again.
        AccessEnqueue(NetworkKind);
        AccessStart();
    }

    /// <summary>
    /// First step of every Call method: stores the callback and marks a request as running.
    /// </summary>
    public void AccessInit(CallBackData _callback)
    {
        callbackData = _callback;
        accessFlg = true;
    }

    /// <summary>
    /// Returns the access in progress without removing it.
    /// </summary>
    public ACCESS_KIND AccessPeek()
    {
        return AccessQueue.Peek();
    }

    /// <summary>
    /// Discards every pending access by replacing the queue, so AccessEnd then finds nothing left
    /// to start.
    /// </summary>
    public void AccessSuspend()
    {
        AccessQueue = new Queue<ACCESS_KIND>();
    }

    /// <summary>
    /// アクセス終了
    /// </summary>
    public void AccessEnd( RESULT _result )
    {
        // The result is stored before branching, so the callback reads the outcome of the last
        // step that ran.
        returnData.result = _result;

        // ServerAsync has already emptied the queue for this result, so the request ends here.
        if( _result == RESULT.OLD_VERSION)
        {
            CallbackData();
        }

        // INFO is handled like SUCCESS, but ServerAsync emptied the queue first. The guarded
        // Dequeue therefore does nothing, and the callback fires with the server message.
        if (_result == RESULT.SERVER_INFO)
        {
            // Both count checks protect against Dequeue on an empty queue, which would throw.
            if (AccessQueue.Count > 0)
            {
                AccessQueue.Dequeue();
            }
            if (AccessQueue.Count > 0)
            {
                AccessStart();
            }
            else
            {
                CallbackData();
            }
        }

        if (_result == RESULT.SERVER_STOP)
        {
            CallbackData();
        }

        // Any failure drops the remaining steps. For example, SEND_BATTLE failing on its rate step
        // never sends the ranking.
        if (_result == RESULT.FALSE)
        {
            AccessQueue = new Queue<ACCESS_KIND>();
            CallbackData();
        }

        // Removes the step that just finished. It then starts the next step, or reports to the
        // caller when the chain is done. For SEND_BATTLE the queue is [SEND_RATE, SEND_RANKING]:
        // the first SUCCESS leaves [SEND_RANKING] and starts it, and the second leaves an empty
        // queue and calls back.
        if (_result == RESULT.SUCCESS)
        {
            if (AccessQueue.Count > 0)
            {
                AccessQueue.Dequeue();
            }
            if (AccessQueue.Count > 0)
            {
                AccessStart();
            }
            else
            {
                CallbackData();
            }
        }

        // Runs after every branch, including the one that has just started the next access.
        ncmbSettings.enabled = false;
    }

    /// <summary>
    /// Clears accessFlg before invoking, so the callback can start a new request at once.
    /// callbackData must have been set by AccessInit, since there is no null check here.
    /// </summary>
    public void CallbackData()
    {
        accessFlg = false;
        callbackData(returnData);
    }

    /// <summary>
    /// サーバーへアクセス and サーバー情報の取得
    /// </summary>
    public void CallServer( CallBackData _callback )
    {
        // Every public request follows the same order: AccessInit, then argData, then
        // AccessEnqueue, then AccessStart.
        AccessInit(_callback);

        AccessEnqueue(NETWORK_KIND.SERVER);
        AccessStart();
    }

    /// <summary>
    /// バトルデータを管理サーバーへ送信
    /// </summary>
    public void CallSendBattleData( string _id, string _name, int _rate, CallBackData _callback )
    {
        AccessInit(_callback);

        // Only this path filters the name; CallSendRanking stores _name as given.
        _name = NameCheck(_name);

        // Init resets the rate to its 1500 default before the caller's value overwrites it.
        argData.rate.Init();
        argData.rate.rate = _rate;

        argData.ranking.Init();
        argData.ranking.id = _id;
        argData.ranking.name = _name;
        argData.ranking.rate = _rate;

        // Queues SEND_RATE and SEND_RANKING, so one call updates both the rate histogram and the
        // ranking entry.
        AccessEnqueue(NETWORK_KIND.SEND_BATTLE);
        AccessStart();
    }

    /// <summary>
    /// レートデータを管理サーバーへ送信
    /// </summary>
    public void CallSendRate( int _rate, CallBackData _callback )
    {
        AccessInit(_callback);

        argData.rate.Init();
        argData.rate.rate = _rate;

        AccessEnqueue(NETWORK_KIND.SEND_RATE);
        AccessStart();
    }

    /// <summary>
    /// レートデータを管理サーバーから受信
    /// </summary>
    public void CallGetRate( CallBackData _callback )
    {
        AccessInit(_callback);
        AccessEnqueue(NETWORK_KIND.GET_RATE);
        AccessStart();
    }

    /// <summary>
    /// ランキングデータを管理サーバーへ送信
    /// </summary>
    public void CallSendRanking( string _id, string _name, int _rate, CallBackData _callback )
    {
        // Stores id, name and rate for SendRankingAsync, which uses the id to find an existing
        // entry.
        AccessInit(_callback);
        argData.ranking.Init();
        argData.ranking.id = _id;
        argData.ranking.name = _name;
        argData.ranking.rate = _rate;
        AccessEnqueue(NETWORK_KIND.SEND_RANKING);
        AccessStart();
    }

    /// <summary>
    /// ランキングデータを管理サーバーから受信
    /// </summary>
    public void CallGetRanking( int _rate, CallBackData _callback )
    {
        AccessInit( _callback);

        // Only the rate is set. GetRankingAsync uses it to count how many entries rank at or above
        // this player when the player is not in the fetched list.
        argData.ranking.Init();
        argData.ranking.rate = _rate;

        AccessEnqueue(NETWORK_KIND.GET_RANKING);
        AccessStart();
    }

    /// <summary>
    /// サーバーへアクセス and サーバー情報の取得
    /// </summary>
    void ServerAsync()
    {
        // Checks reachability before querying, so an offline device fails at once without a
        // backend call.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AccessEnd(RESULT.FALSE);
        }
        else
        {
            //クエリを作る
            //Findで呼び出して、取得したものをobjectListに入れています。
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ServerData");

            //いくつデータを検索するか。
            query.Limit = 1;

            // Reads the first ServerData record. The version, message and status columns have
            // separate Android and iOS names; any other platform reads the Android columns.
            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {
                if (e != null)
                {
                    AccessEnd(RESULT.FALSE);
                }
                else
                {
                    returnData.serverData.Init();

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        returnData.serverData.version = Convert.ToInt32(objectList[0]["android_version"]);
                        returnData.serverData.message = Convert.ToString(objectList[0]["android_message"]);
                        returnData.serverData.status = (SERVER_STATUS)Enum.ToObject(typeof(SERVER_STATUS), Convert.ToInt32(objectList[0]["android_status"]));
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        returnData.serverData.version = Convert.ToInt32(objectList[0]["iOS_version"]);
                        returnData.serverData.message = Convert.ToString(objectList[0]["iOS_message"]);
                        returnData.serverData.status = (SERVER_STATUS)Enum.ToObject(typeof(SERVER_STATUS), Convert.ToInt32(objectList[0]["iOS_status"]));
                    }
                    else
                    {
                        returnData.serverData.version = Convert.ToInt32(objectList[0]["android_version"]);
                        returnData.serverData.message = Convert.ToString(objectList[0]["android_message"]);
                        returnData.serverData.status = (SERVER_STATUS)Enum.ToObject(typeof(SERVER_STATUS), Convert.ToInt32(objectList[0]["android_status"]));
                    }

                    // A server version above NETWORK_VERSION (3) overrides any status with OLD and
                    // stops the chain before the status checks run.
                    if (returnData.serverData.version > NETWORK_VERSION)
                    {
                        returnData.serverData.status = SERVER_STATUS.OLD;
                        AccessSuspend();
                        AccessEnd(RESULT.OLD_VERSION);
                        return;
                    }

                    // INFO and STOP empty the queue first, so no later step such as SEND_RANKING
                    // runs after the server check.
                    if (returnData.serverData.status == SERVER_STATUS.INFO)
                    {
                        AccessSuspend();
                        AccessEnd(RESULT.SERVER_INFO);
                        return;
                    }

                    if (returnData.serverData.status == SERVER_STATUS.STOP)
                    {
                        AccessSuspend();
                        AccessEnd(RESULT.SERVER_STOP);
                        return;
                    }

                    AccessEnd(RESULT.SUCCESS);
                }        
            });
        }
    }

    /// <summary>
    /// Rateの送信
    /// </summary>
    void SendRateAsync()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AccessEnd(RESULT.FALSE);
        }
        else
        {
            // Players with fewer than 10 finished battles are not counted in the histogram. The
            // step still reports SUCCESS so the rest of the chain goes on.
            int battleNum = GameSaveData.GetUserData_Win(GameSaveData.UserType.My) + GameSaveData.GetUserData_Lose(GameSaveData.UserType.My);

            if (battleNum < 10)
            {
                AccessEnd(RESULT.SUCCESS);
                return;
            }

            // Bucket of the new rate, for example 1520 gives index 11, the 1500 bucket.
            int index = CheckRateIndex(argData.rate.rate);
            // -1 when this client has never been counted; that value skips the decrement below.
            int beforeIndex = PlayerPrefs.GetInt(PREF_BEFORE_RATE_INDEX, -1);

            // If the rate stays in the same bucket there is nothing to move, so no query is made.
            if (beforeIndex == index)
            {
                AccessEnd(RESULT.SUCCESS);
                return;
            }

            //クエリを作る
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Rate");

            //いくつデータを検索するか。
            query.Limit = 1;

            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {
                if (e != null)
                {
                    AccessEnd(RESULT.FALSE);
                }
                else
                {
                    // Moves this player between buckets in one save: +1 on the new bucket column
                    // and -1 on the previous one.
                    objectList[0].Increment(fieldList[index].ToString(), 1);

                    if (beforeIndex != -1)
                    {
                        objectList[0].Increment(fieldList[beforeIndex].ToString(), -1);
                    }

                    // The saved index is updated only after a successful save, so a failed save is
                    // tried again on the next send.
                    objectList[0].SaveAsync((NCMBException e1) => {
                        if (e1 != null)
                        {
                            AccessEnd(RESULT.FALSE);
                        }
                        else
                        {
                            AccessEnd(RESULT.SUCCESS);
                            PlayerPrefs.SetInt(PREF_BEFORE_RATE_INDEX, index);
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Rateの取得
    /// </summary>
    void GetRateAsync()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AccessEnd(RESULT.FALSE);
        }
        else
        {
            //クエリを作る
            //Findで呼び出して、取得したものをobjectListに入れています。
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Rate");

            //いくつデータを検索するか。
            query.Limit = 1;

            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {
                if (e != null)
                {
                    AccessEnd(RESULT.FALSE);
                }
                else
                {
                    // Allocates a new array of fieldList.Length (22) entries, so earlier results
                    // passed to a callback are left unchanged.
                    returnData.rateData.Init();
                    for (int i = 0; i < fieldList.Length; i++)
                    {
                        // Reads each bucket column by its fieldList value and clamps negative
                        // counts to 0.
                        returnData.rateData.rateDataList[i] = Convert.ToInt64(objectList[0][fieldList[i].ToString()]);

                        if( returnData.rateData.rateDataList[i] < 0 )
                        {
                            returnData.rateData.rateDataList[i] = 0;
                        }
                    }

                    //反映する　0は代理消費、代理増加の際に排出される　1は新規登録された際に記録される。
                    returnData.rateData.rateDataList[1] += returnData.rateData.rateDataList[0];
                    // For example, counts [3, 10, ...] become [0, 13, ...]; the lowest bucket is
                    // always reported as 0.
                    returnData.rateData.rateDataList[0] = 0;

                    AccessEnd(RESULT.SUCCESS);
                }
            });
        }
    }

    /// <summary>
    /// ランキングの送信
    /// </summary>
    void SendRankingAsync()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AccessEnd(RESULT.FALSE);
        }
        else
        {
            // Same 10-battle threshold as SendRateAsync: below it the step succeeds without
            // writing.
            int battleNum = GameSaveData.GetUserData_Win(GameSaveData.UserType.My) + GameSaveData.GetUserData_Lose(GameSaveData.UserType.My);

            if (battleNum < 10)
            {
                AccessEnd(RESULT.SUCCESS);
                return;
            }

            //クエリを作る
            //Findで呼び出して、取得したものをobjectListに入れています。
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Ranking");
            // Looks up the player's own entry by id, so each id keeps at most one ranking row that
            // is updated in place.
            query.WhereEqualTo(FIELD_USER_ID, argData.ranking.id);
            //いくつデータを検索するか。
            query.Limit = 1;

            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {
                if (e != null)
                {
                    AccessEnd(RESULT.FALSE);
                }
                else
                {
                    // An existing entry gets a new name and rate; otherwise a new Ranking object
                    // is created with all three fields.
                    if (objectList.Count != 0)
                    {
                        objectList[0][FIELD_USER_NAME] = argData.ranking.name;
                        objectList[0][FIELD_RATE] = argData.ranking.rate;

                        objectList[0].SaveAsync((NCMBException e1) => {
                            if (e1 != null)
                            {
                                AccessEnd(RESULT.FALSE);
                            }
                            else
                            {
                                AccessEnd(RESULT.SUCCESS);
                            }
                        });
                    }
                    else
                    {
                        NCMBObject obj = new NCMBObject("Ranking");
                        obj[FIELD_USER_ID] = argData.ranking.id;
                        obj[FIELD_USER_NAME] = argData.ranking.name;
                        obj[FIELD_RATE] = argData.ranking.rate;

                        obj.SaveAsync((NCMBException e1) => {
                            if (e1 != null)
                            {
                                AccessEnd(RESULT.FALSE);
                            }
                            else
                            {
                                AccessEnd(RESULT.SUCCESS);
                            }
                        });
                    }
                }
            });
        }
    }

    /// <summary>
    /// ランキングの取得
    /// </summary>
    void GetRankingAsync()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AccessEnd(RESULT.FALSE);
        }
        else
        {
            //クエリを作る
            //Findで呼び出して、取得したものをobjectListに入れています。
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("Ranking");

            // Highest rate first; ties are ordered by the earlier updateDate. The limit that
            // follows uses the idList length set in Awake, 500.
            query.OrderByDescending(FIELD_RATE);
            query.AddAscendingOrder("updateDate");

            //いくつデータを検索するか。
            query.Limit = returnData.rankingData.idList.Length;

            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {
                if (e != null)
                {
                    AccessEnd(RESULT.FALSE);
                }
                else
                {
                    // Init resets the arrays and sets num to -1, so num stays -1 unless a rank is
                    // found or counted.
                    returnData.rankingData.Init();
                    // max becomes the number of rows actually returned, capped at the array size.
                    returnData.rankingData.max = objectList.Count;
                    if( returnData.rankingData.idList.Length < returnData.rankingData.max )
                    {
                        returnData.rankingData.max = returnData.rankingData.idList.Length;
                    }

                    bool myRankFound = false;
                    for (int i = 0; i < returnData.rankingData.max; i++)
                    {
                        returnData.rankingData.idList[i] = Convert.ToString(objectList[i][FIELD_USER_ID]);
                        returnData.rankingData.nameList[i] = Convert.ToString(objectList[i][FIELD_USER_NAME]);
                        returnData.rankingData.rateDataList[i] = Convert.ToInt64(objectList[i][FIELD_RATE]);

                        // A match sets num to the 1-based position; for example, a match at i = 0
                        // gives rank 1.
                        if (returnData.rankingData.idList[i] == userId)
                        {
                            myRankFound = true;
                            returnData.rankingData.num = i + 1;
                        }
                    }

                    // If the player is outside the fetched rows, a second query counts the entries
                    // whose rate is at least argData.ranking.rate.
                    if( myRankFound )
                    {
                        AccessEnd(RESULT.SUCCESS);
                    }
                    else
                    {
                        NCMBQuery<NCMBObject> query2 = new NCMBQuery<NCMBObject>("Ranking");
                        query2.OrderByDescending(FIELD_RATE);
                        query2.WhereGreaterThanOrEqualTo(FIELD_RATE, argData.ranking.rate);

                        query2.CountAsync((int count, NCMBException e2) =>
                        {
                            if (e2 != null)
                            {
                                // A failed count still reports SUCCESS, with num -1 meaning the
                                // rank is unknown.
                                returnData.rankingData.num = -1;
                                AccessEnd(RESULT.SUCCESS);
                            }
                            else
                            {
                                returnData.rankingData.num = count;

                                // The player was not in the top max rows, so a count inside that
                                // range is raised to just below it. For example, with max 500 and
                                // a count of 120, num becomes 501.
                                if( returnData.rankingData.num <= returnData.rankingData.max)
                                {
                                    returnData.rankingData.num = returnData.rankingData.max + 1;
                                }
                                AccessEnd(RESULT.SUCCESS);
                            }
                        });
                    }
                }
            });
        }
    }

    public bool GetAccessFlg()
    {
        return accessFlg;
    }

    /// <summary>
    /// Returns the index of the highest bucket whose lower bound is at or below _rate. For example,
    /// 1499 stops at 1500 and gives index 10 (1450); 2500 gives 21; anything below 999 also gives
    /// 0.
    /// </summary>
    public int CheckRateIndex(int _rate)
    {
        int rIndex = 0;

        for (int i = 0; i < fieldList.Length; i++)
        {
            if (_rate >= fieldList[i])
            {
                rIndex = i;
            }
            else
            {
                break;
            }
        }

        return rIndex;
    }

    /// <summary>
    /// ランダムで数値と文字を織り交ぜたユーザーIDを作る
    /// </summary>
    static string GenerateId(int length)
    {
        // Draws each character uniformly from allowableChars; UnityEngine.Random.Range with int
        // arguments excludes the upper bound, so r is in 0..56.
        var sb = new System.Text.StringBuilder(length);

        const string allowableChars = "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";
        for (var i = 0; i < length; i++)
        {
            var r = UnityEngine.Random.Range(0, allowableChars.Length);
            var c = allowableChars[r];
            sb.Append(c);
        }

        return sb.ToString();
    }

    string NameCheck(string checkName)
    {
        // Every character allowed in a sent name; any character not found here is removed.
        string inputFilter = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz" +
                            "0123456789 " +
                            "/*-+,.!\"#%&'()=~|^\\[]:;_<>?@" +
                            "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ" +
                            "０１２３４５６７８９／＋－＊，．！”＃％＆’（）＝ー～〜｜＾「」｛｝；：＜＞？＿＠　＼" +
                            "●○☆★÷×・♪￥" +
                            "※【】〈〉《》『』、。…‥゛゜∥々" +
                            "ぁあぃいぅうぇえぉおかがきぎくぐけげこごさざしじすずせぜそぞただちぢっつづてでとどなにぬねのはばぱひびぴふぶぷへべぺほぼぽまみむめもゃやゅゆょよらりるれろゎわをん" +
                            "ァアィイゥウェエォオカガキギクグケゲコゴサザシジスズセゼソゾタダチヂッツヅテデトドナニヌネノハバパヒビピフブプヘベペホボポマミムメモャヤュユョヨラリルレロヮワヲンヴヵヶ" +
                            "一ｱｲｳｴｵﾞｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾟﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝｧｨｩｪｫｯｭｮｰ" +
                            "←↑↓→∩∪♂〃ゞゝヾ‘‐∀∇≡√∵♯∧≦≧∴♀°⊃⊂▲▽△▼◇◆□■＄｡┌└┘┐" +
                             "ΔΘΛΞΦΨεθμπφψωджлфцщ∑Ωα੭•彡β∞艸" +
                            "右雨円王音下火花貝学気九休玉金空月犬見五口校左三山子四糸字耳七車手十出女" +
                            "小上森人水正生青夕石赤千川先早草足村大男竹中虫町天田土二日入年白八百文木本名目立力林六引羽雲園遠何科夏家歌画回会海絵外角" +
                            "楽活間丸岩顔汽記帰弓牛魚京強教近兄形計元言原戸古午後語工公広交光考行高黄合谷国黒今才細作算止市矢姉思紙寺自時室社弱首秋週" +
                            "春書少場色食心新親図数西声星晴切雪船線前組走多太体台地池知茶昼長鳥朝直通弟店点電刀冬当東答頭同道読内南肉馬売買麦半番父風" +
                            "分聞米歩母方北毎妹万明鳴毛門夜野友用曜来里理話悪安暗医委意育員院飲運泳駅央横屋温化荷開界階寒感漢館岸起期客究急級宮球去橋" +
                            "業曲局銀区苦具君係軽血決研県庫湖向幸港号根祭皿仕死使始指歯詩次事持式実写者主守取酒受州拾終習集住重宿所暑助昭消商章勝乗植" +
                            "申身神真深進世整昔全相送想息速族他打対待代第題炭短談着注柱丁帳調追定庭笛鉄転都度投豆島湯登等動童農波配倍箱畑発反坂板皮悲" +
                            "美鼻筆氷表秒病品負部服福物平返勉放味命面問役薬由油有遊予羊洋葉陽様落流旅両緑礼列練路和愛案以衣位囲胃印英栄塩億加果貨課芽" +
                            "改械害各覚街完官管関観願希季紀喜旗器機議求泣救給挙漁共協鏡競極訓軍郡径型景芸欠結建健験固功好候航康告差菜最材昨札刷殺察参" +
                            "産散残士氏史司試児治辞失借種周祝順初松笑唱焼象照賞臣信成省清静席積折節説浅戦選然争倉巣束側続卒孫帯隊達単置仲貯兆腸低底" +
                            "停的典伝徒努灯堂働特得毒熱念敗梅博飯飛費必票標不夫付府副粉兵別辺変便包法望牧末満未脈民無約勇要養浴利陸良料量輪類令冷例" +
                            "歴連老労録圧移因永営衛易益液演応往桜恩可仮価河過快賀解格確額刊幹慣眼基寄規技義逆久旧居許境均禁句群経潔件券険検限現減故個" +
                            "護効厚耕鉱構興講混査再災妻採際在財罪雑酸賛支志枝師資飼示似識質舎謝授修述術準序招承証条状常情織職制性政勢精製税責績接設舌" +
                            "絶銭祖素総造像増則測属率損退貸態団断築張提程適敵統銅導徳独任燃能破犯判版比肥非備俵評貧布婦富武復複仏編弁保墓報豊防貿暴" +
                            "務夢迷綿輸余預容略留領異遺域宇映延沿我灰拡革閣割株干巻看簡危机貴揮疑吸供胸郷勤筋系敬警劇激穴絹権憲源厳己呼誤后孝皇紅降" +
                            "鋼刻穀骨困砂座済裁策冊蚕至私姿視詞誌磁射捨尺若樹収宗就衆従縦縮熟純処署諸除将傷障城蒸針仁垂推寸盛聖誠宣専泉洗染善奏窓創" +
                            "装層操蔵臓存尊宅担探誕段暖値宙忠著庁頂潮賃痛展討党糖届難乳認納脳派拝背肺俳班晩否批秘腹奮並陛閉片補暮宝訪亡忘棒枚幕密" +
                            "盟模訳郵優幼欲翌乱卵裏律臨朗論魔弾銃滅壊韓帝炎漠岳撲洞塔粘奇攻撃御抵抗杉謙江柴秀吉竜龍忍凍闘騎牙砲昌刃錬陰殿侍盾腐" +
                            "腕盗魂僧杯奴荒晶幻召喚爵尉佐曹奈阪岡茨栃埼潟井梨岐阜滋香媛崎熊鹿沖縄湾豚狂呆釣戻環更称儀齢択換奥抽充獲振揺頻鈍封呪鋭瞳" +
                            "麺剣槍斧鎖癒冒霊獄獣陣姫掌峰殻靴腰脚罰賢託勲巫崖鞍勘昇超避与妖狐鬼壁鳳凰捕克鷹孤誰篭侵窟透為壇邪朽噴沸嵐吹徴踏抜髑髏" +
                            "浮沼繰輝怪雰漂闇拠怒込拒謎廃墟覆隠塞凶棲眠瓦礫却押替掛離挨拶項違請了購殊倒枠到恐穏随憧磨威鑑占潜嫌頼灼噂肌怖駄影蜃楼" +
                            "響襲砦誘爪跡頑疲棄惑援控既挑覇丈皆諦被躍詳埋途況継含紛溜絆締携範析譲渡免轄絡狙隣酬普凄逃互及魍伐維尽猫又幅牽献睦誉淀" +
                            "疾壮遅巨貢娘淡越彼突豪拓誇賭硬慢華麗偉詫脱兎如此滝酷稀啓緒契煉貫漆滑弩閃狸駒敷舞猛穣恵瘴即蛇瞬抑盤溝慌依般娯沈遥峠溶" +
                            "寂冥狭伽憤屈鋏慎鍵嫁奪扉錠施堅牢甲玄傘恒檎朱翼雀憑蒼麒麟綺堕浄虎剛烈鱗鼓咲枯狩渓乙賊枢雷只爆囚蓮僕宵爽雄菓戯宴雫露" +
                            "叡智迫刺狛遁触畏薔薇棘忙駿薙餅祈霜蘇旭巧霧縫焔褒雛桃紫諾刑砕翡翠逸穢昏懐尻尾縞濃忌暁双碧蟹浜猟泡沢獅薄彩軌這魅戒侯" +
                            "狗聡狡猾眷褐纏慈墨符虜涼喪妃仇怨恨詛幽雅絢爛鎧駐缶耐卓柔微妙跳亜哀壱唄鬱浦詠煙猿縁艶凹欧翁俺卸佳苛架禍餓介塊蓋骸垣柿" +
                            "核郭葛鎌刈甘冠棺勧艦玩企飢亀幾偽欺擬菊虐丘糾虚距叫恭凝巾菌琴錦瑾駆愚薫卦蛍鯨兼拳弦弧呉悟勾孔梗昆婚痕紺沙詐宰歳刹朔" +
                            "斬雌執芝珠寿舟醜渋巡准潤庶叙徐匠症祥渉紹焦硝彰礁鐘冗畳嬢飾伸辛津震迅甚尋須帥粋衰遂穂髄崇瀬姓征牲醒斥隻拙仙扇旋鮮禅" +
                            "漸荘捜掃曽葬騒憎俗惰怠袋逮滞濁丹嘆鍛逐秩嘲澄勅珍鎮椎墜塚鶴邸亭貞偵堤泥哲徹斗稲藤騰匿督凸貪曇丼那鍋軟弐虹寧悩婆罵輩伯" +
                            "拍泊鉢髪閥汎伴斑煩藩蛮卑匹苗賦伏丙柄哺芳邦奉崩蜂坊妨房某帽貌謀頰朴没奔凡麻摩枕抹岬蜜矛銘茂妄盲黙弥厄諭唯悠裕憂揚踊" +
                            "羅藍璃柳隆侶瑠涙鈴零隷暦劣裂恋呂炉郎浪稚畜削栗傑紳淑漫琥珀蝶聴覧溺掲迎催斜傾描";

        // Copies the name into a list so characters can be removed by index.
        List<char> checkNameList = new List<char>();
        for (int i = 0; i < checkName.Length; i++)
        {
            checkNameList.Add(checkName[i]);
        }

        // Walks backwards, so RemoveAt(j) only shifts elements that were already checked. For
        // example, with "aXb" where X is not allowed, removing index 1 leaves "ab" and j moves on
        // to 0.
        for (int j = checkNameList.Count - 1; j >= 0; j--)
        {
            bool checkFlag = false;
            for (int i = 0; i < inputFilter.Length; i++)
            {
                if (checkNameList[j] == inputFilter[i])
                {
                    checkFlag = true;
                    break;
                }
            }

            if (!checkFlag)
            {
                checkNameList.RemoveAt(j);
            }
        }

        string returnName = string.Empty;
        for (int i = 0; i < checkNameList.Count; i++)
        {
            returnName += checkNameList[i];
        }

        // A name left empty after filtering, or given empty, is replaced by a fixed default name
        // so the ranking never stores an empty name.
        if (returnName.Length < 1)
        {
            returnName = "ななし";
        }

        return returnName;
    }


    /// <summary>
    /// Request inputs for the rate and ranking steps. As a struct field it is changed in place
    /// through argData.rate and argData.ranking.
    /// </summary>
    struct ArgData
    {
        public Rate rate;
        public Ranking ranking;

        public void Init()
        {
            rate.Init();
            ranking.Init();
        }

        /// <summary>
        /// レート送信時に使用 計測用自身のレート
        /// </summary>
        public struct Rate
        {
            public int rate;//計測用自身のレート

            public void Init()
            {
                // 1500 is the default rate when a caller does not set one.
                rate = 1500;
            }
        }

        /// <summary>
        /// ランキング送信時に使用 計測用プレイヤーデータ
        /// </summary>
        public struct Ranking
        {
            public UserData userData;
            public string id;
            public string name;
            public int rate;
            /// <summary>
            /// Resets id, name and rate only; userData is left as it is.
            /// </summary>
            public void Init()
            {
                id = string.Empty;
                name = string.Empty;
                rate = 1500;
            }
        }
    }

    /// <summary>
    /// Holds one ranking row read from an NCMBObject.
    /// </summary>
    public struct UserData
    {
        public string userId;
        public string userName;
        public long rate;

        /// <summary>
        /// Sets only the fields whose keys exist on the object. Missing keys leave the earlier
        /// value, or the default for a new struct.
        /// </summary>
        public void Init(NCMBObject user)
        {
            if (user.ContainsKey(FIELD_USER_ID))
            {
                userId = Convert.ToString(user[FIELD_USER_ID]);
            }
            if (user.ContainsKey(FIELD_USER_NAME))
            {
                userName = Convert.ToString(user[FIELD_USER_NAME]);
            }
            if (user.ContainsKey(FIELD_RATE))
            {
                rate = Convert.ToInt64(user[FIELD_RATE]);
            }
        }
    }

    /// <summary>
    /// Results of every step in one struct. Only the section of the step that ran is refreshed, and
    /// result holds the last outcome.
    /// </summary>
    public struct ReturnData
    {
        public RESULT result;
        public ServerData serverData;
        public RateData rateData;
        public RankingData rankingData;


        /// <summary>
        /// Called in Awake so every array exists before the first request.
        /// </summary>
        public void Init()
        {
            result = RESULT.FALSE;
            serverData.Init();
            rateData.Init();
            rankingData.Init();
        }

        /// <summary>
        /// サーバーアクセス時に使用 サーバー情報
        /// </summary>
        public struct ServerData
        {
            public int version;
            public string message;
            public SERVER_STATUS status;

            public void Init()
            {
                // Default version 1 is below NETWORK_VERSION, so defaults never count as an old
                // client.
                version = 1;
                message = string.Empty;
                status = SERVER_STATUS.NORMAL;
            }
        }

        /// <summary>
        /// レート取得時に使用
        /// </summary>
        public struct RateData
        {
            public long[] rateDataList;

            public void Init()
            {
                // Sized from fieldList so each index matches one bucket.
                rateDataList = new long[fieldList.Length];
            }
        }

        /// <summary>
        /// Holds up to 500 ranking rows, the count actually filled (max), and this player's rank
        /// (num).
        /// </summary>
        public struct RankingData
        {
            public string[] idList;
            public string[] nameList;
            public long[] rateDataList;
            public int max;
            public int num;

            public void Init()
            {
                // max first sizes the arrays and is later overwritten with the number of rows
                // actually filled.
                max = 500;
                idList = new string[max];
                nameList = new string[max];
                rateDataList = new long[max];
                // -1 means the rank is not known yet.
                num = -1;
            }
        }
    }

    /// <summary>
    /// 比較条件の優先順位付け
    /// </summary>
    class MultiKeyComp<T> : IComparer<T>
    {
        /// <summary>
        /// 比較メソッドを記録しておく配列
        /// </summary>
        private Comparison<T>[] comps;

        /// <summary>
        /// デリゲートのコレクションを引数とするコンストラクタ
        /// </summary>
        public MultiKeyComp(params Comparison<T>[] c)
        {
            //記録しておく
            this.comps = c;
        }

        /// <summary>
        /// Sortメソッドから呼ばれる
        /// </summary>
        public int Compare(T x, T y)
        {
            // Starts at 0, so with no comparisons every pair compares equal. Otherwise the first
            // non-zero result decides.
            int result = 0;

            //キーの数だけ
            foreach (Comparison<T> com in comps)
            {
                //比較メソッドを呼び出して、比較する
                if ((result = com(x, y)) != 0)
                {
                    //0以外は重複なしと判定
                    break;
                }
            }
            // 重複なしの場合は 比較結果を
            // 重複があった場合は 0　を返す
            return result;
        }
    }    
}
