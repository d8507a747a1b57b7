// Stand-in for the Unity engine: input (only what the game scripts call).
// The host sets the state:
//   Input.mousePosition = new Vector3(x, y, 0);     (screen pixels, origin bottom left)
//   Input.SetMouseButton(int button, bool down);     Input.SetKey(KeyCode key, bool down);
// GetMouseButtonDown/Up and GetKeyDown are true from the change until Input.EndFrame(), which the frame loop
// calls at the end of each frame. The axes "Mouse X"/"Mouse Y" are the mouse's move since the last frame's end,
// times the default sensitivity 0.1. Input.Clear() drops all of it (for a fresh world). There are no touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Moved }

    public enum KeyCode { Escape = 27, A = 97, G = 103 }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static Vector3 lastMouse;
        static readonly Touch[] touchList = new Touch[0];
        const int Mouse = 1000;   // mouse button n is held as Mouse + n, beside the key codes

        public static Vector3 mousePosition { get; set; }

        static void Set(int code, bool isDown)
        {
            if (isDown ? held.Add(code) : held.Remove(code)) (isDown ? down : up).Add(code);
        }
        public static void SetMouseButton(int button, bool isDown) { Set(Mouse + button, isDown); }
        public static void SetKey(KeyCode key, bool isDown) { Set((int)key, isDown); }
        public static void EndFrame() { down.Clear(); up.Clear(); lastMouse = mousePosition; }
        public static void Clear() { held.Clear(); mousePosition = Vector3.zero; EndFrame(); }

        public static bool GetMouseButton(int button) { return held.Contains(Mouse + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(Mouse + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(Mouse + button); }

        static int Code(string name)
        {
            KeyCode k;
            return Enum.TryParse(name, true, out k) ? (int)k : -1;
        }
        public static bool GetKeyDown(KeyCode key) { return down.Contains((int)key); }
        public static bool GetKeyDown(string name) { return down.Contains(Code(name)); }

        public static float GetAxis(string axisName)
        {
            Vector3 move = (mousePosition - lastMouse) * 0.1f;
            return axisName == "Mouse X" ? move.x : axisName == "Mouse Y" ? move.y : 0f;
        }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
