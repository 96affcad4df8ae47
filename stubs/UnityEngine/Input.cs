// Stand-in for UnityEngine.Input and Screen: what the phone's sensors, touch screen and keys report,
// set by the host. Finger and tap events are queued and each frame takes at most one of them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly Queue<(char kind, Vector2 pos)> events = new Queue<(char, Vector2)>();
        static readonly HashSet<string> keysUp = new HashSet<string>(), keysThisFrame = new HashSet<string>();
        static readonly List<Touch> touchList = new List<Touch>();
        static bool fingerDown, mouseDown;
        static Vector2 fingerPos;

        public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKeyUp(string name) => keysThisFrame.Contains(name);
        public static float GetAxis(string axis) => 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        // The host: a finger is at pos (Began the first frame, then Moved or Stationary).
        public static void SetFinger(Vector2 pos) => events.Enqueue(('f', pos));
        // The host: the finger lifts (Ended for one frame).
        public static void ReleaseFinger() => events.Enqueue(('r', default));
        // The host: a finger and the mouse button go down at pos for one frame, then lift.
        public static void Tap(Vector2 pos) => events.Enqueue(('t', pos));
        // The host: key name is released during the next frame.
        public static void KeyUp(string name) => keysUp.Add(name);

        internal static void BeginFrame()
        {
            touchList.Clear();
            mouseDown = false;
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(keysUp);
            keysUp.Clear();
            char kind = events.Count > 0 ? events.Peek().kind : ' ';
            Vector2 pos = events.Count > 0 ? events.Dequeue().pos : fingerPos;
            if (kind == 't')
            {
                mousePosition = pos;
                mouseDown = true;
                touchList.Add(new Touch { position = pos, phase = TouchPhase.Began, tapCount = 1 });
            }
            else if (kind == 'r' && fingerDown)
            {
                fingerDown = false;
                touchList.Add(new Touch { position = fingerPos, phase = TouchPhase.Ended, tapCount = 1 });
            }
            else if (kind == 'f' && !fingerDown)
            {
                fingerDown = true;
                fingerPos = pos;
                touchList.Add(new Touch { position = pos, phase = TouchPhase.Began, tapCount = 1 });
            }
            else if (fingerDown)
            {
                Vector2 delta = pos - fingerPos;
                fingerPos = pos;
                touchList.Add(new Touch { position = pos, deltaPosition = delta, tapCount = 1,
                    phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved });
            }
            if (touchList.Count > 0 && kind != 't') mousePosition = fingerPos;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 160;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
