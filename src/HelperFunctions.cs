/*
 * Static helpers that classify integer key codes as Escape, a function key, a mouse event or the
 * empty marker, and map mouse-event codes to button flags or display names. Callers pass one int,
 * which can hold either a Windows Forms key or a MouseEvent value. The flag and name conversions
 * share the same three-case switch, so a new mouse event must be added to IsKeyAMouseEvent,
 * convertMouseEvent and convertMouseEventToString together.
 */
using System;
using System.Windows.Forms;

namespace DesktopDialing
{
    internal class HelperFunctions
    {
        public static bool isEscape(int key)
        {
            if (key == (int)Keys.Escape)
                return true;
            return false;
        }

        /// <summary>
        /// Each value is a distinct power of two, so the three can be ORed together without
        /// overlap. They are returned by convertMouseEvent.
        /// </summary>
        public const Int64 LEFT_MOUSE_BUTTON = 0x100000;
        public const Int64 RIGHT_MOUSE_BUTTON = 0x200000;
        public const Int64 MIDDLE_MOUSE_BUTTON = 0x400000;

        /// <summary>
        /// Compares the whole int against F1 to F24 one by one. A code with modifier bits set never
        /// equals a plain Keys value, so it returns false.
        /// </summary>
        public static bool isKeyAFunctionKey(int key)
        {
            if (key == (int)Keys.F1)
                return true;
            if (key == (int)Keys.F2)
                return true;
            if (key == (int)Keys.F3)
                return true;
            if (key == (int)Keys.F4)
                return true;
            if (key == (int)Keys.F5)
                return true;
            if (key == (int)Keys.F6)
                return true;
            if (key == (int)Keys.F7)
                return true;
            if (key == (int)Keys.F8)
                return true;
            if (key == (int)Keys.F9)
                return true;
            if (key == (int)Keys.F10)
                return true;
            if (key == (int)Keys.F11)
                return true;
            if (key == (int)Keys.F12)
                return true;
            if (key == (int)Keys.F13)
                return true;
            if (key == (int)Keys.F14)
                return true;
            if (key == (int)Keys.F15)
                return true;
            if (key == (int)Keys.F16)
                return true;
            if (key == (int)Keys.F17)
                return true;
            if (key == (int)Keys.F18)
                return true;
            if (key == (int)Keys.F19)
                return true;
            if (key == (int)Keys.F20)
                return true;
            if (key == (int)Keys.F21)
                return true;
            if (key == (int)Keys.F22)
                return true;
            if (key == (int)Keys.F23)
                return true;
            if (key == (int)Keys.F24)
                return true;
            return false;
        }


        public static bool IsKeyAMouseEvent(int key)
        {
            if (key == (int)MouseEvent.Right)
                return true;
            if (key == (int)MouseEvent.Left)
                return true;
            if (key == (int)MouseEvent.Middle)
                return true;

            return false;
        }

        /// <summary>
        /// -1 is the marker for no assigned key.
        /// </summary>
        public static bool IsKeyEmpty(int Key)
        {
            if (Key == -1)
                return true;

            return false;

        }

        /// <summary>
        /// A value that is not one of the three mouse events yields 0, which no button constant
        /// equals, so callers can test the result against 0. For example, MouseEvent.Right gives
        /// 0x200000.
        /// </summary>
        public static Int64 convertMouseEvent(int mousevent)
        {
            Int64 returnvalue = 0;
            switch (mousevent)
            {
                case (int)MouseEvent.Right:
                    returnvalue = RIGHT_MOUSE_BUTTON;
                    break;
                case (int)MouseEvent.Left:
                    returnvalue = LEFT_MOUSE_BUTTON;
                    break;
                case (int)MouseEvent.Middle:
                    returnvalue = MIDDLE_MOUSE_BUTTON;
                    break;

                default:
                    returnvalue = 0;
                    break;
            }

            return returnvalue;
        }

        /// <summary>
        /// Each verbatim literal holds one double-quote character, so abc becomes "abc". Quotes
        /// inside value are not escaped, and a null value gives two quotes with nothing between
        /// them.
        /// </summary>
        public static string PutIntoQuotes(string value)
        {
            return @"""" + value + @"""";
        }

        /// <summary>
        /// Unknown codes give an empty string, the same fallback idea as the 0 returned by
        /// convertMouseEvent.
        /// </summary>
        public static string convertMouseEventToString(int mousevent)
        {
            string returnvalue = string.Empty;
            switch (mousevent)
            {
                case (int)MouseEvent.Right:
                    returnvalue = "RightMouse";
                    break;
                case (int)MouseEvent.Left:
                    returnvalue = "LeftMouse";
                    break;
                case (int)MouseEvent.Middle:
                    returnvalue = "MiddleMouse";
                    break;

                default:
                    returnvalue = string.Empty;
                    break;
            }

            return returnvalue;
        }

        /// <summary>
        /// Vista and every later Windows release report major version 6 or higher, so this is true
        /// for all of them.
        /// </summary>
        public static bool IsVista()
        {
            return Environment.OSVersion.Version.Major >= 6;
        }
    }
}
