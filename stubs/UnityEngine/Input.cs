// Stand-in for Unity's engine: mouse input, set by the host before each frame, written for this project.
namespace UnityEngine
{
    public static class Input
    {
        private static bool pressed;
        private static bool wasPressed;
        private static bool nextPressed;

        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mousePosition = position;
            nextPressed = buttonHeld;
        }

        internal static void BeginFrame()
        {
            wasPressed = pressed;
            pressed = nextPressed;
        }

        public static bool GetMouseButton(int button) => button == 0 && pressed;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;

        public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
    }
}
