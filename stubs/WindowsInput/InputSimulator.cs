// Stand-in for the WindowsInput (InputSimulator) library, which no package registry serves.
// Windows' SendInput and GetAsyncKeyState do not exist here: keys and mouse buttons are pressed
// on the X display with the XTest extension and their state is read with XQueryKeymap and
// XQueryPointer. Only the members Desktop Dialing calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using WindowsInput.Native;

namespace WindowsInput.Native
{
    /// <summary>Win32 virtual key codes; other codes are cast from int and from Keys.</summary>
    public enum VirtualKeyCode
    {
        LBUTTON = 0x01,
        RBUTTON = 0x02,
        MBUTTON = 0x04,
        CONTROL = 0x11,
        VK_C = 0x43,
        LSHIFT = 0xA0,
        RSHIFT = 0xA1,
        LCONTROL = 0xA2,
        RCONTROL = 0xA3,
        LMENU = 0xA4,
        RMENU = 0xA5,
    }
}

namespace WindowsInput
{
    public class InputSimulator
    {
        public KeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
        public InputDeviceState InputDeviceState { get; } = new InputDeviceState();
    }

    public class KeyboardSimulator
    {
        public void KeyDown(VirtualKeyCode key) { X11.Press((int)key, true); }
        public void KeyUp(VirtualKeyCode key) { X11.Press((int)key, false); }
        public void KeyPress(VirtualKeyCode key) { KeyDown(key); KeyUp(key); }
    }

    public class InputDeviceState
    {
        public bool IsKeyDown(VirtualKeyCode key)
        {
            lock (X11.Delivering)
                if (X11.Delivering.Contains((int)key)) return false;
            return X11.IsDown((int)key);
        }
        public bool IsKeyUp(VirtualKeyCode key) { return !IsKeyDown(key); }
        public bool IsHardwareKeyDown(VirtualKeyCode key) { return X11.IsDown((int)key); }
    }

    /// <summary>The X display behind both simulators, and the map from VK codes to X keysyms.</summary>
    internal static class X11
    {
        internal const uint Button1Mask = 1 << 8, Button2Mask = 1 << 9, Button3Mask = 1 << 10;
        static readonly object sync = new object();
        static IntPtr display;

        /// <summary>
        /// Keys whose key-down hook handler is running. As with Windows' low-level hooks, which
        /// run before the key state changes, IsKeyDown does not count them yet.
        /// </summary>
        internal static readonly HashSet<int> Delivering = new HashSet<int>();

        /// <summary>The other keys of a standard keyboard: VK code and keysym.</summary>
        static readonly int[][] OtherKeys =
        {
            new[] { 0x08, 0xFF08 }, new[] { 0x09, 0xFF09 }, new[] { 0x0D, 0xFF0D }, new[] { 0x13, 0xFF13 }, // Backspace, Tab, Enter, Pause
            new[] { 0x14, 0xFFE5 }, new[] { 0x20, 0x0020 }, new[] { 0x21, 0xFF55 }, new[] { 0x22, 0xFF56 }, // Caps Lock, Space, Page Up/Down
            new[] { 0x23, 0xFF57 }, new[] { 0x24, 0xFF50 }, new[] { 0x25, 0xFF51 }, new[] { 0x26, 0xFF52 }, // End, Home, Left, Up
            new[] { 0x27, 0xFF53 }, new[] { 0x28, 0xFF54 }, new[] { 0x2C, 0xFF61 }, new[] { 0x2D, 0xFF63 }, // Right, Down, Print Screen, Insert
            new[] { 0x2E, 0xFFFF }, new[] { 0x5B, 0xFFEB }, new[] { 0x5C, 0xFFEC }, new[] { 0x5D, 0xFF67 }, // Delete, left/right Windows, Menu
            new[] { 0x6A, 0xFFAA }, new[] { 0x6B, 0xFFAB }, new[] { 0x6D, 0xFFAD }, new[] { 0x6E, 0xFFAE }, // numpad * + - .
            new[] { 0x6F, 0xFFAF }, new[] { 0x90, 0xFF7F }, new[] { 0x91, 0xFF14 },                         // numpad /, Num Lock, Scroll Lock
            new[] { 0xBA, 0x003B }, new[] { 0xBB, 0x003D }, new[] { 0xBC, 0x002C }, new[] { 0xBD, 0x002D }, // ; = , -
            new[] { 0xBE, 0x002E }, new[] { 0xBF, 0x002F }, new[] { 0xC0, 0x0060 }, new[] { 0xDB, 0x005B }, // . / ` [
            new[] { 0xDC, 0x005C }, new[] { 0xDD, 0x005D }, new[] { 0xDE, 0x0027 },                         // \ ] '
        };

