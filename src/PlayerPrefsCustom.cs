using UnityEngine;

/// <summary>
/// PlayerPrefs for values PlayerPrefs has no type for: a Vector3 is kept as three floats under
/// key + "_X", "_Y" and "_Z".
/// </summary>
public static class PlayerPrefsCustom
{
	public static void SetVector3(string _key, Vector3 _value)
	{
		PlayerPrefs.SetFloat(_key + "_X", _value.x);
		PlayerPrefs.SetFloat(_key + "_Y", _value.y);
		PlayerPrefs.SetFloat(_key + "_Z", _value.z);
	}

	/// <summary>
	/// 保存が無ければ (0, 0, 0)
	/// </summary>
	public static Vector3 GetVector3(string _key)
	{
		return new Vector3(
			PlayerPrefs.GetFloat(_key + "_X"),
			PlayerPrefs.GetFloat(_key + "_Y"),
			PlayerPrefs.GetFloat(_key + "_Z"));
	}
}
