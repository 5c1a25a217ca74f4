// Stand-in for Lean Touch: the host raises OnFingerTap for a typed tap, as a tap on the screen does.
using System;

namespace Lean.Touch
{
    public class LeanFinger { }

    public static class LeanTouch
    {
        public static Action<LeanFinger> OnFingerTap;
    }
}
