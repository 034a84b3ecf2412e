using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DesktopDialing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopDialing.Tests
{
    /// <summary>
    /// The program's main window, started as Program.Main starts it: hidden, with its own message
    /// loop on a UI thread, its server listening on a test port.
    /// </summary>
    public static class App
    {
        public const int Port = 59330;
        static FormWithTreeControl form;

        public static FormWithTreeControl Form
        {
            get
            {
                if (form == null)
                {
                    FormWithTreeControl.serverport = Port;
                    // The test runner, not the program, is the entry assembly the installed
                    // version is read from: the program's own file version stands in.
                    typeof(ApplicationDetails).GetField("fileVersion", BindingFlags.NonPublic | BindingFlags.Static)
                        .SetValue(null, typeof(Program).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
                    var ready = new ManualResetEventSlim();
                    Exception error = null;
                    var ui = new Thread(() =>
                    {
                        try { form = new FormWithTreeControl(); }
                        catch (Exception e) { error = e; ready.Set(); return; }
                        Application.Idle += Program.IdleUpdater;
                        Program.Update = new DesktopDialing.Update.UpdateManager(form);
                        form.Load += (s, e) => ready.Set();
                        Application.Idle += (s, e) => ready.Set();
                        var context = new ApplicationContext();
                        form.FormClosed += (s, e) => context.ExitThread();
                        Application.Run(context);
                    }) { IsBackground = true };
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.Start();
                    ready.Wait(10000);
                    if (error != null) throw error;
                    Thread.Sleep(300);
                }
                return form;
            }
        }

        public static void OnUi(Action action)
        {
            Form.Invoke(action);
        }

        public static T OnUi<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>A private member of the form, read on the UI thread.</summary>
        public static T Field<T>(string name)
        {
            return Field<T>(Form, name);
        }

        public static object Call(string name, params object[] args)
        {
            var method = typeof(FormWithTreeControl).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return OnUi(() => method.Invoke(Form, args));
        }

        /// <summary>A private member of a control or window, read on the UI thread.</summary>
        public static T Field<T>(object owner, string name)
        {
            var field = owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return OnUi(() => (T)field.GetValue(owner));
        }

        /// <summary>
        /// Queues a control's private Click handler on the UI thread without waiting, as a click
        /// does: a message box it opens does not hold up the test.
        /// </summary>
        public static void Click(object owner, string handler)
        {
            var method = owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            Form.BeginInvoke((Action)(() => method.Invoke(owner, new object[] { owner, EventArgs.Empty })));
        }

        /// <summary>The first open window of the type, once it shows.</summary>
        public static T Window<T>() where T : Form
        {
            T window = null;
            WaitFor(() => (window = Application.OpenForms.OfType<T>().FirstOrDefault()) != null);
            return window;
        }

        /// <summary>Waits for a message box (a window of the program under Mono), closes it and returns its text.</summary>
        public static string CloseMessageBox()
        {
            Form box = null;
            Assert.True(WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null));
            string text = Field<string>(box, "msgbox_text");
            OnUi(() => box.Close());
            return text;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revert, IntPtr time);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
        static readonly IntPtr display = XOpenDisplay(null);

        /// <summary>There is no window manager to activate a window: it is given the focus directly.</summary>
        public static bool Focus(Form window)
        {
            IntPtr handle = OnUi(() => window.Handle);
            return WaitFor(() =>
            {
                XSetInputFocus(display, handle, 2, IntPtr.Zero);
                XFlush(display);
                return !DesktopDialing.Win32.NativeMethods.IsOnDesktop();
            });
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 3000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (OnUi(condition)) return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }

    /// <summary>An update server on the loopback address, serving the given files at the NextGenIpAddress setting.</summary>
    public sealed class UpdateServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public UpdateServer(params string[] nameAndContent)
        {
            listener.Prefixes.Add("http://127.0.0.1:59342/");
            listener.Start();
            Properties.Settings.Default.NextGenIpAddress = "127.0.0.1:59342";
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        int i = Array.IndexOf(nameAndContent, context.Request.Url.AbsolutePath.TrimStart('/'));
                        byte[] body = i < 0 ? new byte[0] : Encoding.UTF8.GetBytes(nameAndContent[i + 1]);
                        context.Response.StatusCode = i < 0 ? 404 : 200;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
            Properties.Settings.Default.NextGenIpAddress = string.Empty;
        }
    }

    /// <summary>A telephony client speaking the framed protocol: [length][payload].</summary>
    public sealed class ApiClient : IDisposable
    {
        readonly TcpClient tcp;
        readonly NetworkStream stream;

        public ApiClient(int port = App.Port)
        {
            Assert.NotNull(App.Form);
            tcp = new TcpClient("127.0.0.1", port);
            stream = tcp.GetStream();
            stream.ReadTimeout = 3000;
        }

        public static byte[] Hex(string hex)
        {
            return hex.Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray();
        }

        public void Send(string hex)
        {
            byte[] payload = Hex(hex);
            byte[] frame = new[] { (byte)payload.Length }.Concat(payload).ToArray();
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>The payload of the next frame, or null when none comes in time.</summary>
        public byte[] Receive(int timeout = 3000)
        {
            stream.ReadTimeout = timeout;
            try
            {
                int length = stream.ReadByte();
                if (length < 0) return null;
                var payload = new byte[length];
                int read = 0;
                while (read < length) read += stream.Read(payload, read, length - read);
                return payload;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }

        public byte[] Request(string hex)
        {
            Send(hex);
            return Receive();
        }

        public void Dispose()
        {
            tcp.Close();
            App.WaitFor(() => FormWithTreeControl.getConnectedClients() == 0 ||
                              FormWithTreeControl.getClientList().ToArray().All(c => c.getTcpClient().Connected));
        }
    }
}
