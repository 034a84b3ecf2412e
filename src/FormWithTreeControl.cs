/*
 * Runs as a hidden tray application: the constructor builds the settings pages, registers for
 * clipboard change notices, starts the server and attaches global keyboard and mouse hooks. Server
 * events are queued onto the form's thread with BeginInvoke. There they keep the static ClientList
 * and the per-client combination controls in step and refresh the Diagnostics and Clients
 * Configuration pages. SetVisibleCore keeps the window hidden, and a user close only hides it,
 * while other closes turn the hooks and tray icon off. Key-up events clear the key-down flags that
 * the key-down handler sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsInput;
using WindowsInput.Native;

using System.Collections.Generic;
using System.Linq;
using Gurock.SmartInspect;
using DesktopDialing.Gui_Forms;
using DesktopDialing.Win32;
using MouseKeyboardActivityMonitor;
using MouseKeyboardActivityMonitor.WinApi;

namespace DesktopDialing
{
    public partial class FormWithTreeControl : Form
    {

        private delegate int getHandleDelegate();

        private static readonly Object SendInputLockObject = new Object();

        /// <summary>
        /// Copied from Server.TcpPort once, when the type is initialised; a later change to
        /// Server.TcpPort is not seen here.
        /// </summary>
        public static int serverport = Server.TcpPort;

        private System.ComponentModel.IContainer components;
        private TreeView myTreeView;
        private ImageList treeImageList;
        private Panel MainPanel;
        private NotifyIcon mynotifyicon;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem checkAtStartupToolStripMenuItem;
        private ToolStripMenuItem changeConfigToolStripMenuItem;
        private ToolStripMenuItem interceptKeyToolStripMenuItem;
        private ToolStripMenuItem interceptAltToolStripMenuItem;
        private ToolStripMenuItem sendKeyAfterToolStripMenuItem;
        private ToolStripMenuItem interceptMouseToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripTextBox toolStripTextBoxDelay;
        private System.ComponentModel.BackgroundWorker sendTextWorker;
        private System.ComponentModel.BackgroundWorker SendKeyAfterWorker2;
        private System.ComponentModel.BackgroundWorker sendCommandWorker;

        // The window stays hidden until Settings... is clicked, and the user's closing it only hides
        // it until Exit sets mAllowClose.
        private bool mAllowVisible;
        private bool mAllowClose;
        private bool mLoadFired;
        /// <summary>
        /// Starts as the saved KeyAfterDelay setting in text form, read once when the form is
        /// constructed.
        /// </summary>
        private string LastValidText = DesktopDialing.Properties.Settings.Default.KeyAfterDelay.ToString();

        private readonly Server server = new Server();
        /// <summary>
        /// Both listeners use GlobalHooker, so they see input bound for any application. They run
        /// from the end of the constructor until FormClosing turns them off.
        /// </summary>
        private readonly KeyboardHookListener keyboardListener = new KeyboardHookListener(new GlobalHooker());
        private readonly MouseHookListener mouseListener = new MouseHookListener(new GlobalHooker());
        /// <summary>
        /// Set by the key-down handler and cleared by HookManager_KeyUp, like the key1 and key2
        /// flags.
        /// </summary>
        private bool isKey3down;
        private bool leftMouseDown;
        private bool rightMouseDown;
        private bool middleMouseDown;

        private AboutBox _aboutBox;
        private ClipboardControl _clipboardControl;
        private LoggerSettingsControl _loggerSettings;
        private AboutControl _aboutControl;
        internal UpdateSettingsControl _updateSettings;
        internal DiagnosticsControl _diagnostics;

        // Make Call: the simulated copy sets sendinputfired, the clipboard change is captured by
        // myClipMonitor3 and the captured text is sent by sendTextWorker.
        internal clipMonitor3 myClipMonitor3;
        internal bool sendinputfired;
        private int Client_Number;
        internal uint cur_sequence;
        internal uint prev_sequence;
        private IntPtr _ClipboardOwner;
        private IntPtr _ClipboardViewerNext;
        private bool _firstUse;
        private bool clipboardViewerRegistered;
        private string clipboardCapture;

        public event EventHandler onDisableMonitorFromKeyAfter;
        public event EventHandler onEnableMonitorFromKeyAfter;

        /// <summary>
        /// The order of steps matters. The pages exist before showPage and RegisterClipboardViewer
        /// use them. Reading Handle in RegisterClipboardViewer creates the window handle that
        /// BeginInvoke in OnUiThread needs. Every server handler is attached before server.Run, and
        /// the hooks are enabled last, once the Hook Settings page they read exists.
        /// </summary>
        public FormWithTreeControl()
        {
            InitializeComponent();
            // Windows' NotifyIcon(IContainer) adds itself to the container, so that Dispose takes the
            // tray icon down; Mono's does not.
            components.Add(mynotifyicon);
            aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
            checkForUpdatesToolStripMenuItem.Click += checkForUpdatesToolStripMenuItem_Click;
            checkAtStartupToolStripMenuItem.Click += checkAtStartupToolStripMenuItem_Click;
            interceptKeyToolStripMenuItem.Click += interceptKeyToolStripMenuItem_Click;
            interceptAltToolStripMenuItem.Click += interceptAltToolStripMenuItem_Click;
            sendKeyAfterToolStripMenuItem.Click += sendKeyAfterToolStripMenuItem_Click;
            interceptMouseToolStripMenuItem.Click += interceptMouseToolStripMenuItem_Click;
            settingsToolStripMenuItem.Click += settingsToolStripMenuItem_Click;
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            MainPanel.AutoScroll = true;

            // The pages are created at start: the hooks read the Hook Settings page and the
            // clipboard monitor writes to the Diagnostics page while the window is hidden.
            _clientsConfiguration = new ClientsConfigurationControl();
            _clipboardControl = new ClipboardControl();
            _loggerSettings = new LoggerSettingsControl();
            _diagnostics = new DiagnosticsControl { connectedClientList = new List<diagClientConfig>() };
            _updateSettings = new UpdateSettingsControl();
            _aboutControl = new AboutControl();
            _aboutBox = new AboutBox();
            _aboutBox.loglevelAbout_changed += _loggerSettings.Logger_loglevelchanged_Handler;
            _loggerSettings.loglevelLogger_changed += _aboutBox.AboutBox_loglevelchanged_Handler;
            _clipboardControl.onEnableMonitorButton_Click += (s, e) => RegisterClipboardViewer();
            _clipboardControl.onDisableMonitorButton_Click += (s, e) => UnregisterClipboardViewer();
            showPage(_clientsConfiguration);

            myClipMonitor3 = new clipMonitor3(this);
            // The value carried by the monitor's event is what sendTextWorker_DoWork receives as
            // its argument.
            myClipMonitor3.runSendTextWorker += (s, e) => sendTextWorker.RunWorkerAsync(e.intvalue);
            RegisterClipboardViewer();

            // OnUiThread queues each handler on the form's thread, so ClientList,
            // clientcombusercontrols2 and the controls are changed only there, in the order the
            // events were queued.
            server.connectedclient_server += (s, e) => OnUiThread(() => clientConnected(e.ConnectedClientIdValue));
            server.disconnectedclient_server += (s, e) => OnUiThread(() => clientDisconnected(e.DisconnectedCliendIdValue));
            server.MakeCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.MAKE_CALL));
            server.ClearConnectionSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.CLEAR_CONNECTION));
            server.DeflectCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.DEFLECT_CALL));
            server.HoldCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.HOLD_CALL));
            server.AnswerCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.ANSWER_CALL));
            server.RetrieveCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.RETRIEVE_CALL));
            server.TransferCallSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.TRANSFER_CALL));
            server.CancelActionSet_Server += (s, e) => OnUiThread(() => actionSet(e.ConnectedClientIdValue, ActionIdentifier.CANCEL));
            server.MakeCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.MAKE_CALL));
            server.ClearConnectionDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.CLEAR_CONNECTION));
            server.DeflectCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.DEFLECT_CALL));
            server.HoldCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.HOLD_CALL));
            server.AnswerCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.ANSWER_CALL));
            server.RetrieveCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.RETRIEVE_CALL));
            server.TransferCallDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.TRANSFER_CALL));
            server.CancelActionDelete_Server += (s, e) => OnUiThread(() => actionDeleted(e.ConnectedClientIdValue, ActionIdentifier.CANCEL));
            // The null-conditional call ignores a status for a client ID that has no combination
            // control.
            server.HotKeyMonitorStatus_Server += (s, e) => OnUiThread(() => findClientCombination(e.ConnectedCliendIdValue)?.setHotKeyMonitor(e.hotkeymonitorstatus));
            server.ServerUrlSet_Server += (s, e) => OnUiThread(() => _updateSettings.updatetheNextGenIpAddressLabel(e.server_url_string));
            server.Run();

            keyboardListener.KeyDown += HookManager_KeyDown;
            keyboardListener.KeyUp += HookManager_KeyUp;
            mouseListener.MouseDownExt += HookManager_MouseDown;
            keyboardListener.Enabled = true;
            mouseListener.Enabled = true;
        }

        /// <summary>
        /// While mAllowVisible is false, every request to show becomes a request to hide. The
        /// handle is still created, so clipboard messages and BeginInvoke work while the window
        /// stays hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!mAllowVisible)
            {
                value = false;
                if (!IsHandleCreated)
                {
                    CreateHandle();
                }
            }
            base.SetVisibleCore(value);
        }

        private void FormWithTreeControl_Load(object sender, EventArgs e)
        {
            SiAuto.Main.LogBool("FormWithTreeControl_Load mLoadFired", mLoadFired);
        }

        /// <summary>
        /// While mAllowClose is false, a user close is cancelled and turned into Hide. Any other
        /// close reason, or a close after mAllowClose is set, goes ahead: the hooks are disabled
        /// and the tray icon is hidden.
        /// </summary>
        private void FormWithTreeControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!mAllowClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                return;
            }
            keyboardListener.Enabled = false;
            mouseListener.Enabled = false;
            mynotifyicon.Visible = false;
        }

        /// <summary>
        /// Switches on the node Name values set in InitializeComponent, not on the displayed text;
        /// a renamed node falls through and leaves the current page. Diagnostics rebuilds its
        /// client list before it is shown.
        /// </summary>
        private void myTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            switch (e.Node.Name)
            {
                case "HookSettings": showPage(_clientsConfiguration); break;
                case "ClientsConfiguration": showPage(clientcombusercontrols2.ToArray()); break;
                case "Clipboard": showPage(_clipboardControl); break;
                case "LoggerSettings": showPage(_loggerSettings); break;
                case "Diagnostics": refreshClientPages(); showPage(_diagnostics); break;
                case "UpdateSettings": showPage(_updateSettings); break;
                case "About": showPage(_aboutControl); break;
            }
        }

        /// <summary>
        /// Shows the given controls in the main panel, one below the other.
        /// </summary>
        private void showPage(params Control[] pages)
        {
            // Clear only detaches the current pages; they are kept for reuse, not disposed.
            // Example: pages 100 and 120 pixels high land at top 0 and top 100.
            MainPanel.Controls.Clear();
            int top = 0;
            foreach (Control page in pages)
            {
                page.Location = new Point(0, top);
                top += page.Height;
                MainPanel.Controls.Add(page);
            }
        }

        private void OnUiThread(Action action)
        {
            // BeginInvoke returns at once and runs the action later on the thread that owns the
            // handle; it throws if the handle does not exist yet.
            BeginInvoke(action);
        }

        public static List<client> getClientList()
        {
            return ClientList;
        }

        public static int getConnectedClients()
        {
            return ClientList.Count;
        }

        public static void removeClientFromClientList(int id)
        {
            // Removes every entry with that ID, so duplicates go too; an unknown ID removes
            // nothing.
            ClientList.RemoveAll(c => c.getClientID() == id);
        }

        private ClientCombinations2 findClientCombination(int clientId)
        {
            // Returns the first control with that client ID, or null when there is none.
            return clientcombusercontrols2.Find(c => c.getClientId() == clientId);
        }

        /// <summary>
        /// Adds a new combination control each time, without checking for one with the same ID;
        /// findClientCombination would then return the first of them.
        /// </summary>
        private void clientConnected(int clientId)
        {
            var combinations = new ClientCombinations2();
            combinations.setClientId(clientId);
            clientcombusercontrols2.Add(combinations);
            refreshClientPages();
        }

        private void clientDisconnected(int clientId)
        {
            ClientCombinations2 combinations = findClientCombination(clientId);
            if (combinations != null)
            {
                clientcombusercontrols2.Remove(combinations);
                // The control is taken off the panel before Dispose, since it may be showing on
                // the Clients Configuration page.
                MainPanel.Controls.Remove(combinations);
                combinations.Dispose();
            }
            refreshClientPages();
        }

        /// <summary>
        /// (int)action indexes the same configuration array that the key-down handler walks by
        /// slot, so each ActionIdentifier value is a slot number. The control is updated only when
        /// both the client and its control are known; the pages refresh either way.
        /// </summary>
        private void actionSet(int clientId, ActionIdentifier action)
        {
            client owner = ClientList.Find(c => c.getClientID() == clientId);
            ClientCombinations2 combinations = findClientCombination(clientId);
            if (owner != null && combinations != null)
            {
                ButtonConfiguration b = owner.getMyButtonConfigurationArray()[(int)action];
                combinations.setAction(true, (int)action, b.GetKey1(), b.GetKey2(), b.GetKey3(), b.GetKeyCombinationNumber(), b.getMouseEvent());
            }
            refreshClientPages();
        }

        private void actionDeleted(int clientId, ActionIdentifier action)
        {
            findClientCombination(clientId)?.removeAction((int)action);
            refreshClientPages();
        }

        /// <summary>
        /// Shows the connected clients, with their Make Call combinations, on the Diagnostics page
        /// and, when it is open, on the Clients Configuration page.
        /// </summary>
        private void refreshClientPages()
        {
            // Only slot 0, the Make Call configuration, of each client goes to the Diagnostics
            // page.
            _diagnostics.connectedClientList = ClientList.Select(c => c.getMyButtonConfigurationArray()[0])
                .Select(b => new diagClientConfig(b.GetKey1(), b.GetKey2(), b.GetKey3(), b.GetKeyCombinationNumber(), b.getMouseEvent())).ToList();
            _diagnostics.setconnectedClientsLabel(getConnectedClients().ToString());
            // The Clients Configuration page is rebuilt only when it is the selected node, so that
            // other pages are not replaced.
            if (myTreeView.SelectedNode != null && myTreeView.SelectedNode.Name == "ClientsConfiguration")
            {
                showPage(clientcombusercontrols2.ToArray());
            }
        }

        private bool isKey1Down()
        {
            return isKey1down;
        }

        private bool isKey2Down()
        {
            return isKey2down;
        }

        private void SetKey1Down(bool value)
        {
            isKey1down = value;
        }

        private void SetKey2Down(bool value)
        {
            isKey2down = value;
        }

        private void SetKey3Down(bool value)
        {
            isKey3down = value;
        }

        private void SetLeftMouseDown(bool value)
        {
            leftMouseDown = value;
        }

        private void SetRightMouseDown(bool value)
        {
            rightMouseDown = value;
        }

        private void SetMiddleMouseDown(bool value)
        {
            middleMouseDown = value;
        }

        /// <summary>
        /// A released key is no longer held: its flag is cleared for every slot it fills.
        /// </summary>
        public void HookManager_KeyUp(object sender, KeyEventArgs e)
        {
            // A release is matched against every client, monitored or not, and every
            // configuration. Example: releasing a key that is key1 anywhere clears isKey1down for
            // all slots, even if some other key1 is still held.
            int key = Convert.ToInt32(e.KeyCode);
            foreach (client c in ClientList)
            {
                foreach (ButtonConfiguration b in c.getMyButtonConfigurationArray())
                {
                    if (key == b.GetKey1() || key == b.GetKey1Inverted(b.GetKey1())) SetKey1Down(false);
                    if (key == b.GetKey2() || key == b.GetKey2Inverted(b.GetKey2())) SetKey2Down(false);
                    if (key == b.GetKey3() || key == b.GetKey3Inverted(b.GetKey3())) SetKey3Down(false);
                }
            }
        }

        /// <summary>
        /// Registers the window to be told of every clipboard change: as a clipboard format
        /// listener where the system has one, else in the clipboard viewer chain.
        /// </summary>
        private void RegisterClipboardViewer()
        {
            if (!clipboardViewerRegistered)
            {
                // When IsVista is true, the result of AddClipboardFormatListener decides the flag,
                // so a failed call leaves it false and a later call tries again. Otherwise
                // SetClipboardViewer joins the viewer chain, and the next viewer is kept for
                // ChangeClipboardChain.
                if (HelperFunctions.IsVista())
                {
                    clipboardViewerRegistered = NativeMethods.AddClipboardFormatListener(Handle);
                }
                else
                {
                    _firstUse = false;
                    _ClipboardViewerNext = NativeMethods.SetClipboardViewer(Handle);
                    clipboardViewerRegistered = true;
                }
            }
            // The Clipboard page is told the state on every call, even when the window was already
            // registered.
            SiAuto.Main.LogBool("RegisterClipboardViewer", clipboardViewerRegistered);
            _clipboardControl.isMonitorRegisteredEvent_Handler(this, new MonitorRegisteredArgs(clipboardViewerRegistered));
        }

        /// <summary>
        /// Leaves the clipboard listeners; a second call does nothing.
        /// </summary>
        private void UnregisterClipboardViewer()
        {
            if (clipboardViewerRegistered)
            {
                if (HelperFunctions.IsVista())
                {
                    NativeMethods.RemoveClipboardFormatListener(Handle);
                }
                else
                {
                    // Leaving the chain hands over the stored next viewer so the chain stays
                    // linked; the stored handle is then cleared.
                    NativeMethods.ChangeClipboardChain(Handle, _ClipboardViewerNext);
                    _ClipboardViewerNext = IntPtr.Zero;
                }
                clipboardViewerRegistered = false;
            }
            SiAuto.Main.LogBool("UnregisterClipboardViewer: still registered", clipboardViewerRegistered);
            // Dispose unregisters too, when the Clipboard page may be gone already.
            if (!_clipboardControl.IsDisposed)
            {
                _clipboardControl.isMonitorRegisteredEvent_Handler(this, new MonitorRegisteredArgs(false));
            }
        }

        /// <summary>
        /// Clears the pending capture when the simulated copy brought no clipboard change in time.
        /// </summary>
        private void OnTimedEvent(object state)
        {
            // The object parameter matches the System.Threading.TimerCallback signature.
            SendInputNotFired();
        }

        public string getClipboardCapture()
        {
            return clipboardCapture;
        }

        public void setClipboardCapture(string value)
        {
            clipboardCapture = value;
        }
        
        /// <summary>
        /// The node Name values set here are the keys that myTreeView_AfterSelect switches on. Each
        /// worker's DoWork and RunWorkerCompleted handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Hook Settings", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Clients Configuration", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Clipboard", 2, 2);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Logger Settings", 3, 3);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Diagnostics", 4, 4);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Update Settings", 5, 5);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("About", 6, 6);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWithTreeControl));
            this.myTreeView = new System.Windows.Forms.TreeView();
            this.treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainPanel = new System.Windows.Forms.Panel();
            this.BlockInputWorker = new System.ComponentModel.BackgroundWorker();
            this.sendInputWorker = new System.ComponentModel.BackgroundWorker();
            this.sendTextWorker = new System.ComponentModel.BackgroundWorker();
            this.SendKeyAfterWorker = new System.ComponentModel.BackgroundWorker();
            this.mynotifyicon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkAtStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interceptKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interceptAltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendKeyAfterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxDelay = new System.Windows.Forms.ToolStripTextBox();
            this.interceptMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendKeyAfterWorker2 = new System.ComponentModel.BackgroundWorker();
            this.sendCommandWorker = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTreeView
            // 
            this.myTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.myTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myTreeView.ImageIndex = 0;
            this.myTreeView.ImageList = this.treeImageList;
            this.myTreeView.Indent = 25;
            this.myTreeView.ItemHeight = 40;
            this.myTreeView.Location = new System.Drawing.Point(0, 0);
            this.myTreeView.Name = "myTreeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "HookSettings";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "Hook Settings";
            treeNode1.ToolTipText = "Configure the Keyboard Mouse Hooks";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "ClientsConfiguration";
            treeNode2.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Clients Configuration";
            treeNode2.ToolTipText = "See Client Configuration";
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "Clipboard";
            treeNode3.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode3.SelectedImageIndex = 2;
            treeNode3.Text = "Clipboard";
            treeNode3.ToolTipText = "Configure Clipboard Function";
            treeNode4.ImageIndex = 3;
            treeNode4.Name = "LoggerSettings";
            treeNode4.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode4.SelectedImageIndex = 3;
            treeNode4.Text = "Logger Settings";
            treeNode4.ToolTipText = "Configure Logging Settings";
            treeNode5.ImageIndex = 4;
            treeNode5.Name = "Diagnostics";
            treeNode5.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode5.SelectedImageIndex = 4;
            treeNode5.Text = "Diagnostics";
            treeNode5.ToolTipText = "See Diagnostic Information";
            treeNode6.ImageIndex = 5;
            treeNode6.Name = "UpdateSettings";
            treeNode6.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode6.SelectedImageIndex = 5;
            treeNode6.Text = "Update Settings";
            treeNode6.ToolTipText = "Configure Update Settings";
            treeNode7.ImageIndex = 6;
            treeNode7.Name = "About";
            treeNode7.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            treeNode7.SelectedImageIndex = 6;
            treeNode7.Text = "About";
            treeNode7.ToolTipText = "See About Information";
            this.myTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7});
            this.myTreeView.SelectedImageIndex = 0;
            this.myTreeView.Size = new System.Drawing.Size(198, 326);
            this.myTreeView.TabIndex = 0;
            this.myTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView_AfterSelect);
            // 
            // treeImageList
            // 
            this.treeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImageList.ImageStream")));
            this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "hooks.png");
            this.treeImageList.Images.SetKeyName(1, "clients.png");
            this.treeImageList.Images.SetKeyName(2, "clipboard.png");
            this.treeImageList.Images.SetKeyName(3, "Logger.png");
            this.treeImageList.Images.SetKeyName(4, "diagnostics.png");
            this.treeImageList.Images.SetKeyName(5, "update.png");
            this.treeImageList.Images.SetKeyName(6, "about.png");
            // 
            // MainPanel
            // 
            this.MainPanel.Location = new System.Drawing.Point(198, 0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(479, 326);
            this.MainPanel.TabIndex = 1;
            // 
            // BlockInputWorker
            // 
            this.BlockInputWorker.WorkerReportsProgress = true;
            this.BlockInputWorker.WorkerSupportsCancellation = true;
            this.BlockInputWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BlockInputWorker_DoWork);
            this.BlockInputWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BlockInputWorker_RunWorkerCompleted);
            // 
            // sendInputWorker
            // 
            this.sendInputWorker.WorkerSupportsCancellation = true;
            this.sendInputWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendInputWorker_DoWork);
            this.sendInputWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendInputWorker_RunWorkerCompleted);
            // 
            // sendTextWorker
            // 
            this.sendTextWorker.WorkerSupportsCancellation = true;
            this.sendTextWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendTextWorker_DoWork);
            this.sendTextWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendTextWorker_RunWorkerCompleted);
            // 
            // SendKeyAfterWorker
            // 
            this.SendKeyAfterWorker.WorkerSupportsCancellation = true;
            this.SendKeyAfterWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SendKeyAfterWorker_DoWork);
            this.SendKeyAfterWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SendKeyAfterWorker_RunWorkerCompleted);
            // 
            // mynotifyicon
            // 
            this.mynotifyicon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.mynotifyicon.ContextMenuStrip = this.contextMenuStrip1;
            this.mynotifyicon.Icon = ((System.Drawing.Icon)(resources.GetObject("mynotifyicon.Icon")));
            this.mynotifyicon.Text = "Desktop Dialing";
            this.mynotifyicon.Visible = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.checkAtStartupToolStripMenuItem,
            this.changeConfigToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 158);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.about1;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.aboutToolStripMenuItem.Text = "About..";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.update1;
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates...";
            // 
            // checkAtStartupToolStripMenuItem
            // 
            this.checkAtStartupToolStripMenuItem.Enabled = false;
            this.checkAtStartupToolStripMenuItem.Name = "checkAtStartupToolStripMenuItem";
            this.checkAtStartupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.checkAtStartupToolStripMenuItem.Text = "Check at startup";
            this.checkAtStartupToolStripMenuItem.Visible = false;
            // 
            // changeConfigToolStripMenuItem
            // 
            this.changeConfigToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interceptKeyToolStripMenuItem,
            this.interceptAltToolStripMenuItem,
            this.sendKeyAfterToolStripMenuItem,
            this.interceptMouseToolStripMenuItem});
            this.changeConfigToolStripMenuItem.Name = "changeConfigToolStripMenuItem";
            this.changeConfigToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.changeConfigToolStripMenuItem.Text = "Change Config...";
            // 
            // interceptKeyToolStripMenuItem
            // 
            this.interceptKeyToolStripMenuItem.Name = "interceptKeyToolStripMenuItem";
            this.interceptKeyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptKeyToolStripMenuItem.Text = "Intercept Key";
            // 
            // interceptAltToolStripMenuItem
            // 
            this.interceptAltToolStripMenuItem.Enabled = false;
            this.interceptAltToolStripMenuItem.Name = "interceptAltToolStripMenuItem";
            this.interceptAltToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptAltToolStripMenuItem.Text = "Intercept Alt";
            this.interceptAltToolStripMenuItem.Visible = false;
            // 
            // sendKeyAfterToolStripMenuItem
            // 
            this.sendKeyAfterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxDelay});
            this.sendKeyAfterToolStripMenuItem.Name = "sendKeyAfterToolStripMenuItem";
            this.sendKeyAfterToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.sendKeyAfterToolStripMenuItem.Text = "Send Key After (value in ms)";
            // 
            // toolStripTextBoxDelay
            // 
            this.toolStripTextBoxDelay.MaxLength = 4;
            this.toolStripTextBoxDelay.Name = "toolStripTextBoxDelay";
            this.toolStripTextBoxDelay.ShortcutsEnabled = false;
            this.toolStripTextBoxDelay.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxDelay.TextChanged += new System.EventHandler(this.toolStripTextBoxDelay_TextChanged);
            // 
            // interceptMouseToolStripMenuItem
            // 
            this.interceptMouseToolStripMenuItem.Enabled = false;
            this.interceptMouseToolStripMenuItem.Name = "interceptMouseToolStripMenuItem";
            this.interceptMouseToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.interceptMouseToolStripMenuItem.Text = "Intercept Mouse";
            this.interceptMouseToolStripMenuItem.Visible = false;
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.settings;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::DesktopDialing.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            // 
            // SendKeyAfterWorker2
            // 
            this.SendKeyAfterWorker2.WorkerSupportsCancellation = true;
            this.SendKeyAfterWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SendKeyAfterWorker2_DoWork);
            this.SendKeyAfterWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SendKeyAfterWorker2_RunWorkerCompleted);
            // 
            // sendCommandWorker
            // 
            this.sendCommandWorker.WorkerSupportsCancellation = true;
            this.sendCommandWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sendCommandWorker_DoWork);
            this.sendCommandWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.sendCommandWorker_RunWorkerCompleted);
            // 
            // FormWithTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 327);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.myTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWithTreeControl";
            this.Text = "Desktop Dialing";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWithTreeControl_FormClosing);
            this.Load += new System.EventHandler(this.FormWithTreeControl_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Static variables
        /// <summary>
        /// Static, so the whole process shares one client list and one list of combination
        /// controls; the static accessors above read ClientList directly.
        /// </summary>
        private static List<client> ClientList = new List<client>();
        private static List<ClientCombinations2> clientcombusercontrols2 = new List<ClientCombinations2>();

        #endregion
    }

    /// <summary>
    /// Args used when there is a change in status of the keyboard event
    /// </summary>
    public class MonitorRegisteredArgs : EventArgs
    {
        public MonitorRegisteredArgs(bool value)
        {
            MonitorRegisteredValue = value;
        }
        public bool MonitorRegisteredValue { get; private set; }
    }


    /// <summary>
    /// Args used when there is a change in status of the keyboard event
    /// </summary>
    public class sendInputClientArgs : EventArgs
    {
        public sendInputClientArgs(int value)
        {
            sendInputClientValue = value;
        }
        public int sendInputClientValue { get; private set; }
    }

}
