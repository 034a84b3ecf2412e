using System;
using System.Windows.Forms;

namespace DesktopDialing
{
    internal class HelperFunctions
    {
        /// <summary>
        /// 27 is the Windows virtual-key code for Escape.
        /// </summary>
        public static bool isEscape(int key)
        {
            if (key == 27)
                return true;
            return false;
        }

        /// <summary>
        /// Distinct single-bit flags, so they can be combined or tested with bitwise operations.
        /// </summary>
        public const Int64 LEFT_MOUSE_BUTTON = 0x100000;
        public const Int64 RIGHT_MOUSE_BUTTON = 0x200000;
        public const Int64 MIDDLE_MOUSE_BUTTON = 0x400000;

        /// <summary>
        /// Accepts 112 through 135, the Windows virtual-key codes F1 to F24; anything outside that
        /// range returns false.
        /// </summary>
        public static bool isKeyAFunctionKey(int key)
        {
            if (key == 112)
                return true;
            if (key == 113)
                return true;
            if (key == 114)
                return true;
            if (key == 115)
                return true;
            if (key == 116)
                return true;
            if (key == 117)
                return true;
            if (key == 118)
                return true;
            if (key == 119)
                return true;
            if (key == 120)
                return true;
            if (key == 121)
                return true;
            if (key == 122)
                return true;
            if (key == 123)
                return true;
            if (key == 124)
                return true;
            if (key == 125)
                return true;
            if (key == 126)
                return true;
            if (key == 127)
                return true;
            if (key == 128)
                return true;
            if (key == 129)
                return true;
            if (key == 130)
                return true;
            if (key == 131)
                return true;
            if (key == 132)
                return true;
            if (key == 133)
                return true;
            if (key == 134)
                return true;
            if (key == 135)
                return true;
            return false;
        }


        /// <summary>
        /// Mouse buttons are stored as pseudo key codes 1999 to 2001, above any real virtual-key
        /// code, so they can share a key field.
        /// </summary>
        public static bool IsKeyAMouseEvent(int key)
        {
            if (key == 1999)
                return true;
            if (key == 2000)
                return true;
            if (key == 2001)
                return true;

            return false;
        }

        /// <summary>
        /// -1 marks a key slot that has no key assigned.
        /// </summary>
        public static bool IsKeyEmpty(int Key)
        {
            if (Key == -1)
                return true;

            return false;

        }

        /// <summary>
        /// Maps pseudo key codes to button flags: 1999 right, 2000 left, 2001 middle. Any other
        /// value, including -1, gives 0.
        /// </summary>
        public static Int64 convertMouseEvent(int mousevent)
        {
            Int64 returnvalue = 0;
            switch (mousevent)
            {
                case 1999:
                    returnvalue = RIGHT_MOUSE_BUTTON;
                    break;
                case 2000:
                    returnvalue = LEFT_MOUSE_BUTTON;
                    break;
                case 2001:
                    returnvalue = MIDDLE_MOUSE_BUTTON;
                    break;

                default:
                    returnvalue = 0;
                    break;
            }

            return returnvalue;
        }

        /// <summary>
        /// For example, abc becomes "abc" with the double quotes included. Quotes already inside
        /// the value are not escaped.
        /// </summary>
        public static string PutIntoQuotes(string value)
        {
            return @"""" + value + @"""";
        }

        /// <summary>
        /// Uses the same mapping as convertMouseEvent; unknown values give an empty string.
        /// </summary>
        public static string convertMouseEventToString(int mousevent)
        {
            string returnvalue = string.Empty;
            switch (mousevent)
            {
                case 1999:
                    returnvalue = "RightMouse";
                    break;
                case 2000:
                    returnvalue = "LeftMouse";
                    break;
                case 2001:
                    returnvalue = "MiddleMouse";
                    break;

                default:
                    returnvalue = string.Empty;
                    break;
            }

            return returnvalue;
        }

        /// <summary>
        /// True for major version 6 or higher, so every later Windows version also counts.
        /// </summary>
        public static bool IsVista()
        {
            return Environment.OSVersion.Version.Major >= 6;
        }
    }
}
