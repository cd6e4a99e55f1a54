// Stand-in for UnityEngine's Input: keys, mouse button 0 and touches, fed by the host through EngineHost and read per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        struct TouchEvent { public int Finger; public TouchPhase Phase; public Vector2 Position; }
        struct KeyEvent { public KeyCode Key; public bool Down; }

        static readonly List<TouchEvent> s_TouchQueue = new List<TouchEvent>();
        static readonly List<KeyEvent> s_KeyQueue = new List<KeyEvent>();
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        static Vector3 s_MousePosition;
        static bool s_Mouse, s_MouseDown, s_MouseUp;

        internal static void Queue(int finger, TouchPhase phase, float x, float y) { s_TouchQueue.Add(new TouchEvent { Finger = finger, Phase = phase, Position = new Vector2(x, y) }); }
        internal static void QueueKey(KeyCode key, bool down) { s_KeyQueue.Add(new KeyEvent { Key = key, Down = down }); }

        internal static void ResetInput()
        {
            s_TouchQueue.Clear(); s_KeyQueue.Clear(); s_Touches.Clear();
            s_Held.Clear(); s_Down.Clear();
            s_MousePosition = Vector3.zero;
            s_Mouse = s_MouseDown = s_MouseUp = false;
        }

        // Each frame takes at most one queued event per key and per finger.
        internal static void BeginFrame()
        {
            s_Down.Clear();
            var seen = new HashSet<KeyCode>();
            for (int i = 0; i < s_KeyQueue.Count; i++)
            {
                KeyEvent e = s_KeyQueue[i];
                if (!seen.Add(e.Key)) continue;
                s_KeyQueue.RemoveAt(i--);
                if (e.Down && s_Held.Add(e.Key)) s_Down.Add(e.Key);
                if (!e.Down) s_Held.Remove(e.Key);
            }

            var next = new List<Touch>();
            foreach (Touch t in s_Touches)
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    Touch s = t; s.phase = TouchPhase.Stationary; s.deltaPosition = Vector2.zero; s.deltaTime = Time.unscaledDeltaTime;
                    next.Add(s);
                }
            var fingers = new HashSet<int>();
            for (int i = 0; i < s_TouchQueue.Count; i++)
            {
                TouchEvent e = s_TouchQueue[i];
                if (!fingers.Add(e.Finger)) continue;
                s_TouchQueue.RemoveAt(i--);
                int k = next.FindIndex(t => t.fingerId == e.Finger);
                if (e.Phase == TouchPhase.Began)
                {
                    if (k >= 0) next.RemoveAt(k);
                    next.Add(new Touch { fingerId = e.Finger, position = e.Position, phase = TouchPhase.Began, deltaTime = Time.unscaledDeltaTime });
                }
                else if (k >= 0)
                {
                    Touch t = next[k];
                    t.deltaPosition = e.Position - t.position;
                    t.position = e.Position;
                    t.phase = e.Phase == TouchPhase.Ended ? TouchPhase.Ended : (t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved);
                    next[k] = t;
                }
            }
            s_Touches.Clear();
            s_Touches.AddRange(next);

            // mouse button 0 follows the first finger, as Unity's touch-to-mouse emulation does
            bool was = s_Mouse;
            s_MouseDown = s_MouseUp = false;
            if (s_Touches.Count > 0)
            {
                Touch t = s_Touches[0];
                s_MousePosition = new Vector3(t.position.x, t.position.y, 0f);
                s_Mouse = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
                s_MouseDown = t.phase == TouchPhase.Began;
            }
            else s_Mouse = false;
            s_MouseUp = was && !s_Mouse;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        /// <summary>
        /// Only button 0 is tracked, and it comes from the first touch, so buttons 1 and 2 always
        /// read false here, unlike Unity, which reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
    }
}
