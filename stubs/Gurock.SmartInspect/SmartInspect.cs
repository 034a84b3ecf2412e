// Stand-in for the Gurock SmartInspect logging library, which no package registry serves.
// Written from Desktop Dialing's own calls: only the members the program uses. While enabled,
// each call at or above Level becomes one text line (time, level, thread, title, value),
// appended to the file named by file(filename=...) in Connections, or sent by tcp() to a
// listener on 127.0.0.1:TcpPort when one accepts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Gurock.SmartInspect
{
    public enum Level { Debug, Verbose, Message, Warning, Error }

    public class SmartInspect
    {
        public const int TcpPort = 59231;
        readonly object sync = new object();
        string connections = string.Empty;
        string fileName;
        bool tcp;
        TcpClient tcpClient;

        public bool Enabled { get; set; }
        public Level Level { get; set; } = Level.Debug;
        public Level DefaultLevel { get; set; } = Level.Message;

        public string Connections
        {
            get { return connections; }
            set
            {
                lock (sync)
                {
                    connections = value ?? string.Empty;
                    Match file = Regex.Match(connections, @"file\((?:.*?[(,]\s*)?filename=([^,)]*)");
                    fileName = file.Success ? file.Groups[1].Value.Trim() : null;
                    tcp = connections.Contains("tcp(");
                    tcpClient?.Close();
                    tcpClient = null;
                }
            }
        }

        internal void Write(Level level, string title, string value)
        {
            if (!Enabled || level < Level)
                return;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}\t{4}", DateTime.Now, level,
                Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString(), title, value);
            lock (sync)
            {
                try
                {
                    if (fileName != null)
                        File.AppendAllText(fileName, line + Environment.NewLine);
                    if (tcp)
                    {
                        if (tcpClient == null)
                            tcpClient = new TcpClient("127.0.0.1", TcpPort);
                        byte[] data = Encoding.UTF8.GetBytes(line + "\n");
                        tcpClient.GetStream().Write(data, 0, data.Length);
                    }
                }
                catch (Exception)
                {
                    // A missing folder or an absent listener must not break the program: the line is dropped.
                    tcpClient?.Close();
                    tcpClient = null;
                }
            }
        }
    }

    public class Session
    {
        readonly SmartInspect parent;
        readonly Dictionary<string, int> checkpoints = new Dictionary<string, int>();

        public Session(SmartInspect parent) { this.parent = parent; }

        Level Default { get { return parent.DefaultLevel; } }

        public void EnterMethod(string name) { parent.Write(Default, "Enter method", name); }
        public void EnterMethod(object instance, string name) { parent.Write(Default, "Enter method", instance.GetType().Name + "." + name); }
        public void LeaveMethod(string name) { parent.Write(Default, "Leave method", name); }
        public void LeaveMethod(object instance, string name) { parent.Write(Default, "Leave method", instance.GetType().Name + "." + name); }
        public void EnterThread(Level level, string name) { parent.Write(level, "Enter thread", name); }
        public void EnterThread(Level level, string format, params object[] args) { parent.Write(level, "Enter thread", string.Format(format, args)); }
        public void LeaveThread(string name) { parent.Write(Default, "Leave thread", name); }
        public void LeaveThread(Level level, string name) { parent.Write(level, "Leave thread", name); }
        public void LeaveThread(Level level, string format, params object[] args) { parent.Write(level, "Leave thread", string.Format(format, args)); }
        public void EnterProcess(Level level, string name) { parent.Write(level, "Enter process", name); }
        public void LeaveProcess(Level level, string name) { parent.Write(level, "Leave process", name); }

        public void LogMessage(string format, params object[] args)
        {
            parent.Write(Default, "Message", args.Length == 0 ? format : string.Format(format, args));
        }
        public void LogString(string title, string value) { LogString(Default, title, value); }
        public void LogString(Level level, string title, string value) { parent.Write(level, title, value); }
        public void LogBool(string title, bool value) { LogBool(Default, title, value); }
        public void LogBool(Level level, string title, bool value) { parent.Write(level, title, value.ToString()); }
        public void LogInt(string title, int value) { LogInt(Default, title, value); }
        public void LogInt(Level level, string title, int value) { parent.Write(level, title, value.ToString()); }
        public void LogByte(Level level, string title, byte value) { parent.Write(level, title, "0x" + value.ToString("X2")); }
        public void LogBinary(Level level, string title, byte[] value)
        {
            parent.Write(level, title, value == null ? "<null>" : BitConverter.ToString(value).Replace('-', ' '));
        }
        public void LogObject(Level level, string title, object value) { parent.Write(level, title, value == null ? "<null>" : value.ToString()); }
        public void LogException(Exception e) { parent.Write(Level.Error, "Exception", e == null ? "<null>" : e.ToString()); }
        public void LogSeparator(Level level) { parent.Write(level, "Separator", new string('-', 40)); }

        public void LogSystem()
        {
            parent.Write(Default, "Operating system", Environment.OSVersion.ToString());
            parent.Write(Default, "Runtime", Environment.Version + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : ""));
            parent.Write(Default, "Machine", Environment.MachineName + ", " + Environment.ProcessorCount + " processors, " + (Environment.Is64BitProcess ? "64" : "32") + "-bit process");
            parent.Write(Default, "User", Environment.UserName);
        }

        public void AddCheckpoint(string name, string details)
        {
            int count;
            lock (checkpoints)
            {
                checkpoints.TryGetValue(name, out count);
                checkpoints[name] = ++count;
            }
            parent.Write(Default, "Checkpoint #" + count + " " + name, details);
        }
        public void ResetCheckpoint(string name)
        {
            lock (checkpoints)
                checkpoints.Remove(name);
        }
    }

    public static class SiAuto
    {
        public static readonly SmartInspect Si = new SmartInspect();
        public static readonly Session Main = new Session(Si);
    }
}
