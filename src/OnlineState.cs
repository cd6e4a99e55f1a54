/*
 * Keeps static online-match state: which player slot this client holds, the profile data of the
 * players, and flags about the rival and disconnections. PLAYER_DATA builds the local user's
 * profile as one separator-joined string, and parses such a string array back into fields. While
 * parsing, it fills defaults for fields missing from shorter arrays and replaces achievement
 * indices that fall out of range.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnlineState : MonoBehaviour
{
	public static void SetMyPlayerNum (PLAYER_NUM _num)
	{
		playerNum = _num;
	}

	public static PLAYER_NUM GetMyPlayerNum ()
	{
		return playerNum;
	}

	/// <summary>
	/// Any value other than PLAYER_1 yields PLAYER_1, including NONE before SetMyPlayerNum is
	/// called.
	/// </summary>
	public static PLAYER_NUM GetRivalPlayerNum ()
	{
		if (playerNum == PLAYER_NUM.PLAYER_1) {
			return PLAYER_NUM.PLAYER_2;
		}
		return PLAYER_NUM.PLAYER_1;
	}

	public static bool rivalOldApp = false;

	public static List<PLAYER_DATA> playerDataList = new List<PLAYER_DATA> ();

	private static PLAYER_NUM playerNum = PLAYER_NUM.NONE;

	public static bool disconnectStartFlg = false;

	public static bool disconnectLoseFlg = false;

	/// <summary>
	/// PLAYER_1 and PLAYER_2 take the values 0 and 1, and NONE marks an unassigned slot.
	/// </summary>
	public enum PLAYER_NUM
	{
		NONE = -1,
		PLAYER_1,
		PLAYER_2
	}

	public struct PLAYER_DATA
	{
		/// <summary>
		/// Builds the text from the local user's saved data, not from this struct's fields, so
		/// every instance returns the same string for the current user.
		/// </summary>
		public string toString ()
		{
			string userData_Name = GameSaveData.GetUserData_Name (GameSaveData.UserType.My);
			int userData_Achive = GameSaveData.GetUserData_Achive1 (GameSaveData.UserType.My);
			int userData_Achive2 = GameSaveData.GetUserData_Achive2 (GameSaveData.UserType.My);
			int userData_AchiveLink = GameSaveData.GetUserData_AchiveLink (GameSaveData.UserType.My);
			string text = OnlineUserData.AchiveList [GameSaveData.GetUserData_Achive1 (GameSaveData.UserType.My), 0] + OnlineUserData.AchiveLinkList [GameSaveData.GetUserData_AchiveLink (GameSaveData.UserType.My)] + OnlineUserData.AchiveList [GameSaveData.GetUserData_Achive2 (GameSaveData.UserType.My), 0];
			int userData_Gender = GameSaveData.GetUserData_Gender (GameSaveData.UserType.My);
			int userData_Age = GameSaveData.GetUserData_Age (GameSaveData.UserType.My);
			int userData_Win = GameSaveData.GetUserData_Win (GameSaveData.UserType.My);
			int userData_Lose = GameSaveData.GetUserData_Lose (GameSaveData.UserType.My);
			int userData_Rate = GameSaveData.GetUserData_Rate (GameSaveData.UserType.My);
			int userData_Streak = GameSaveData.GetUserData_Streak (GameSaveData.UserType.My);
			// The order of all fourteen fields must match the indices read by SetData.
			return string.Concat (new object[] {
				userData_Name,
				"區",
				userData_Achive,
				"區",
				userData_Achive2,
				"區",
				userData_AchiveLink,
				"區",
				userData_Gender,
				"區",
				userData_Age,
				"區",
				userData_Win,
				"區",
				userData_Lose,
				"區",
				userData_Rate,
				"區",
				userData_Streak,
				"區",
				TitleBattleConnect.MAX_ERASER_NO,
				"區",
				TitleBattleConnect.MAX_STAGE_NO,
				"區",
				TitleBattleConnect.MAX_SMALL_OBJECT_NO,
				"區",
				TitleBattleConnect.MAX_BIG_OBJECT_NO
			});
		}

		/// <summary>
		/// int.Parse throws a FormatException on a non-numeric entry, and an array of fewer than
		/// ten entries throws an IndexOutOfRangeException.
		/// </summary>
		public void SetData (int _id, string[] _arrayData)
		{
			this.id = _id;
			this.name = _arrayData [0];
			this.achieve1 = int.Parse (_arrayData [1]);
			this.achieve2 = int.Parse (_arrayData [2]);
			this.achieveLink = int.Parse (_arrayData [3]);
			this.gender = int.Parse (_arrayData [4]);
			this.age = int.Parse (_arrayData [5]);
			this.win = int.Parse (_arrayData [6]);
			this.lose = int.Parse (_arrayData [7]);
			this.rate = int.Parse (_arrayData [8]);
			this.streak = int.Parse (_arrayData [9]);
			// Entries 10 to 13 are optional; a ten-entry array gets fixed default maximums
			// instead.
			if (_arrayData.Length > 10) {
				this.maxEraserNo = int.Parse (_arrayData [10]);
			} else {
				this.maxEraserNo = 26;
			}
			if (_arrayData.Length > 11) {
				this.maxStageNo = int.Parse (_arrayData [11]);
			} else {
				this.maxStageNo = 23;
			}
			if (_arrayData.Length > 12) {
				this.maxSmallObjectNo = int.Parse (_arrayData [12]);
			} else {
				this.maxSmallObjectNo = 21;
			}
			if (_arrayData.Length > 13) {
				this.maxBigObjectNo = int.Parse (_arrayData [13]);
			} else {
				this.maxBigObjectNo = 3;
			}
			// Each check below swaps in the default title for the win count and resets the second
			// title and the link to 0, for example when achieve1 is -1 or achieveLink lies past
			// the end of AchiveLinkList. A pair of two zero titles is also replaced.
			if (this.achieve1 < 0 || OnlineUserData.AchiveList.GetLength (0) <= this.achieve1) {
				this.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (this.win);
				this.achieve2 = 0;
				this.achieveLink = 0;
			}
			if (this.achieve2 < 0 || OnlineUserData.AchiveList.GetLength (0) <= this.achieve2) {
				this.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (this.win);
				this.achieve2 = 0;
				this.achieveLink = 0;
			}
			if (this.achieveLink < 0 || OnlineUserData.AchiveLinkList.Length <= this.achieveLink) {
				this.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (this.win);
				this.achieve2 = 0;
				this.achieveLink = 0;
			}
			if (this.achieve1 == 0 && this.achieve2 == 0) {
				this.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum (this.win);
				this.achieve2 = 0;
				this.achieveLink = 0;
			}
			// Composes the shown title from the first title, the link text and the second title.
			this.achieve = OnlineUserData.AchiveList [this.achieve1, 0] + OnlineUserData.AchiveLinkList [this.achieveLink] + OnlineUserData.AchiveList [this.achieve2, 0];
		}

		public void SetData (string _data)
		{
		}

		public int id;

		public string name;

		public string achieve;

		public int achieve1;

		public int achieve2;

		public int achieveLink;

		public int gender;

		public int age;

		public int win;

		public int lose;

		public int rate;

		public int streak;

		public int maxEraserNo;

		public int maxStageNo;

		public int maxSmallObjectNo;

		public int maxBigObjectNo;
	}
}
