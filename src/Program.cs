/*
 * Starts the desktop dialing tray application. It first migrates user settings when the stored
 * flag asks for it, then reads the logging settings, points the SmartInspect logger at a
 * daily-rotated local file or a TCP connection, and logs details of the machine. Main refuses to
 * start a second copy of the same executable in the same session, sends unhandled UI and non-UI
 * exceptions to handlers that log and exit, builds the main form and the update manager, and runs
 * the message loop. The first idle event after start-up unsubscribes itself and, if AutoUpdate is
 * set, starts an update check whose result UpdateManager_CheckCompleted handles. Each get/set pair
 * mirrors one user setting into a static field, and each setter saves the settings store at once.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics;
using System.Reflection;
using Gurock.SmartInspect;
using System.Threading;
using System.Linq;
using DesktopDialing.Update;
using DesktopDialing.Properties;
using System.IO;

namespace DesktopDialing
{
    /// <summary>
    /// Event data pairing a bool status with an int client id; both are set only by the
    /// constructor, because the property setters are private.
    /// </summary>
    public class HotKeyMonitorStatusArgs : EventArgs
    {
        public HotKeyMonitorStatusArgs(bool value, int clientid)
        {
            hotkeymonitorstatus = value;
            ConnectedCliendIdValue = clientid;
        }
        public bool hotkeymonitorstatus { get; private set; }
        public int ConnectedCliendIdValue { get; private set; }
    }
    /// <summary>
    /// Event data carrying one string, set only by the constructor.
    /// </summary>
    public class ServerUrlArgs : EventArgs
    {
        public ServerUrlArgs(string value)
        {
            server_url_string = value;
        }
        public string server_url_string { get; private set; }
    }
    static class Program
    {
        /// <summary>
        /// Held in a field so that Main can subscribe it and Application_Idle can remove the same
        /// handler, which makes the idle hook fire once.
        /// </summary>
        public static EventHandler IdleUpdater = new EventHandler(Application_Idle);
        /// <summary>
        /// Filled by createDefaultLogPath; InitLogging uses it only when the saved LogPath folder
        /// does not exist.
        /// </summary>
        public static string defaultLogPath;
        public static string LogPath;
        /// <summary>
        /// Each of these fields mirrors the user setting of the same name. A get method copies the
        /// stored value in, and a set method copies a new value out and saves it, so reading a
        /// field before its get method runs gives the type's default, false or null.
        /// </summary>
        public static bool EnableLog;
        public static bool LogTcp;
        public static bool LogLocal;
        public static string DefaultLogLevel;
        public static string LogLevel;
        public static bool MigrateSettings;

        /// <summary>
        /// Assigned in Main after the main form is built and before the message loop starts;
        /// Application_Idle and UpdateManager_CheckCompleted both dereference it.
        /// </summary>
        public static UpdateManager Update { get; set; }

        /// <summary>
        /// Copies the stored EnableLog setting into the field and logs it; InitLogging reads it
        /// first to decide whether any log connection is set up at all.
        /// </summary>
        public static void getEnableLog()
        {
            SiAuto.Main.EnterMethod("getEnableLog");
            try
            {
                EnableLog = Settings.Default.EnableLog;
                SiAuto.Main.LogBool("EnableLog", EnableLog);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("getEnableLog");
            }
        }
        /// <summary>
        /// Writes the field and the stored setting together and saves at once, so the value
        /// persists even if the application exits before anything else is saved; the value is
        /// logged in finally, so it is recorded even if Save throws.
        /// </summary>
        public static void setEnableLog(bool value)
        {
            SiAuto.Main.EnterMethod("setEnableLog");
            try
            {
                EnableLog = value;
                Settings.Default.EnableLog = EnableLog;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogBool("setEnableLog(value)", value);
                SiAuto.Main.LeaveMethod("setEnableLog");
            }

        }

        /// <summary>
        /// The field is logged in finally, so if reading the setting throws, the previous field
        /// value is what gets logged.
        /// </summary>
        public static void getLogTcp()
        {
            SiAuto.Main.EnterMethod("getLogTcp");
            try
            {
                LogTcp = Settings.Default.LogTcp;
            }
            finally
            {
                SiAuto.Main.LogBool("LogTcp", LogTcp);
                SiAuto.Main.LeaveMethod("getLogTcp");
            }
        }

        /// <summary>
        /// Same pattern as setEnableLog, for the TCP flag: update the field, store the setting,
        /// save immediately, then log the value.
        /// </summary>
        public static void setLogTcp(bool value)
        {
            SiAuto.Main.EnterMethod("setLogTcp");
            try
            {
                LogTcp = value;
                Settings.Default.LogTcp = LogTcp;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogBool("setLogTcp(value)", value);
                SiAuto.Main.LeaveMethod("setLogTcp");
            }
            
        }

        /// <summary>
        /// Reads the saved log folder; InitLogging then tests it with checkIfLogPathExists before
        /// using it.
        /// </summary>
        public static void getLogPath()
        {
            SiAuto.Main.EnterMethod("getLogPath");
            try
            {
                LogPath = Settings.Default.LogPath;
            }
            finally
            {
                SiAuto.Main.LogString("LogPath", LogPath);
                SiAuto.Main.LeaveMethod("getLogPath");
            }
        }

        public static void setLogPath(string value)
        {
            SiAuto.Main.EnterMethod("setLogPath");
            try
            {
                LogPath = value;
                Settings.Default.LogPath = LogPath;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogString("setLogPath(value)", value);
                SiAuto.Main.LeaveMethod("setLogPath");
            }

        }
        /// <summary>
        /// Tests the folder held in the LogPath field, not the stored setting, so getLogPath or
        /// setLogPath must run first. A null or empty path makes Directory.Exists return false,
        /// which sends InitLogging to the default folder.
        /// </summary>
        public static bool checkIfLogPathExists()
        {
            SiAuto.Main.EnterMethod("checkIfLogPathExists");
            try
            {
                if (!Directory.Exists(LogPath))
                {
                    SiAuto.Main.LogMessage("checkIfLogPathExists returned false");
                    return false;
                }
                else
                {
                    SiAuto.Main.LogMessage("checkIfLogPathExists returned true");
                    return true;
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("checkIfLogPathExists");
            }
        }

        /// <summary>
        /// Loads the local-file flag, which InitLogging checks before the TCP flag.
        /// </summary>
        public static void getLogLocal()
        {
            SiAuto.Main.EnterMethod("getLogLocal");
            try
            {
                LogLocal = Settings.Default.LogLocal;
            }
            finally
            {
                SiAuto.Main.LogBool("LogLocal", LogLocal);
                SiAuto.Main.LeaveMethod("getLogLocal");
            }
        }

        /// <summary>
        /// Same pattern as the other setters: field, stored setting, immediate save, then log in
        /// finally.
        /// </summary>
        public static void setLogLocal(bool value)
        {
            SiAuto.Main.EnterMethod("setLogLocal");
            try
            {
                LogLocal = value;
                Settings.Default.LogLocal = LogLocal;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogBool("setLogLocal(value)", value);
                SiAuto.Main.LeaveMethod("setLogLocal");
            }
        }
        /// <summary>
        /// Reads the string that EnableDisableSiAuto maps onto the logger's DefaultLevel.
        /// </summary>
        public static void getDeFaultLogLevel()
        {
            SiAuto.Main.EnterMethod("getDeFaultLogLevel");
            try
            {
                DefaultLogLevel = Settings.Default.DefaultLogLevel;

            }
            finally
            {
                SiAuto.Main.LogString("DefaultLogLevel", DefaultLogLevel);
                SiAuto.Main.LeaveMethod("getDeFaultLogLevel");
            }
        }
        /// <summary>
        /// Stores the default level as a string; only the exact values Debug, Verbose, Message,
        /// Warning and Error have any effect in EnableDisableSiAuto.
        /// </summary>
        public static void setDefaultLogLevel(string value)
        {
            SiAuto.Main.EnterMethod("setDefaultLogLevel");
            try
            {
                DefaultLogLevel = value;
                Settings.Default.DefaultLogLevel = DefaultLogLevel;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogString("setDefaultLogLevel(value)", value);
                SiAuto.Main.LeaveMethod("setDefaultLogLevel");
            }
                
        }
        /// <summary>
        /// LogLevel is read in two places: setLocalConnectionString picks the file size limit from
        /// it, and EnableDisableSiAuto maps it to the logger's Level.
        /// </summary>
        public static void getLogLevel()
        {
            SiAuto.Main.EnterMethod("getLogLevel");
            try
            {
                LogLevel = Settings.Default.LogLevel;
            }
            finally
            {
                SiAuto.Main.LogString("LogLevel", LogLevel);
                SiAuto.Main.LeaveMethod("getLogLevel");
            }
        }
        /// <summary>
        /// Saves the string as is; a value outside the five names maps to no Level and gives the
        /// 25MB file limit.
        /// </summary>
        public static void setLogLevel(string value)
        {
            SiAuto.Main.EnterMethod("setLogLevel");
            try
            {
                LogLevel = value;
                Settings.Default.LogLevel = LogLevel;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogString("setLogLevel(value)", value);
                SiAuto.Main.LeaveMethod("setLogLevel");
            }
        }
        /// <summary>
        /// Loads the flag that tells DoMigrate whether to carry settings over from a previous
        /// version.
        /// </summary>
        public static void getMigrateSettings()
        {
            SiAuto.Main.EnterMethod("getMigrateSettings");
            try
            {
                MigrateSettings = Settings.Default.MigrateSettings;
                SiAuto.Main.LogBool("MigrateSettings", MigrateSettings);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("getMigrateSettings");
            }
        }
        /// <summary>
        /// Clearing this flag is what stops DoMigrate from running the upgrade again on the next
        /// start.
        /// </summary>
        public static void setMigrateSettings(bool value)
        {
            SiAuto.Main.EnterMethod("setMigrateSettings");
            try
            {
                MigrateSettings = value;
                Settings.Default.MigrateSettings = MigrateSettings;
                Settings.Default.Save();
            }
            finally
            {
                SiAuto.Main.LogBool("setMigrateSettings(value)", value);
                SiAuto.Main.LeaveMethod("MigrateSettings");
            }
        }
        /// <summary>
        /// Runs before InitLogging, so its log calls happen before any connection from the settings
        /// is configured. When the flag is set, Upgrade carries over the previous version's user
        /// settings, and Reload and Save refresh and persist them.
        /// </summary>
        public static void DoMigrate()
        {
            getMigrateSettings();
            if (MigrateSettings)
            {
                try { 
                    Settings.Default.Upgrade();
                    Settings.Default.Reload();
                    Settings.Default.Save();
                    }
                catch (Exception e)
                {
                    SiAuto.Main.LogException(e);  
                }
                finally
                     { 
                       // Clearing the flag in finally means a failed upgrade is logged once and
                       // not retried on later starts.
                       setMigrateSettings(false);  
                     }
            }
        }
        /// <summary>
        /// Windows Forms needs the UI thread to be single-threaded apartment for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        static void Main()
        {
            // Migration runs first, so that InitLogging reads the upgraded logging settings rather
            // than the new version's defaults.
            DoMigrate();
            // Init the logging
            InitLogging();
            SiAuto.Main.AddCheckpoint("DesktopDialing Init", "DesktopDialing has started!");
            // List details about running computer.
            SiAuto.Main.LogSystem();
            // These two write only at Verbose level, so they produce nothing when the configured
            // Level is above Verbose.
            ListInputLanguages();
            getThreadPoolInfo();
            // Enable the operating system to handle particular features
            // that are defined by the looks schema
            Application.EnableVisualStyles();

            // Set compatibility rendering text for GDI in controls
            Application.SetCompatibleTextRenderingDefault(false);
            // Paired with LeaveProcess in finally, so the log shows Main ending even when it
            // returns early because of a second instance.
            SiAuto.Main.EnterProcess(Level.Verbose, "Main");
            try
            {

                // check if this is the only running instance
                Process process = RunningInstance();
                // A non-null result means another copy of the same executable runs in this
                // session, so this copy quits before creating any form.
                if (process != null)
                {
                    // Logging
                    SiAuto.Main.LogMessage("Another instance of DesktopDialing is already running.");
                    Application.Exit();
                    return;
                }
                // Add the event handler for handling UI thread exceptions to the event.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(MainForm_UIThreadException);
                // Set the unhandled exception mode to force all Windows Forms errors to go through our handler.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // Add the event handler for handling non-UI thread exceptions to the event. 
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                // Enable the operating system to handle particular features
                // that are defined by the looks schema
                Application.EnableVisualStyles();

                // Set compatibility rendering text for GDI in controls
                Application.SetCompatibleTextRenderingDefault(false);
                // Run MainForm on the UI thread
                FormWithTreeControl MainForm = new FormWithTreeControl();
                // Hooked before the loop starts, so the update check runs once the loop first goes
                // idle, after the UI is up, rather than during form construction.
                Application.Idle += IdleUpdater;
                // UpdateManager receives the main form; Update must be assigned here, before
                // Application.Run, because Application_Idle uses it.
                Update = new UpdateManager(MainForm);

                // Mono fires the UI thread's timers only while the loop's main form is loaded, and this
                // one stays hidden until Settings...: the loop runs without a main form and ends when
                // the form closes, as Application.Run(MainForm) does.
                ApplicationContext context = new ApplicationContext();
                MainForm.FormClosed += (s, e) => context.ExitThread();
                Application.Run(context);
                // Windows disposes the main form when Application.Run returns, and the tray icon with
                // it; Mono does not, and the icon's finalizer then runs after the display is gone.
                MainForm.Dispose();
            }
            finally
            {
                SiAuto.Main.LeaveProcess(Level.Verbose, "Main");
            }
        }


        /// <summary>
        /// Runs on the first idle event only; it removes itself before doing anything else, because
        /// Idle fires every time the message queue empties.
        /// </summary>
        static void Application_Idle(object sender, EventArgs e)
        {
            SiAuto.Main.EnterMethod("Application_Idle");
            try
            {
                SiAuto.Main.LogSeparator(Level.Verbose);
                SiAuto.Main.LogMessage("Update");
                SiAuto.Main.LogSeparator(Level.Verbose);
                SiAuto.Main.LogMessage("Application_Idle, DesktopDialing will check for AutoUpdate Flag");
                // Stop observing the idle event.
                Application.Idle -= Program.IdleUpdater;
                // Attached even when AutoUpdate is off, so any later check on Update also reports
                // through UpdateManager_CheckCompleted; since this method runs once, the handler
                // is attached only once.
                Update.UpdateCheckCompleted += UpdateManager_CheckCompleted;
                if (Settings.Default.AutoUpdate)
                {
                    SiAuto.Main.LogBool(Level.Verbose, "AutoUpdate", Settings.Default.AutoUpdate);
                    SiAuto.Main.LogMessage("DesktopDialing will check for Update");
                    Update.CheckForUpdate();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("Application_Idle");
            }
        }
        /// <summary>
        /// A successful check with Information leads to ConfirmAndInstall for a newer version or
        /// DisplayInfo otherwise, and isManualUpdate is reset to false in both cases. A failed
        /// check, or a successful one without Information, logs e.Error and calls DisplayError
        /// instead.
        /// </summary>
        static void UpdateManager_CheckCompleted(object sender, UpdateCheckCompletedEventArgs e)
        {
            SiAuto.Main.EnterMethod("UpdateManager_CheckCompleted");
            try
            {
                if (e.Success && e.Information != null)
                {
                    if (e.Information.IsNewVersion)
                    {
                        Update.ConfirmAndInstall();
                        Update.isManualUpdate = false;
                    }
                    else if (!e.Information.IsNewVersion)
                    {
                        Update.DisplayInfo();
                        Update.isManualUpdate = false;
                    }
                }
                else
                {
                    SiAuto.Main.LogMessage("Failed to check for updates.");
                    SiAuto.Main.LogException(e.Error);
                    Update.DisplayError();
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("UpdateManager_CheckCompleted");
            }
        }
        /// <summary>
        /// Returns another process that has the same process name, runs in the same session and
        /// whose main module file matches this assembly's location, or null when none qualifies.
        /// Comparing sessions lets other users logged on to the same machine run their own copy.
        /// </summary>
        static Process RunningInstance()
        {
            SiAuto.Main.EnterMethod("RunningInstance");
            try
            {
                Process current = Process.GetCurrentProcess();
                int currentProcessSessionID = Process.GetCurrentProcess().SessionId;
                SiAuto.Main.LogInt(Level.Verbose, "currentProcessSessionID", currentProcessSessionID);
                Process[] processes = Process.GetProcessesByName(current.ProcessName);
                SiAuto.Main.LogInt(Level.Verbose, "AllRunningProcesses", processes.Count());
                // Loop through the running processes in with the same name
                foreach (Process process in processes)
                {
                    // Ignore the current process
                    if (process.Id != current.Id)
                    {
                        if (currentProcessSessionID == process.SessionId)
                        {
                            SiAuto.Main.LogInt(Level.Verbose, "process.Id", process.Id);
                            SiAuto.Main.LogInt(Level.Verbose, "current.Id", current.Id);
                            SiAuto.Main.LogInt(Level.Verbose, "currentProcessSessionID", currentProcessSessionID);
                            SiAuto.Main.LogInt(Level.Verbose, "process.SessionId", process.SessionId);
                            // Make sure that the process is running from the exe file.
                            if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                            {
                                // Return the other process instance.  
                                SiAuto.Main.LogMessage("Return the other process");
                                return process;
                            }
                        }
                    }
                }
                // No other running instance was found
                return null;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RunningInstance");
            }
        }  
        /// <summary>
        /// Receives exceptions thrown on the UI thread, because Main sets
        /// UnhandledExceptionMode.CatchException. It logs the system details and the exception,
        /// then exits; if logging itself throws, the inner block logs that exception instead and
        /// still exits from finally.
        /// </summary>
        private static void MainForm_UIThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            try
            {
                SiAuto.Main.LogSystem();
                SiAuto.Main.LogException(t.Exception);
                Application.Exit();
            }
            catch (Exception ex)
            {
                try
                {
                    SiAuto.Main.LogSystem();
                    SiAuto.Main.LogException(ex);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }
        /// <summary>
        /// Receives exceptions that no code caught on non-UI threads. If the cast of
        /// ExceptionObject or the logging throws, the catch logs the new exception and still calls
        /// Application.Exit from finally.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                SiAuto.Main.LogSystem();
                Exception ex = (Exception)e.ExceptionObject;
                SiAuto.Main.LogException(ex);
                Application.Exit();
            }
            catch (Exception exc)
            {
                try
                {
                    SiAuto.Main.LogSystem();
                    SiAuto.Main.LogException(exc);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }
        /// <summary>
        /// Creates the folder if it is missing. Any failure, such as a path the user may not write
        /// to, is logged and swallowed, so the caller gets no signal and InitLogging still points
        /// the log file at that folder.
        /// </summary>
        static void CreateUserDirectory(string path)
        {
            SiAuto.Main.EnterMethod("CreateUserDirectory");
            try
            {
                if (!Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return;
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("CreateUserDirectory");
            }
        }
        /// <summary>
        /// Sets up logging from the settings. Nothing is connected unless EnableLog is set, and
        /// LogLocal wins over LogTcp when both are true. Both branches call
        /// EnableDisableSiAuto(true) after Connections is set, so the logger is enabled with its
        /// target and levels in place.
        /// </summary>
        static void InitLogging()
        {
            SiAuto.Main.EnterMethod("InitLogging");
            try
            {
                // All five settings are loaded before the branch, because setLocalConnectionString
                // and EnableDisableSiAuto read the LogLevel and DefaultLogLevel fields.
                getEnableLog();
                getLogLocal();
                getLogTcp();
                getDeFaultLogLevel();
                getLogLevel();
                
                if (EnableLog)
                {
                        if (LogLocal)
                        {
                             // The default path is computed on every start but used only when the
                             // saved folder is missing; in that case it is created and saved as
                             // the new LogPath, so later starts use it directly.
                             createDefaultLogPath();
                             getLogPath();
                             if(!checkIfLogPathExists()){
                                 CreateUserDirectory(defaultLogPath);
                                 LogPath = defaultLogPath;
                                 setLogPath(LogPath);
                             }
                             EnableSiAutoLocal(LogPath);
                             EnableDisableSiAuto(true);
                        }
                    else if(LogTcp)
                    {
                        EnableSiAutoTcp();
                        EnableDisableSiAuto(true);
                    }
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("InitLogging");
            }
        }
        /// <summary>
        /// Sets defaultLogPath to the current user's roaming ApplicationData folder followed by a
        /// backslash and the product name; it does not create the folder.
        /// </summary>
        public static void createDefaultLogPath()
        {
            SiAuto.Main.EnterMethod("createDefaultLogPath");
            try
            {
                string myProductName = ApplicationDetails.ProductName;
                string storepath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                defaultLogPath =System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                                +"\\" + myProductName;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("createDefaultLogPath");
            }
        }
        /// <summary>
        /// Builds a SmartInspect file connection string for log.sil inside path, with append=true,
        /// rotate=daily and maxparts=2, and a maxsize chosen by LogLevel: Debug 25MB, Verbose 20MB,
        /// Message 10MB, Warning and Error 5MB, and 25MB for any other or null value. Matching is
        /// exact, so "debug" also gets 25MB. For example, with LogLevel "Message" and path C:\Logs
        /// the result names C:\Logs\log.sil with maxsize=10MB.
        /// </summary>
        public static string setLocalConnectionString(string path){
            SiAuto.Main.EnterMethod("setLocalConnectionString");
            try
            {
                string LogFileString = string.Empty;
                if (LogLevel == "Debug"){
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=25MB , maxparts=2)", path);
                }else if (LogLevel == "Verbose"){
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=20MB , maxparts=2)", path);
                }else if (LogLevel == "Message"){
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=10MB , maxparts=2)", path);
                }else if (LogLevel == "Warning"){
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=5MB , maxparts=2)", path);
                }else if (LogLevel == "Error"){
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=5MB , maxparts=2)", path);
                }else{
                    LogFileString = string.Format(@"file(filename={0}\log.sil, append=true, rotate=daily, maxsize=25MB , maxparts=2)", path);
                }
                return LogFileString;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("setLocalConnectionString");
            }
        }
        /// <summary>
        /// The parameter hides the LogPath field of the same name. LogLevel must already be loaded,
        /// because the size limit in the connection string depends on it.
        /// </summary>
        public static void EnableSiAutoLocal(string LogPath)
        {
            SiAuto.Main.EnterMethod("EnableSiAutoLocal");
            try
            {
                SiAuto.Si.Connections = setLocalConnectionString(LogPath);
            }
            finally
            {
                SiAuto.Main.LogString(Level.Debug, "LogPath", LogPath);
                SiAuto.Main.LeaveMethod("EnableSiAutoLocal");
            }
        }
        /// <summary>
        /// Replaces any existing connection with a TCP connection that gives no options, so the
        /// library's defaults apply.
        /// </summary>
        public static void EnableSiAutoTcp()
        {
            SiAuto.Main.EnterMethod("EnableSiAutoTcp");
            try
            {
                SiAuto.Si.Connections = @"tcp()";
            }
            finally
            {
                SiAuto.Main.LeaveMethod("EnableSiAutoTcp");
            }
        }
        /// <summary>
        /// Sets Enabled, then maps the DefaultLogLevel and LogLevel strings onto the logger's
        /// DefaultLevel and Level. Matching is exact and case-sensitive, so an unrecognised or null
        /// string leaves that level unchanged. Passing false still applies both levels.
        /// </summary>
        public static void EnableDisableSiAuto(bool value)
        {
            SiAuto.Main.EnterMethod("EnableDisableSiAuto");
            try
            {
                SiAuto.Main.LogBool(Level.Debug, "SiAuto.Si.Enabled", value);
                SiAuto.Si.Enabled = value;
                // The global log level and the global log level defines the message loglevel that will be logged
                if (DefaultLogLevel == "Debug")
                {
                    setGurockDefaultLogLevel(Level.Debug);
                }
                else if (DefaultLogLevel == "Verbose")
                {
                    setGurockDefaultLogLevel(Level.Verbose);
                }
                else if (DefaultLogLevel == "Message")
                {
                    setGurockDefaultLogLevel(Level.Message);
                }
                else if (DefaultLogLevel == "Warning")
                {
                    setGurockDefaultLogLevel(Level.Warning);
                }
                else if (DefaultLogLevel == "Error")
                {
                    setGurockDefaultLogLevel(Level.Error);
                }
                if (LogLevel == "Debug")
                {
                    setGurockLogLevel(Level.Debug);
                }
                else if (LogLevel == "Verbose")
                {
                    setGurockLogLevel(Level.Verbose);
                }
                else if (LogLevel == "Message")
                {
                    setGurockLogLevel(Level.Message);
                }
                else if (LogLevel == "Warning")
                {
                    setGurockLogLevel(Level.Warning);
                }
                else if (LogLevel == "Error")
                {
                    setGurockLogLevel(Level.Error);
                }
            }
            finally
            {
                SiAuto.Main.LeaveMethod("EnableDisableSiAuto");
            }
        }
        /// <summary>
        /// Replaces the whole connection string with a file connection that sets only daily
        /// rotation, dropping any filename or size options set earlier.
        /// </summary>
        private static void LogRotateDaily()
        {
            SiAuto.Main.EnterMethod("LogRotateDaily");
            try
            {
                string tcp = @"file(rotate=daily)";
                SiAuto.Si.Connections = tcp;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("LogRotateDaily");
            }
        }

        /// <summary>
        /// Like LogRotateDaily, but with hourly rotation; it also overwrites every option set
        /// earlier.
        /// </summary>
        private static void LogRotateHourly()
        {
            
            SiAuto.Main.EnterMethod("LogRotateHourly");
            try
            {
                string tcp = @"file(rotate=hourly)";
                SiAuto.Si.Connections = tcp;
            }
            finally
            {
                SiAuto.Main.LeaveMethod("LogRotateHourly");
            }
        }
        /// <summary>
        /// Sets the level SmartInspect gives to log calls that pass no explicit level.
        /// </summary>
        public static void setGurockDefaultLogLevel(Level level)
        {
           SiAuto.Si.DefaultLevel = level;
        }
        /// <summary>
        /// Sets the threshold below which SmartInspect discards log entries.
        /// </summary>
        public static void setGurockLogLevel(Level level)
        {
            SiAuto.Si.Level = level;
        }
        /// <summary>
        /// Logs each installed input language and then the current one as layout name, a
        /// non-breaking space and the culture in brackets, all at Verbose level.
        /// </summary>
        private static void ListInputLanguages()
        {
            SiAuto.Main.EnterMethod("ListInputLanguages");
            try
            {
                string LayoutNameAndCulture;
                foreach (InputLanguage Item in InputLanguage.InstalledInputLanguages)
                {
                    LayoutNameAndCulture = Item.LayoutName + "\u00A0[" + Item.Culture + "]";
                    SiAuto.Main.LogString(Level.Verbose, "Installed Input Language", LayoutNameAndCulture);
                }
                LayoutNameAndCulture = Application.CurrentInputLanguage.LayoutName + "\u00A0[" + Application.CurrentInputLanguage.Culture + "]";
                SiAuto.Main.LogString(Level.Verbose, "Application current Input Language", LayoutNameAndCulture);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("ListInputLanguages");
            }
        }

        /// <summary>
        /// Logs the pool's maximum thread counts and then its currently available ones. The same
        /// two variables are reused for the second call, so after it they hold available counts,
        /// not maximums.
        /// </summary>
        public static void getThreadPoolInfo()
        {
            SiAuto.Main.EnterMethod("getThreadPoolInfo");
            try
            {
                int maxWorkThreads, maxPortThreads;
                ThreadPool.GetMaxThreads(out maxWorkThreads, out maxPortThreads);
                SiAuto.Main.LogInt(Level.Verbose, "Maximum worker threads", maxWorkThreads);
                SiAuto.Main.LogInt(Level.Verbose, "Maximum completion port threads", maxPortThreads);
                ThreadPool.GetAvailableThreads(out maxWorkThreads, out maxPortThreads);
                SiAuto.Main.LogInt(Level.Verbose, "Available worker threads", maxWorkThreads);
                SiAuto.Main.LogInt(Level.Verbose, "Available completion port threads", maxPortThreads);
            }
            finally
            {
                SiAuto.Main.LeaveMethod("getThreadPoolInfo");
            }
        }
    }
}
