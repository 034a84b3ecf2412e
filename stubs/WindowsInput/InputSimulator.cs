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
        /// Keys whose key-down hook event is being handled. As with Windows' low-level hooks, which
        /// run before the key state changes, IsKeyDown does not count them yet.
        /// </summary>
        internal static readonly HashSet<int> Delivering = new HashSet<int>();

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
