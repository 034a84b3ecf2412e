using System;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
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
                    var ready = new ManualResetEventSlim();
                    Exception error = null;
                    var ui = new Thread(() =>
                    {
                        try { form = new FormWithTreeControl(); }
                        catch (Exception e) { error = e; ready.Set(); return; }
                        form.Load += (s, e) => ready.Set();
                        Application.Idle += (s, e) => ready.Set();
                        Application.Run(form);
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
            var field = typeof(FormWithTreeControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return OnUi(() => (T)field.GetValue(Form));
        }

        public static object Call(string name, params object[] args)
        {
            var method = typeof(FormWithTreeControl).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return OnUi(() => method.Invoke(Form, args));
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
                              FormWithTreeControl.getClientList().All(c => c.getTcpClient().Connected));
        }
    }
}
