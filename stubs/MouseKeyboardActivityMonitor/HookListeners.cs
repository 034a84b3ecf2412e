// Stand-in for the MouseKeyboardActivityMonitor library (global keyboard and mouse hooks), which
// no package registry serves. Windows' low-level hooks do not exist here: a background thread
// polls the whole X display's key map and pointer buttons every few milliseconds and raises the
// events on the UI thread (the SynchronizationContext current when Enabled was set) for each key
// that went down or up and each mouse button that went down. As under Windows, whose hooks run
// before the key state changes, InputDeviceState.IsKeyDown does not count a key or button while
// its own down handler runs. Polling cannot swallow input, so Handled is kept for the program's
// code but has no effect. Only the members Desktop Dialing calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WindowsInput;

namespace MouseKeyboardActivityMonitor.WinApi
{
    /// <summary>Chooses hooks on the whole desktop, as opposed to the program's own windows.</summary>
    public class GlobalHooker
    {
    }
}

namespace MouseKeyboardActivityMonitor
{
    using MouseKeyboardActivityMonitor.WinApi;

    public class MouseEventExtArgs : MouseEventArgs
    {
        public MouseEventExtArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }

        /// <summary>Kept for the handlers; a polled display cannot swallow the click.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Polls the X display and reports what changed since the last poll.</summary>
    public abstract class BaseHookListener
    {
        const int PollMilliseconds = 5;
        Thread thread;
        volatile bool enabled;
        SynchronizationContext context;

        protected BaseHookListener(GlobalHooker hooker) { }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled) return;
                enabled = value;
                if (!value) return;
                context = SynchronizationContext.Current ?? new SynchronizationContext();
                thread = new Thread(Poll) { IsBackground = true, Name = GetType().Name };
                thread.Start();
            }
        }

        void Poll()
        {
            IntPtr dpy = X11.XOpenDisplay(null);
            if (dpy == IntPtr.Zero) return;
            Start(dpy);
            while (enabled)
            {
                Thread.Sleep(PollMilliseconds);
                Poll(dpy);
            }
        }

        protected abstract void Start(IntPtr dpy);
        protected abstract void Poll(IntPtr dpy);

        protected void Raise(Action action)
        {
            context.Post(_ => { if (enabled) action(); }, null);
        }
    }

    public class KeyboardHookListener : BaseHookListener
    {
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        /// <summary>The keys a Windows hook reports by their left and right names come first.</summary>
        static readonly int[] Watched = X11.Keysyms.Keys.Where(vk => vk < 0x10 || vk > 0x12).ToArray();
        Dictionary<int, bool> down;

        public KeyboardHookListener(GlobalHooker hooker) : base(hooker) { }

        protected override void Start(IntPtr dpy)
        {
            byte[] keymap = X11.QueryKeymap(dpy);
            down = Watched.ToDictionary(vk => vk, vk => X11.IsDown(dpy, vk, keymap, 0));
        }

        protected override void Poll(IntPtr dpy)
        {
            byte[] keymap = X11.QueryKeymap(dpy);
            foreach (int vk in Watched)
            {
                bool now = X11.IsDown(dpy, vk, keymap, 0);
                if (now == down[vk]) continue;
                down[vk] = now;
                Keys modifiers = (IsDown(0xA0) || IsDown(0xA1) ? Keys.Shift : Keys.None)
                    | (IsDown(0xA2) || IsDown(0xA3) ? Keys.Control : Keys.None)
                    | (IsDown(0xA4) || IsDown(0xA5) ? Keys.Alt : Keys.None);
                var args = new KeyEventArgs((Keys)vk | modifiers);
                if (!now)
                {
                    Raise(() => KeyUp?.Invoke(this, args));
                    continue;
                }
                Raise(() =>
                {
                    lock (X11.Delivering) X11.Delivering.Add(vk);
                    try { KeyDown?.Invoke(this, args); }
                    finally { lock (X11.Delivering) X11.Delivering.Remove(vk); }
                });
            }
        }

        bool IsDown(int vk) { return down[vk]; }
    }

    public class MouseHookListener : BaseHookListener
    {
        public event MouseEventHandler MouseDown;
        public event EventHandler<MouseEventExtArgs> MouseDownExt;

        /// <summary>Pointer mask, button, and the button's virtual key code.</summary>
        static readonly Tuple<uint, MouseButtons, int>[] Buttons =
        {
            Tuple.Create(X11.Button1Mask, MouseButtons.Left, 0x01),
            Tuple.Create(X11.Button2Mask, MouseButtons.Middle, 0x04),
            Tuple.Create(X11.Button3Mask, MouseButtons.Right, 0x02),
        };
        uint previous;

        public MouseHookListener(GlobalHooker hooker) : base(hooker) { }

        protected override void Start(IntPtr dpy) { previous = X11.QueryButtons(dpy); }

        protected override void Poll(IntPtr dpy)
        {
            uint mask = X11.QueryButtons(dpy);
            foreach (var button in Buttons)
            {
                if ((mask & button.Item1) == 0 || (previous & button.Item1) != 0) continue;
                int x, y;
                X11.Pointer(dpy, out x, out y);
                var args = new MouseEventExtArgs(button.Item2, 1, x, y, 0);
                Raise(() =>
                {
                    lock (X11.Delivering) X11.Delivering.Add(button.Item3);
                    try
                    {
                        MouseDown?.Invoke(this, args);
                        MouseDownExt?.Invoke(this, args);
                    }
                    finally { lock (X11.Delivering) X11.Delivering.Remove(button.Item3); }
                });
            }
            previous = mask;
        }
    }
}
