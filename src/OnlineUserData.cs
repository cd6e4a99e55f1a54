/*
 * Holds fixed option tables for a player profile and a table of selectable titles, and tracks
 * which title rows are unlocked, keeping that state in Unity PlayerPrefs. Each unlock is a flag
 * stored under "ACHIEVE_OPEN" plus an AchiveList row index, and per-type progress counters are
 * stored under "ACHIEVE_INT" plus an enum value. CheckIndexBase turns an ACHIEVE_TYPE into a
 * starting row through the shared static IndexBase, which the type-based methods read right after
 * setting it. Rows unlocked outside the defaults are appended to newAchieveList, which
 * SaveNewAchieve, LoadNewAchieve and DeleteNewAchieve round-trip as one comma-separated string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, but every method is static. The public instance fields are the only
/// per-object state, and no method in this class reads or writes them.
/// </summary>
public class OnlineUserData : MonoBehaviour
{
	public static string[] GenderList = {"男", "女"};
	/// <summary>
	/// These 11 entries appear in the same order as AchiveList rows 172–182.
	/// </summary>
	public static string[] SubjectList = {
		"国語",
		"数学",
		"社会",
		"英語",
		"理科",
		"音楽",
		"美術",
		"体育",
		"技術",
		"家庭",
		"道徳",
		};
	/// <summary>
	/// The row a club sits at here differs from its row in ClubListSort. For example, 剣道部 is the
	/// last entry (18) here but entry 6 there, so an index taken from one list cannot be used in
	/// the other.
	/// </summary>
	public static string[] ClubList = {
		"野球部",
		"サッカー部",
		"テニス部",
		"卓球部",
		"陸上部",
		"柔道部",
		"水泳部",
		"バレー部",
		"バスケ部",
		"吹奏楽部",
		"美術部",
		"演劇部",
		"書道部",
		"帰宅部",
		"生徒会執行部",
		"漫画アニメ部",
		"情報処理部",
		"軽音部",
		"剣道部",
		};
	/// <summary>
	/// Holds the same 19 entries as ClubList in a different order.
	/// </summary>
	public static string[] ClubListSort = {
		"野球部",
		"サッカー部",
		"テニス部",
		"卓球部",
		"陸上部",
		"柔道部",
		"剣道部",
		"水泳部",
		"バレー部",
		"バスケ部",
		"吹奏楽部",
		"軽音部",
		"美術部",
		"演劇部",
		"書道部",
		"情報処理部",
		"漫画アニメ部",
		"帰宅部",
		"生徒会執行部",
		};

	/// <summary>
	/// These 48 entries appear in the same order as AchiveList rows 114–161, and as AchiveTag3 rows
	/// 10–57.
	/// </summary>
	public static string[] AddressList = {
		"北海道",
		"青森",
		"岩手",
		"宮城",
		"秋田",
		"山形",
		"福島",
		"茨城",
		"栃木",
		"群馬",
		"埼玉",
		"千葉",
		"東京",
		"神奈川",
		"新潟",
		"富山",
		"石川",
		"福井",
		"山梨",
		"長野",
		"岐阜",
		"静岡",
		"愛知",
		"三重",
		"滋賀",
		"京都",
		"大阪",
		"兵庫",
		"奈良",
		"和歌山",
		"鳥取",
		"島根",
		"岡山",
		"広島",
		"山口",
		"徳島",
		"香川",
		"愛媛",
		"高知",
		"福岡",
		"佐賀",
		"長崎",
		"熊本",
		"大分",
		"宮崎",
		"鹿児島",
		"沖縄",
		"海外",
		};

	public static string[] TacticsList = {
		"バランスよく戦おう！",
		"ガンガン攻撃！",
		"回転こそ最強！",
		"逃げるが勝ち！",
		"鉄壁の防御！",
		"障害物を活用！",
		"慎重に対処！",
		};

	/// <summary>
	/// Each row is a pair: {title text, unlock condition text}. The row index is the number used in
	/// the "ACHIEVE_OPEN" keys, so inserting or reordering rows changes which saved flag each title
	/// reads. The rows are AchiveTag0, AchiveTag1 and AchiveTag2 in sequence, then the prefecture
	/// rows of AchiveTag3, then its ten leading rows (162–171), then AchiveTag4.
	/// </summary>
	public static string[,] AchiveList = {
		{string.Empty, "[最初から選択可]"},
		{"初心者", "[最初から選択可]"},
		{"小学生", "[最初から選択可]"},
		{"中学生", "[最初から選択可]"},
		{"高校生", "[最初から選択可]"},
		{"大学生", "[最初から選択可]"},
		{"社会人", "[最初から選択可]"},
		{"無職", "[最初から選択可]"},
		{"青年", "[最初から選択可]"},
		{"中年", "[最初から選択可]"},
		{"老人", "[最初から選択可]"},
		{"少年", "[最初から選択可]"},
		{"少女", "[最初から選択可]"},
		{"男", "[最初から選択可]"},
		{"女", "[最初から選択可]"},
		{"お兄さん", "[最初から選択可]"},
		{"お姉さん", "[最初から選択可]"},
		{"おじさん", "[最初から選択可]"},
		{"おばさん", "[最初から選択可]"},
		{"紳士", "[最初から選択可]"},
		{"淑女", "[最初から選択可]"},
		{"王", "[最初から選択可]"},
		{"姫", "[最初から選択可]"},
		{"ヒーロー", "[最初から選択可]"},
		{"ヒロイン", "[最初から選択可]"},
		{"アイドル", "[最初から選択可]"},
		{"友達", "[最初から選択可]"},
		{"ライバル", "[最初から選択可]"},
		{"精霊", "[最初から選択可]"},
		{"かけだし", "[最初から選択可]"},
		{"ガキ大将", "[最初から選択可]"},
		{"コレクター", "[最初から選択可]"},
		{"マニア", "[最初から選択可]"},
		{"博士", "[最初から選択可]"},
		{"挑戦者", "[最初から選択可]"},
		{"天才", "[最初から選択可]"},
		{"達人", "[最初から選択可]"},
		{"職人", "[最初から選択可]"},
		{"覇者", "[最初から選択可]"},
		{"策士", "[最初から選択可]"},
		{"マイスター", "[最初から選択可]"},
		{"メカニック", "[最初から選択可]"},
		{"板前", "[最初から選択可]"},
		{"パティシエ", "[最初から選択可]"},
		{"レーサー", "[最初から選択可]"},
		{"パイロット", "[最初から選択可]"},
		{"見習い", "[対戦を10回行う]"},
		{"戦士", "[対戦を50回行う]"},
		{"隊長", "[対戦を100回行う]"},
		{"将軍", "[対戦を200回行う]"},
		{"勇者", "[対戦を500回行う]"},
		{"英雄", "[対戦を1000回行う]"},
		{"伝説", "[対戦を3000回行う]"},
		{"神", "[対戦を5000回行う]"},
		{"最高神", "[対戦を10000回行う]"},
		{"普通", "[最初から選択可]"},
		{"修行中", "[最初から選択可]"},
		{"自称", "[最初から選択可]"},
		{"化身", "[最初から選択可]"},
		{"奇跡", "[最初から選択可]"},
		{"魔法", "[最初から選択可]"},
		{"永遠", "[最初から選択可]"},
		{"ハンター", "[最初から選択可]"},
		{"スレイヤー", "[最初から選択可]"},
		{"マスター", "[最初から選択可]"},
		{"キラー", "[最初から選択可]"},
		{"カオス", "[最初から選択可]"},
		{"スペシャル", "[最初から選択可]"},
		{"ナイス", "[最初から選択可]"},
		{"ロマン", "[最初から選択可]"},
		{"デラックス", "[最初から選択可]"},
		{"エレガント", "[最初から選択可]"},
		{"VIP", "[最初から選択可]"},
		{"ホームラン", "[最初から選択可]"},
		{"逃げ腰", "[最初から選択可]"},
		{"先手必勝", "[最初から選択可]"},
		{"虫取り", "[最初から選択可]"},
		{"努力", "[対戦で10勝]"},
		{"常連", "[対戦で30勝]"},
		{"手練れ", "[対戦で60勝]"},
		{"百戦錬磨", "[対戦で100勝]"},
		{"豪傑", "[対戦で300勝]"},
		{"最強", "[対戦で600勝]"},
		{"ラッキー", "[対戦で777勝]"},
		{"一騎当千", "[対戦で1000勝]"},
		{"無敵", "[対戦で3000勝]"},
		{"天下無双", "[対戦で5000勝]"},
		{"古今万勝", "[対戦で10000勝]"},
		{"逆境", "[対戦で10敗]"},
		{"不屈", "[対戦で30敗]"},
		{"闇", "[対戦で60敗]"},
		{"修羅", "[対戦で100敗]"},
		{"不死", "[対戦で300敗]"},
		{"ゾンビ", "[対戦で600敗]"},
		{"死神", "[対戦で1000敗]"},
		{"強い", "[最初から選択可]"},
		{"弱い", "[最初から選択可]"},
		{"やさしい", "[最初から選択可]"},
		{"怖い", "[最初から選択可]"},
		{"かっこいい", "[最初から選択可]"},
		{"可愛い", "[最初から選択可]"},
		{"良い", "[最初から選択可]"},
		{"悪い", "[最初から選択可]"},
		{"速い", "[最初から選択可]"},
		{"遅い", "[最初から選択可]"},
		{"明るい", "[最初から選択可]"},
		{"暗い", "[最初から選択可]"},
		{"好き", "[最初から選択可]"},
		{"楽しい", "[最初から選択可]"},
		{"すごい", "[最初から選択可]"},
		{"めずらしい", "[最初から選択可]"},
		{"危ない", "[最初から選択可]"},
		{"怪しい", "[最初から選択可]"},
		{"恐ろしい", "[最初から選択可]"},
		{"北海道", "[最初から選択可]"},
		{"青森", "[最初から選択可]"},
		{"岩手", "[最初から選択可]"},
		{"宮城", "[最初から選択可]"},
		{"秋田", "[最初から選択可]"},
		{"山形", "[最初から選択可]"},
		{"福島", "[最初から選択可]"},
		{"茨城", "[最初から選択可]"},
		{"栃木", "[最初から選択可]"},
		{"群馬", "[最初から選択可]"},
		{"埼玉", "[最初から選択可]"},
		{"千葉", "[最初から選択可]"},
		{"東京", "[最初から選択可]"},
		{"神奈川", "[最初から選択可]"},
		{"新潟", "[最初から選択可]"},
		{"富山", "[最初から選択可]"},
		{"石川", "[最初から選択可]"},
		{"福井", "[最初から選択可]"},
		{"山梨", "[最初から選択可]"},
		{"長野", "[最初から選択可]"},
		{"岐阜", "[最初から選択可]"},
		{"静岡", "[最初から選択可]"},
		{"愛知", "[最初から選択可]"},
		{"三重", "[最初から選択可]"},
		{"滋賀", "[最初から選択可]"},
		{"京都", "[最初から選択可]"},
		{"大阪", "[最初から選択可]"},
		{"兵庫", "[最初から選択可]"},
		{"奈良", "[最初から選択可]"},
		{"和歌山", "[最初から選択可]"},
		{"鳥取", "[最初から選択可]"},
		{"島根", "[最初から選択可]"},
		{"岡山", "[最初から選択可]"},
		{"広島", "[最初から選択可]"},
		{"山口", "[最初から選択可]"},
		{"徳島", "[最初から選択可]"},
		{"香川", "[最初から選択可]"},
		{"愛媛", "[最初から選択可]"},
		{"高知", "[最初から選択可]"},
		{"福岡", "[最初から選択可]"},
		{"佐賀", "[最初から選択可]"},
		{"長崎", "[最初から選択可]"},
		{"熊本", "[最初から選択可]"},
		{"大分", "[最初から選択可]"},
		{"宮崎", "[最初から選択可]"},
		{"鹿児島", "[最初から選択可]"},
		{"沖縄", "[最初から選択可]"},
		{"海外", "[最初から選択可]"},
		{"日本", "[最初から選択可]"},
		{"世界", "[最初から選択可]"},
		{"魔界", "[最初から選択可]"},
		{"異世界", "[最初から選択可]"},
		{"地上", "[最初から選択可]"},
		{"海", "[最初から選択可]"},
		{"空", "[最初から選択可]"},
		{"山", "[最初から選択可]"},
		{"森", "[最初から選択可]"},
		{"町", "[最初から選択可]"},
		{"国語", "[最初から選択可]"},
		{"数学", "[最初から選択可]"},
		{"社会", "[最初から選択可]"},
		{"英語", "[最初から選択可]"},
		{"理科", "[最初から選択可]"},
		{"音楽", "[最初から選択可]"},
		{"美術", "[最初から選択可]"},
		{"体育", "[最初から選択可]"},
		{"技術", "[最初から選択可]"},
		{"家庭", "[最初から選択可]"},
		{"道徳", "[最初から選択可]"},
		{"野球", "[最初から選択可]"},
		{"サッカー", "[最初から選択可]"},
		{"テニス", "[最初から選択可]"},
		{"卓球", "[最初から選択可]"},
		{"陸上", "[最初から選択可]"},
		{"柔道", "[最初から選択可]"},
		{"水泳", "[最初から選択可]"},
		{"バレー", "[最初から選択可]"},
		{"バスケ", "[最初から選択可]"},
		{"吹奏楽", "[最初から選択可]"},
		{"演劇", "[最初から選択可]"},
		{"書道", "[最初から選択可]"},
		{"帰宅", "[最初から選択可]"},
		{"生徒会", "[最初から選択可]"},
		{"漫画", "[最初から選択可]"},
		{"アニメ", "[最初から選択可]"},
		{"情報", "[最初から選択可]"},
		{"軽音", "[最初から選択可]"},
		{"剣道", "[最初から選択可]"},
		{"正月", "[最初から選択可]"},
		{"チョコ", "[最初から選択可]"},
		{"さくら", "[最初から選択可]"},
		{"学校", "[最初から選択可]"},
		{"こども", "[最初から選択可]"},
		{"雨", "[最初から選択可]"},
		{"星空", "[最初から選択可]"},
		{"夏休み", "[最初から選択可]"},
		{"月", "[最初から選択可]"},
		{"スポーツ", "[最初から選択可]"},
		{"食欲", "[最初から選択可]"},
		{"サンタ", "[最初から選択可]"},
		};

	/// <summary>
	/// Matches AchiveList rows 0–54 one for one, so a row here is also its global row. Row 0 is
	/// empty text.
	/// </summary>
	public static string[,] AchiveTag0 = {
		{string.Empty, "[最初から選択可]"},
		{"初心者", "[最初から選択可]"},
		{"小学生", "[最初から選択可]"},
		{"中学生", "[最初から選択可]"},
		{"高校生", "[最初から選択可]"},
		{"大学生", "[最初から選択可]"},
		{"社会人", "[最初から選択可]"},
		{"無職", "[最初から選択可]"},
		{"青年", "[最初から選択可]"},
		{"中年", "[最初から選択可]"},
		{"老人", "[最初から選択可]"},
		{"少年", "[最初から選択可]"},
		{"少女", "[最初から選択可]"},
		{"男", "[最初から選択可]"},
		{"女", "[最初から選択可]"},
		{"お兄さん", "[最初から選択可]"},
		{"お姉さん", "[最初から選択可]"},
		{"おじさん", "[最初から選択可]"},
		{"おばさん", "[最初から選択可]"},
		{"紳士", "[最初から選択可]"},
		{"淑女", "[最初から選択可]"},
		{"王", "[最初から選択可]"},
		{"姫", "[最初から選択可]"},
		{"ヒーロー", "[最初から選択可]"},
		{"ヒロイン", "[最初から選択可]"},
		{"アイドル", "[最初から選択可]"},
		{"友達", "[最初から選択可]"},
		{"ライバル", "[最初から選択可]"},
		{"精霊", "[最初から選択可]"},
		{"かけだし", "[最初から選択可]"},
		{"ガキ大将", "[最初から選択可]"},
		{"コレクター", "[最初から選択可]"},
		{"マニア", "[最初から選択可]"},
		{"博士", "[最初から選択可]"},
		{"挑戦者", "[最初から選択可]"},
		{"天才", "[最初から選択可]"},
		{"達人", "[最初から選択可]"},
		{"職人", "[最初から選択可]"},
		{"覇者", "[最初から選択可]"},
		{"策士", "[最初から選択可]"},
		{"マイスター", "[最初から選択可]"},
		{"メカニック", "[最初から選択可]"},
		{"板前", "[最初から選択可]"},
		{"パティシエ", "[最初から選択可]"},
		{"レーサー", "[最初から選択可]"},
		{"パイロット", "[最初から選択可]"},
		{"見習い", "[対戦を10回行う]"},
		{"戦士", "[対戦を50回行う]"},
		{"隊長", "[対戦を100回行う]"},
		{"将軍", "[対戦を200回行う]"},
		{"勇者", "[対戦を500回行う]"},
		{"英雄", "[対戦を1000回行う]"},
		{"伝説", "[対戦を3000回行う]"},
		{"神", "[対戦を5000回行う]"},
		{"最高神", "[対戦を10000回行う]"},
		};

	/// <summary>
	/// Matches AchiveList rows 55–94, so a row r here is global row 55 + r. For example, 努力 at row
	/// 22 is global 77, the ONLINE_BATTLE_WIN base.
	/// </summary>
	public static string[,] AchiveTag1 = {
		{"普通", "[最初から選択可]"},
		{"修行中", "[最初から選択可]"},
		{"自称", "[最初から選択可]"},
		{"化身", "[最初から選択可]"},
		{"奇跡", "[最初から選択可]"},
		{"魔法", "[最初から選択可]"},
		{"永遠", "[最初から選択可]"},
		{"ハンター", "[最初から選択可]"},
		{"スレイヤー", "[最初から選択可]"},
		{"マスター", "[最初から選択可]"},
		{"キラー", "[最初から選択可]"},
		{"カオス", "[最初から選択可]"},
		{"スペシャル", "[最初から選択可]"},
		{"ナイス", "[最初から選択可]"},
		{"ロマン", "[最初から選択可]"},
		{"デラックス", "[最初から選択可]"},
		{"エレガント", "[最初から選択可]"},
		{"VIP", "[最初から選択可]"},
		{"ホームラン", "[最初から選択可]"},
		{"逃げ腰", "[最初から選択可]"},
		{"先手必勝", "[最初から選択可]"},
		{"虫取り", "[最初から選択可]"},
		{"努力", "[対戦で10勝]"},
		{"常連", "[対戦で30勝]"},
		{"手練れ", "[対戦で60勝]"},
		{"百戦錬磨", "[対戦で100勝]"},
		{"豪傑", "[対戦で300勝]"},
		{"最強", "[対戦で600勝]"},
		{"ラッキー", "[対戦で777勝]"},
		{"一騎当千", "[対戦で1000勝]"},
		{"無敵", "[対戦で3000勝]"},
		{"天下無双", "[対戦で5000勝]"},
		{"古今万勝", "[対戦で10000勝]"},
		{"逆境", "[対戦で10敗]"},
		{"不屈", "[対戦で30敗]"},
		{"闇", "[対戦で60敗]"},
		{"修羅", "[対戦で100敗]"},
		{"不死", "[対戦で300敗]"},
		{"ゾンビ", "[対戦で600敗]"},
		{"死神", "[対戦で1000敗]"},
		};

	/// <summary>
	/// Matches AchiveList rows 95–113, so a row r here is global row 95 + r.
	/// </summary>
	public static string[,] AchiveTag2 = {
		{"強い", "[最初から選択可]"},
		{"弱い", "[最初から選択可]"},
		{"やさしい", "[最初から選択可]"},
		{"怖い", "[最初から選択可]"},
		{"かっこいい", "[最初から選択可]"},
		{"可愛い", "[最初から選択可]"},
		{"良い", "[最初から選択可]"},
		{"悪い", "[最初から選択可]"},
		{"速い", "[最初から選択可]"},
		{"遅い", "[最初から選択可]"},
		{"明るい", "[最初から選択可]"},
		{"暗い", "[最初から選択可]"},
		{"好き", "[最初から選択可]"},
		{"楽しい", "[最初から選択可]"},
		{"すごい", "[最初から選択可]"},
		{"めずらしい", "[最初から選択可]"},
		{"危ない", "[最初から選択可]"},
		{"怪しい", "[最初から選択可]"},
		{"恐ろしい", "[最初から選択可]"},
		};
	

	/// <summary>
	/// Its order differs from AchiveList. Row 0 (日本) is global 162, and row 10 (北海道) is global 114,
	/// so no single offset converts a row here to a global row.
	/// </summary>
	public static string[,] AchiveTag3 = {
		{"日本", "[最初から選択可]"},
		{"世界", "[最初から選択可]"},
		{"魔界", "[最初から選択可]"},
		{"異世界", "[最初から選択可]"},
		{"地上", "[最初から選択可]"},
		{"海", "[最初から選択可]"},
		{"空", "[最初から選択可]"},
		{"山", "[最初から選択可]"},
		{"森", "[最初から選択可]"},
		{"町", "[最初から選択可]"},
		{"北海道", "[最初から選択可]"},
		{"青森", "[最初から選択可]"},
		{"岩手", "[最初から選択可]"},
		{"宮城", "[最初から選択可]"},
		{"秋田", "[最初から選択可]"},
		{"山形", "[最初から選択可]"},
		{"福島", "[最初から選択可]"},
		{"茨城", "[最初から選択可]"},
		{"栃木", "[最初から選択可]"},
		{"群馬", "[最初から選択可]"},
		{"埼玉", "[最初から選択可]"},
		{"千葉", "[最初から選択可]"},
		{"東京", "[最初から選択可]"},
		{"神奈川", "[最初から選択可]"},
		{"新潟", "[最初から選択可]"},
		{"富山", "[最初から選択可]"},
		{"石川", "[最初から選択可]"},
		{"福井", "[最初から選択可]"},
		{"山梨", "[最初から選択可]"},
		{"長野", "[最初から選択可]"},
		{"岐阜", "[最初から選択可]"},
		{"静岡", "[最初から選択可]"},
		{"愛知", "[最初から選択可]"},
		{"三重", "[最初から選択可]"},
		{"滋賀", "[最初から選択可]"},
		{"京都", "[最初から選択可]"},
		{"大阪", "[最初から選択可]"},
		{"兵庫", "[最初から選択可]"},
		{"奈良", "[最初から選択可]"},
		{"和歌山", "[最初から選択可]"},
		{"鳥取", "[最初から選択可]"},
		{"島根", "[最初から選択可]"},
		{"岡山", "[最初から選択可]"},
		{"広島", "[最初から選択可]"},
		{"山口", "[最初から選択可]"},
		{"徳島", "[最初から選択可]"},
		{"香川", "[最初から選択可]"},
		{"愛媛", "[最初から選択可]"},
		{"高知", "[最初から選択可]"},
		{"福岡", "[最初から選択可]"},
		{"佐賀", "[最初から選択可]"},
		{"長崎", "[最初から選択可]"},
		{"熊本", "[最初から選択可]"},
		{"大分", "[最初から選択可]"},
		{"宮崎", "[最初から選択可]"},
		{"鹿児島", "[最初から選択可]"},
		{"沖縄", "[最初から選択可]"},
		{"海外", "[最初から選択可]"},
		};

	/// <summary>
	/// Matches AchiveList rows 172–213, so a row r here is global 172 + r. For example, 正月 at row
	/// 30 is global 202, the OPEN_SEASON_ERASER base.
	/// </summary>
	public static string[,] AchiveTag4 = {
		{"国語", "[最初から選択可]"},
		{"数学", "[最初から選択可]"},
		{"社会", "[最初から選択可]"},
		{"英語", "[最初から選択可]"},
		{"理科", "[最初から選択可]"},
		{"音楽", "[最初から選択可]"},
		{"美術", "[最初から選択可]"},
		{"体育", "[最初から選択可]"},
		{"技術", "[最初から選択可]"},
		{"家庭", "[最初から選択可]"},
		{"道徳", "[最初から選択可]"},
		{"野球", "[最初から選択可]"},
		{"サッカー", "[最初から選択可]"},
		{"テニス", "[最初から選択可]"},
		{"卓球", "[最初から選択可]"},
		{"陸上", "[最初から選択可]"},
		{"柔道", "[最初から選択可]"},
		{"水泳", "[最初から選択可]"},
		{"バレー", "[最初から選択可]"},
		{"バスケ", "[最初から選択可]"},
		{"吹奏楽", "[最初から選択可]"},
		{"演劇", "[最初から選択可]"},
		{"書道", "[最初から選択可]"},
		{"帰宅", "[最初から選択可]"},
		{"生徒会", "[最初から選択可]"},
		{"漫画", "[最初から選択可]"},
		{"アニメ", "[最初から選択可]"},
		{"情報", "[最初から選択可]"},
		{"軽音", "[最初から選択可]"},
		{"剣道", "[最初から選択可]"},
		{"正月", "[最初から選択可]"},
		{"チョコ", "[最初から選択可]"},
		{"さくら", "[最初から選択可]"},
		{"学校", "[最初から選択可]"},
		{"こども", "[最初から選択可]"},
		{"雨", "[最初から選択可]"},
		{"星空", "[最初から選択可]"},
		{"夏休み", "[最初から選択可]"},
		{"月", "[最初から選択可]"},
		{"スポーツ", "[最初から選択可]"},
		{"食欲", "[最初から選択可]"},
		{"サンタ", "[最初から選択可]"},
		};

	/// <summary>
	/// Entry 0 is empty text, so index 0 adds no characters to whatever it is joined with. There
	/// are 16 entries.
	/// </summary>
	public static string[] AchiveLinkList = {
		string.Empty,
		"か",
		"が",
		"で",
		"と",
		"な",
		"に",
		"の",
		"は",
		"も",
		"や",
		"を",
		"から",
		"ほど",
		"より",
		"&",
		};


	/// <summary>
	/// Plain per-instance profile values. Nothing in this class sets or reads them, so whatever
	/// ranges they hold are decided by the code that fills them.
	/// </summary>
	public string name = null;
	public int differentColor ;
	public int kindEraser ;
	public string editEraser;
	public int gender ;
	public int age ;
	public int subject ;
	public int club ;
	public int address ;
	public int win ;
	public int lose ;
	public int tactics ;
	public int achieve1 ;
	public int achieve2 ;
	public int achieveLink ;
	public int rate ;
	public int vic_or_def ;
	
	/// <summary>
	/// The integer value of each member keys its counter ("ACHIEVE_INT" + value). Reordering or
	/// inserting members would make existing saved counters belong to different types.
	/// CheckIndexBase has one case for each of the 20 members.
	/// </summary>
	public enum ACHIEVE_TYPE{
		OPEN_ERASER = 0,				
		OPEN_SPECIAL_ERASER,			
		OPEN_DELUXE_ERASER,				
		CLEAR_CHALLENGE,				
		ONLINE_BATTLE_NUM,				
		ONLINE_BATTLE_WIN,				
		ONLINE_BATTLE_LOSE,				
		CLEAR_SINGLE_AREA,				
		DROP_OBJECT,					
		WIN_SUSHI,						
		WIN_CAKE,						
		WIN_NORMAL_COMBO_ERASER,		
		WIN_ROBO,						
		WIN_CAR,						
		WIN_AIRPLANE,					
		WIN_INSECT,						
		SNAP_NUM,						
		FIRST_ATTACK_NUM,				
		HORMRUN,						
		OPEN_SEASON_ERASER,
	};

	/// <summary>
	/// Prefix for unlock flags. Row 48, for example, is stored as "ACHIEVE_OPEN48" with value 1
	/// once it is unlocked.
	/// </summary>
	private static string ACHIEVE_OPEN = "ACHIEVE_OPEN";
	private static string ACHIEVE_INT = "ACHIEVE_INT";


	/// <summary>
	/// Shared scratch value written by CheckIndexBase and read right after by the type-based
	/// methods. Its value depends on whichever type was checked last.
	/// </summary>
	private static int IndexBase = 0;

	/// <summary>
	/// Global list of unlocked rows that have not been acknowledged. It lives only in memory until
	/// SaveNewAchieve writes it out.
	/// </summary>
	public static List<int> newAchieveList = new List<int>();

	/// <summary>
	/// Sets IndexBase to the AchiveList row where a type's titles start. A value outside the enum
	/// matches no case and leaves the previous IndexBase in place.
	/// </summary>
	static void CheckIndexBase(ACHIEVE_TYPE type){
		switch(type){
		case ACHIEVE_TYPE.OPEN_ERASER:
			IndexBase = 29;
			break;		
		case ACHIEVE_TYPE.OPEN_SPECIAL_ERASER:
			IndexBase = 67;
			break;			
		case ACHIEVE_TYPE.OPEN_DELUXE_ERASER:
			IndexBase = 70;
			break;				
		case ACHIEVE_TYPE.CLEAR_CHALLENGE:
			IndexBase = 34;
			break;				
		case ACHIEVE_TYPE.ONLINE_BATTLE_NUM:
			IndexBase = 46;
			break;				
		case ACHIEVE_TYPE.ONLINE_BATTLE_WIN:
			IndexBase = 77;
			break;				
		case ACHIEVE_TYPE.ONLINE_BATTLE_LOSE:
			IndexBase = 88;
			break;				
		case ACHIEVE_TYPE.CLEAR_SINGLE_AREA:
			IndexBase = 62;
			break;				
		case ACHIEVE_TYPE.DROP_OBJECT:
			IndexBase = 39;
			break;					
		case ACHIEVE_TYPE.WIN_SUSHI:
			IndexBase = 42;
			break;						
		case ACHIEVE_TYPE.WIN_CAKE:
			IndexBase = 43;
			break;	
		case ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER:
			IndexBase = 40;
			break;		
		case ACHIEVE_TYPE.WIN_ROBO:
			IndexBase = 41;
			break;				
		case ACHIEVE_TYPE.WIN_CAR:
			IndexBase = 44;
			break;				
		case ACHIEVE_TYPE.WIN_AIRPLANE:
			IndexBase = 45;
			break;				
		case ACHIEVE_TYPE.WIN_INSECT:
			IndexBase = 76;
			break;						
		case ACHIEVE_TYPE.SNAP_NUM:
			IndexBase = 74;
			break;						
		case ACHIEVE_TYPE.FIRST_ATTACK_NUM:
			IndexBase = 75;
			break;				
		case ACHIEVE_TYPE.HORMRUN:
			IndexBase = 73;
			break;				
		case ACHIEVE_TYPE.OPEN_SEASON_ERASER:
			IndexBase = 202;
			break;				
		}
	}






	/// <summary>
	/// Looks only at the in-memory list, so after a restart it reports false until LoadNewAchieve
	/// has run.
	/// </summary>
	public static bool CheckNewAchieve(){

		bool flg = false;

		if(newAchieveList.Count > 0){
			flg = true;
		}
		return flg;
	}


	/// <summary>
	/// Stores the rows as comma-joined text. For example, [77, 46] becomes "77,46". An empty list
	/// gives empty text, which LoadNewAchieve reads back as an empty list.
	/// </summary>
	public static void SaveNewAchieve(){
		int[] tempArray = newAchieveList.ToArray();   

		string[] textArray = new string[tempArray.Length];
		for (int i = 0; i < tempArray.Length; i++) {
			textArray[i] = tempArray[i].ToString();
		}

		string temp = string.Join (",", textArray);
		PlayerPrefs.SetString ("NEW_ACHIEVE_FLG", temp);
	}



	/// <summary>
	/// Replaces the list instead of merging with it, so any unsaved in-memory entries are dropped.
	/// </summary>
	public static void LoadNewAchieve(){
		string temp = PlayerPrefs.GetString ("NEW_ACHIEVE_FLG", string.Empty);

		if (temp == string.Empty) {
			newAchieveList = new List<int>();
			return;
		}
		string[] tempVal = temp.Split (',');
		int[] tempVal2 = new int[tempVal.Length];
		for (int cnt = 0; cnt <tempVal2.Length; cnt++) {
			// int.Parse throws a FormatException if any piece between commas is not an integer,
			// such as the empty piece left by a trailing comma.
			tempVal2[cnt] =  int.Parse(tempVal[cnt]);			
		}

		newAchieveList= new List<int>(tempVal2);   
	}


	/// <summary>
	/// Clears both the memory list and the stored text, so neither CheckNewAchieve nor a later
	/// LoadNewAchieve brings the old entries back.
	/// </summary>
	public static void DeleteNewAchieve(){
		newAchieveList = new List<int>();
		PlayerPrefs.SetString ("NEW_ACHIEVE_FLG", string.Empty);
	}


	/// <summary>
	/// Only the first unlock of a row has any effect. A repeat call for a row that is already set
	/// changes nothing and appends nothing. When defaultFlg is true, the row is unlocked without
	/// being queued in newAchieveList.
	/// </summary>
	public static void OpenAchieve(int index,bool defaultFlg = false){
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index,0) == 0){
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index,1);
			if(!defaultFlg){
				newAchieveList.Add(index);
			}
		}
	}

	/// <summary>
	/// Returns true only when the stored value is exactly 1. A missing key reads as 0.
	/// </summary>
	public static bool CheckOpenAchieve(int index){
		bool ret = false;
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index,0) == 1){
			ret = true;
		}
		return ret;
	}
	//最初から入手の物をオープン
	public static void DefaultOpenAchieve(){
		// Row 0 is the first row the loops below unlock, so it acts as the marker: once the
		// defaults have been applied, this returns at once.
		if(CheckOpenAchieve(0)){
			return;
		}


		// Rows 0–45 all carry "[最初から選択可]". Rows 46–54 are left locked because their conditions are
		// battle counts, which BattleOpenAchieve handles.
		for(int cnt = 0;cnt <= 45;cnt++){
			OpenAchieve(cnt,true);
		}


		// Rows 77–94 are skipped after this loop because they need win or loss counts.
		for(int cnt = 55;cnt <= 76;cnt++){
			OpenAchieve(cnt,true);
		}
		// Runs to 213, the last row of AchiveList. Passing true keeps all of these default rows
		// out of newAchieveList.
		for(int cnt = 95;cnt <= 213;cnt++){
			OpenAchieve(cnt,true);
		}


	}

	//対戦アチーブメント
	public static void BattleOpenAchieve(){
		// Win and loss totals come from GameSaveData for the user type My. Their sum drives the
		// battle-count titles.
		int myWin = GameSaveData.GetUserData_Win(GameSaveData.UserType.My);
		int myLose = GameSaveData.GetUserData_Lose(GameSaveData.UserType.My);
		int myTotal = (myWin+myLose);

		// These nested thresholds match the conditions shown on rows 77–87. For example, 650 wins
		// unlocks rows 77 through 82 and stops at the 777 test. Unlocks here are queued in
		// newAchieveList because defaultFlg stays false.
		if(myWin >= 10){
			OpenAchieve(77);
			if(myWin >= 30){
				OpenAchieve(78);
				if(myWin >= 60){
					OpenAchieve(79);
					if(myWin >= 100){
						OpenAchieve(80);
						if(myWin >= 300){
							OpenAchieve(81);
							if(myWin >= 600){
								OpenAchieve(82);
								if(myWin >= 777){
									OpenAchieve(83);
									if(myWin >= 1000){
										OpenAchieve(84);
										if(myWin >= 3000){
											OpenAchieve(85);
											if(myWin >= 5000){
												OpenAchieve(86);
												if(myWin >= 10000){
													OpenAchieve(87);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The loss thresholds map to rows 88–94 in the same stepwise way.
		if(myLose >= 10){
			OpenAchieve(88);
			if(myLose >= 30){
				OpenAchieve(89);
				if(myLose >= 60){
					OpenAchieve(90);
					if(myLose >= 100){
						OpenAchieve(91);
						if(myLose >= 300){
							OpenAchieve(92);
							if(myLose >= 600){
								OpenAchieve(93);
								if(myLose >= 1000){
									OpenAchieve(94);
								}
							}
						}
					}
				}
			}
		}

		// Total battles map to rows 46–54. For example, 30 wins plus 25 losses gives 55, which
		// unlocks rows 46 and 47.
		if(myTotal >= 10){
			OpenAchieve(46);
			if(myTotal >= 50){
				OpenAchieve(47);
				if(myTotal >= 100){
					OpenAchieve(48);
					if(myTotal >= 200){
						OpenAchieve(49);
						if(myTotal >= 500){
							OpenAchieve(50);
							if(myTotal >= 1000){
								OpenAchieve(51);
								if(myTotal >= 3000){
									OpenAchieve(52);
									if(myTotal >= 5000){
										OpenAchieve(53);
										if(myTotal >= 10000){
											OpenAchieve(54);
										}
									}
								}
							}
						}
					}
				}
			}
		}

	}






	/// <summary>
	/// Unlocks every row from 0 to the last row of AchiveList with defaultFlg false, so each row
	/// that was not already set is queued in newAchieveList.
	/// </summary>
	public static void AllOpenAchieve(){
		for(int i = 0;i < AchiveList.GetLength(0);i++){
			OpenAchieve(i,false);
		}
	}


	//インデックスをタイプ別に保存
	public static void OpenAchieveType(ACHIEVE_TYPE type,int index = 0){
		// This must run right before the addition. IndexBase is shared, so any other type-based
		// call in between would change the base this call uses.
		CheckIndexBase(type);
		// The offset becomes a row in AchiveList. For example, ONLINE_BATTLE_NUM with index 2
		// gives 46 + 2 = 48, stored under "ACHIEVE_OPEN48".
		index += IndexBase;

		// There is no default flag here, so every first-time unlock is queued. Bases such as 29,
		// 34, 67 and 70 fall inside the rows DefaultOpenAchieve has already set, so for them this
		// finds the flag at 1 and queues nothing.
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index,0) == 0){
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index,1);
			newAchieveList.Add(index);
		}		
	}

	/// <summary>
	/// Uses the same mapping as OpenAchieveType. For example, ONLINE_BATTLE_LOSE with index 3
	/// checks the flag for row 91.
	/// </summary>
	public static bool CheckOpenAchieveType(ACHIEVE_TYPE type,int index = 0){
		CheckIndexBase(type);
		index += IndexBase;

		bool ret = false;
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index,0) == 1){
			ret = true;
		}
		return ret;
	}


	/// <summary>
	/// The key uses the enum value, not IndexBase. DROP_OBJECT is 8, for example, so it writes
	/// "ACHIEVE_INT8". PlayerPrefs.Save then writes the value to disk right away.
	/// </summary>
	public static void SetAchieveInt(ACHIEVE_TYPE type,int num){
		CheckIndexBase(type);
		PlayerPrefs.SetInt(ACHIEVE_INT + ((int)type),num);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads, adds and writes back. A missing key starts at 0, so the first call with the default
	/// num stores 1. A negative num lowers the count, and integer addition is unchecked by default,
	/// so a sum past int.MaxValue wraps to a negative number.
	/// </summary>
	public static void PlusAchieveInt(ACHIEVE_TYPE type,int num = 1){
		CheckIndexBase(type);
		int temp = PlayerPrefs.GetInt(ACHIEVE_INT + ((int)type),0);
		temp += num;
		PlayerPrefs.SetInt(ACHIEVE_INT + ((int)type),temp);
		PlayerPrefs.Save();

		// Logs the new total for only eight types: DROP_OBJECT and the WIN_ types. The other types
		// are counted without a log line.
		if(type == ACHIEVE_TYPE.DROP_OBJECT){
			Debug.Log("DROP_OBJECT:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_AIRPLANE){
			Debug.Log("WIN_AIRPLANE:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_CAKE){
			Debug.Log("WIN_CAKE:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_CAR){
			Debug.Log("WIN_CAR:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_INSECT){
			Debug.Log("WIN_INSECT:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_NORMAL_COMBO_ERASER){
			Debug.Log("WIN_NORMAL_COMBO_ERASER:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_ROBO){
			Debug.Log("WIN_ROBO:" + temp);
		}
		if(type == ACHIEVE_TYPE.WIN_SUSHI){
			Debug.Log("WIN_SUSHI:" + temp);
		}

	}

	/// <summary>
	/// Returns 0 for a type whose counter has never been set. Although CheckIndexBase runs, the
	/// result does not depend on IndexBase.
	/// </summary>
	public static int GetAchieveInt(ACHIEVE_TYPE type){
		CheckIndexBase(type);
		return PlayerPrefs.GetInt(ACHIEVE_INT + ((int)type),0);
	}

	/// <summary>
	/// Maps a win count to an IndexBase-relative row and returns 1 when win is below 10. With base
	/// 77, 1000 wins gives 84 and 600 wins gives 82. No branch returns IndexBase + 6 (777 wins).
	/// </summary>
	public static int CheckDefaultAchieveWinNum(int win){
		int ret = 1;
		// After this call IndexBase is left at 77, and every return value below is an absolute
		// AchiveList row.
		CheckIndexBase(ACHIEVE_TYPE.ONLINE_BATTLE_WIN);
		if(win >= 10000){
			ret = (IndexBase+10);
		}else if(win >= 5000){
			ret = (IndexBase+9);
		}else if(win >= 3000){
			ret = (IndexBase+8);
		}else if(win >= 1000){
			ret = (IndexBase+7);
		}else if(win >= 600){
			// A count from 777 to 999, such as 800, fails the 1000 test and lands here, giving 82,
			// the same result as 600 wins.
			ret = (IndexBase+5);
		}else if(win >= 300){
			ret = (IndexBase+4);
		}else if(win >= 100){
			ret = (IndexBase+3);
		}else if(win >= 60){
			ret = (IndexBase+2);
		}else if(win >= 30){
			ret = (IndexBase+1);
		}else if(win >= 10){
			ret = (IndexBase);
		}
		return ret;
	}


}
