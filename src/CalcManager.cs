using UnityEngine;

/// <summary>
/// Shared scratch values and small sums. The scratch values are fields, not properties, so callers
/// can set their parts one by one.
/// </summary>
public static class CalcManager
{
	public enum AXIS
	{
		X,
		Y,
		Z,
	}

	public static Vector2 mCalcVector2;
	public static Vector3 mCalcVector3;
	public static Quaternion mCalcQuaternion;
	public static float mCalcFloat;
	public static int mCalcInt;

	// 原点（書き換えない）
	public static Vector3 mVector3Zero = Vector3.zero;

	/// <summary>
	/// 2点間の距離
	/// </summary>
	public static float Length(Vector3 _a, Vector3 _b)
	{
		return (_b - _a).magnitude;
	}

	/// <summary>
	/// 2次元の外積（x, y のみ）。正なら _b は _a の左回り側
	/// </summary>
	public static float Vec2Cross(Vector3 _a, Vector3 _b)
	{
		return _a.x * _b.y - _a.y * _b.x;
	}

	/// <summary>
	/// _pos を _center の周りに Y 軸で _angle 度回転した位置（_axis は Y のみ。呼び出しはすべて Y）。
	/// Quaternion.Euler と同じ向きで、例えば (0, 0, 1) を 90 度回すと (1, 0, 0)
	/// </summary>
	public static Vector3 PosRotation2D(Vector3 _pos, Vector3 _center, float _angle, AXIS _axis)
	{
		float sin = Mathf.Sin(_angle * Mathf.Deg2Rad);
		float cos = Mathf.Cos(_angle * Mathf.Deg2Rad);
		Vector3 vec = _pos - _center;
		Vector3 rot = vec;
		rot.x = vec.x * cos + vec.z * sin;
		rot.z = -vec.x * sin + vec.z * cos;
		return _center + rot;
	}
}
