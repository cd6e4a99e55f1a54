/*
 * Extension methods that overwrite one component of a Transform's local scale, local Euler angles,
 * or local or world position, carrying the rest over from the current value. The scale overload
 * without z keeps the current z.
 */
using UnityEngine;

/// <summary>
/// Set one part of a Transform's position, rotation or scale and keep the others.
/// </summary>
public static class TransformExtension
{
	public static void SetLocalScale(this Transform _transform, float _x, float _y, float _z)
	{
		_transform.localScale = new Vector3(_x, _y, _z);
	}

	// z はそのまま
	public static void SetLocalScale(this Transform _transform, float _x, float _y)
	{
		_transform.localScale = new Vector3(_x, _y, _transform.localScale.z);
	}

	public static void SetLocalEulerAnglesZ(this Transform _transform, float _z)
	{
		// Transform returns these vectors by value, so one component can only be changed by
		// copying, editing and assigning back.
		Vector3 angles = _transform.localEulerAngles;
		angles.z = _z;
		_transform.localEulerAngles = angles;
	}

	public static void SetLocalPositionX(this Transform _transform, float _x)
	{
		Vector3 pos = _transform.localPosition;
		pos.x = _x;
		_transform.localPosition = pos;
	}

	public static void SetPositionX(this Transform _transform, float _x)
	{
		Vector3 pos = _transform.position;
		pos.x = _x;
		_transform.position = pos;
	}

	public static void SetPositionY(this Transform _transform, float _y)
	{
		Vector3 pos = _transform.position;
		pos.y = _y;
		_transform.position = pos;
	}
}
