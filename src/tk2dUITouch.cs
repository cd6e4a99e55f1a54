/*
 * Holds one touch's phase, finger ID, position, movement and time, built either from explicit
 * values or from a Unity Touch. ToString prints them separated by commas.
 */
using UnityEngine;

public struct tk2dUITouch
{
	public tk2dUITouch (TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime)
	{
		// Assigning default first fully initializes the struct, which C# requires before a
		// constructor can call the auto-property setters.
		this = default(tk2dUITouch);
		this.phase = _phase;
		this.fingerId = _fingerId;
		this.position = _position;
		this.deltaPosition = _deltaPosition;
		this.deltaTime = _deltaTime;
	}

	public tk2dUITouch (Touch touch)
	{
		this = default(tk2dUITouch);
		this.phase = touch.phase;
		this.fingerId = touch.fingerId;
		this.position = touch.position;
		this.deltaPosition = touch.deltaPosition;
		this.deltaTime = touch.deltaTime;
	}

	public TouchPhase phase { get; private set; }

	public int fingerId { get; private set; }

	public Vector2 position { get; private set; }

	public Vector2 deltaPosition { get; private set; }

	public float deltaTime { get; private set; }

	public override string ToString ()
	{
		return string.Concat (new object[] {
			this.phase,
			",",
			this.fingerId,
			",",
			this.position,
			",",
			this.deltaPosition,
			",",
			this.deltaTime
		});
	}

	public const int MOUSE_POINTER_FINGER_ID = 9999;
}