        /// <summary>VK code to keysym; the left and right modifiers come before the plain ones.</summary>
        internal static readonly Dictionary<int, int> Keysyms = BuildKeysyms();

        static Dictionary<int, int> BuildKeysyms()
        {
            var map = new Dictionary<int, int>
            {
                { 0xA0, 0xFFE1 }, { 0xA1, 0xFFE2 }, { 0xA2, 0xFFE3 }, { 0xA3, 0xFFE4 }, { 0xA4, 0xFFE9 }, { 0xA5, 0xFFEA },
                { 0x10, 0xFFE1 }, { 0x11, 0xFFE3 }, { 0x12, 0xFFE9 }, { 0x1B, 0xFF1B },
            };
            for (int c = 0x30; c <= 0x39; c++) map[c] = c;          // digits
            for (int c = 0x41; c <= 0x5A; c++) map[c] = c + 0x20;   // letters, as lower-case keysyms
            for (int f = 0; f < 24; f++) map[0x70 + f] = 0xFFBE + f; // F1..F24
            for (int n = 0; n <= 9; n++) map[0x60 + n] = 0xFFB0 + n;  // numpad 0..9
            foreach (var pair in OtherKeys) map[pair[0]] = pair[1];
            return map;
        }

        /// <summary>Mouse button VK code to X button number and pointer mask.</summary>
        internal static bool MouseButton(int vk, out uint button, out uint mask)
        {
            switch (vk)
            {
                case 0x01: button = 1; mask = Button1Mask; return true;
                case 0x04: button = 2; mask = Button2Mask; return true;
                case 0x02: button = 3; mask = Button3Mask; return true;
            }
            button = mask = 0;
            return false;
        }

        static IntPtr Display()
        {
            if (display == IntPtr.Zero)
                display = XOpenDisplay(null);
            return display;
        }

        internal static int Keycode(IntPtr dpy, int vk)
        {
            int keysym;
            return Keysyms.TryGetValue(vk, out keysym) ? XKeysymToKeycode(dpy, (IntPtr)keysym) : 0;
        }

        internal static void Press(int vk, bool down)
        {
            lock (sync)
            {
                IntPtr dpy = Display();
                if (dpy == IntPtr.Zero) return;
                uint button, mask;
                if (MouseButton(vk, out button, out mask))
                    XTestFakeButtonEvent(dpy, button, down, 0);
                else
                {
                    int code = Keycode(dpy, vk);
                    if (code == 0) return;
                    XTestFakeKeyEvent(dpy, (uint)code, down, 0);
                }
                XFlush(dpy);
            }
        }

        internal static bool IsDown(int vk)
        {
            lock (sync)
            {
                IntPtr dpy = Display();
                return dpy != IntPtr.Zero && IsDown(dpy, vk, QueryKeymap(dpy), QueryButtons(dpy));
            }
        }

        internal static bool IsDown(IntPtr dpy, int vk, byte[] keymap, uint buttons)
        {
            uint button, mask;
            if (MouseButton(vk, out button, out mask))
                return (buttons & mask) != 0;
            if (vk == 0x10 || vk == 0x11 || vk == 0x12) // plain Shift, Control, Alt: either side
                return IsDown(dpy, 0xA0 + (vk - 0x10) * 2, keymap, buttons) || IsDown(dpy, 0xA1 + (vk - 0x10) * 2, keymap, buttons);
            int code = Keycode(dpy, vk);
            return code != 0 && (keymap[code / 8] & (1 << (code % 8))) != 0;
        }

        internal static byte[] QueryKeymap(IntPtr dpy)
        {
            var keys = new byte[32];
            XQueryKeymap(dpy, keys);
            return keys;
        }

        internal static uint QueryButtons(IntPtr dpy)
        {
            IntPtr root, child;
            int rx, ry, wx, wy;
            uint mask;
            XQueryPointer(dpy, XDefaultRootWindow(dpy), out root, out child, out rx, out ry, out wx, out wy, out mask);
            return mask;
        }

        internal static void Pointer(IntPtr dpy, out int x, out int y)
        {
            IntPtr root, child;
            int wx, wy;
            uint mask;
            XQueryPointer(dpy, XDefaultRootWindow(dpy), out root, out child, out x, out y, out wx, out wy, out mask);
        }

        [DllImport("libX11.so.6")] internal static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern int XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] static extern int XQueryKeymap(IntPtr display, byte[] keys);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child,
            out int rootX, out int rootY, out int winX, out int winY, out uint mask);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, ulong delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);
    }
}
