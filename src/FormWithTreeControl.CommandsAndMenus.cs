/*
 * Runs the form's background keystroke replay and call-control command workers, handles clipboard
 * notifications in the window procedure, and drives the context-menu toggles, window snapping and
 * disposal. SendInputFired records which client triggered input, and that client index is later
 * passed to the clipboard monitor when a clipboard notification arrives. Each worker pairs a
 * DoWork handler, which calls a single-pass operation method and converts a pending cancellation
 * into e.Cancel, with a completion handler that only logs the outcome. Menu toggles flip a check
 * mark, write the matching user setting, save it and ask the clients configuration to reload. The
 * delay text box accepts whole numbers from 1 to 2000 and writes them into KeyAfterDelay.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Gurock.SmartInspect;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using DesktopDialing.Gui_Forms;
using DesktopDialing.Properties;
using DesktopDialing.Win32;
using MouseKeyboardActivityMonitor;
using WindowsInput;
using WindowsInput.Native;

namespace DesktopDialing
{
	public partial class FormWithTreeControl : Form
	{
		public void SendInputNotFired()
		{
			// The sendinputfired flag is shared between threads, so it is only written while
			// holding SendInputLockObject.
			lock (SendInputLockObject)
			{
				sendinputfired = false;
			}
		}

		public void SendInputFired(int clientNr)
		{
			// Client_Number is assigned before taking the lock; WndProc later passes it to the
			// clipboard monitor. clientNr must be a valid index into ClientList, or the log line
			// throws.
			Client_Number = clientNr;
			lock (SendInputLockObject)
			{
				SiAuto.Main.LogMessage($"sendinputfired has been set TRUE from Client ID:{ClientList[clientNr].getClientID()}");
				sendinputfired = true;
			}
		}

		// Monitor the SendKeysAfter Validation and start the thread which waits after the key combination
		private void SendKeyAfterWorker2_DoWork(object sender, DoWorkEventArgs e)
		{
			SiAuto.Main.EnterThread(Level.Verbose, "SendKeyAfterWorker2_DoWork");
			SiAuto.Main.EnterMethod(this, "SendKeyAfterWorker2_DoWork");
			try
			{
				var worker = sender as BackgroundWorker;
				// The worker argument must be a boxed int client index; any other type makes this
				// unboxing cast throw.
				var clientnumber = (int)e.Argument;

				SiAuto.Main.LogMessage("Start sendKeyAfterOperation2...");
				e.Result = sendKeyAfterOperation2(worker, clientnumber);
				SiAuto.Main.LogInt(Level.Message, "sendKeyAfterOperation2 e.Result", Convert.ToInt32(e.Result));

				// Cancellation is checked only after the operation returns, so a cancel requested
				// mid-run still lets the keystrokes go out, but the completion handler then sees
				// Cancelled instead of the result.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "SendKeyAfterWorker2_DoWork");
				SiAuto.Main.LeaveThread(Level.Verbose, "SendKeyAfterWorker2_DoWork");
			}
		}

		private void SendKeyAfterWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "SendKeyAfterWorker2_RunWorkerCompleted");
			try
			{
				// Hooks are re-enabled however the worker ends.
				stopHooksTemporarily = false;
				if (e.Cancelled)
				{
					SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled", e.Cancelled);
					SiAuto.Main.LogMessage("SENDKEYAFTER2: The operation was canceled");
				}
				else if (e.Error != null)
				{
					SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
					SiAuto.Main.LogMessage("SENDKEYAFTER2: An error occurred: {0}", e.Error.Message);
				}
				else
				{
					SiAuto.Main.LogMessage("SENDKEYAFTER2: The operation completed NORMALLY.");
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "SendKeyAfterWorker2_RunWorkerCompleted");
			}
		}


		/// <summary>
		/// Counts the non-empty, non-mouse keys among Key1..Key3 of the client's first button
		/// configuration and replays them, in slot order, as one chord after the configured delay.
		/// </summary>
		private int sendKeyAfterOperation2(BackgroundWorker bw, int clientnumber)
		{
			SiAuto.Main.EnterMethod(this, "sendKeyAfterOperation2");
			try
			{
				// The loop body always ends in break, so it runs at most once: the result is 0 if
				// cancellation was already pending on entry, otherwise 1, even when no key ends up
				// being sent.
				var cl = clientnumber;
				var retval = 0;

				while (!bw.CancellationPending)
				{
					// packettype counts the configured keys that are neither empty nor mouse
					// events, so it ranges from 0 to 3 and selects which chord branch runs below.
					var packettype = 0;
					if (!HelperFunctions.IsKeyEmpty(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey1()))
					{
						if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey1()))
						{
							packettype = packettype + 1;
						}
					}

					if (!HelperFunctions.IsKeyEmpty(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey2()))
					{
						if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey2()))
						{
							packettype = packettype + 1;
						}
					}

					if (!HelperFunctions.IsKeyEmpty(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey3()))
					{
						if (!HelperFunctions.IsKeyAMouseEvent(getClientList()[cl].getMyButtonConfigurationArray()[0].GetKey3()))
						{
							packettype = packettype + 1;
						}
					}

					// The delay comes before the configuration is read again, so the key array
					// reflects the configuration as it stands after the wait.
					Thread.Sleep(getKeyAfterDelay());
					var conf = getClientList()[cl].getMyButtonConfigurationArray()[0];
					// Filtering keeps slot order. For example, Key1 = Control, Key2 empty and Key3
					// = C give packettype 2 and keys [Control, C].
					var keys = new[] { conf.GetKey1(), conf.GetKey2(), conf.GetKey3() }.Where(k => !HelperFunctions.IsKeyEmpty(k) && !HelperFunctions.IsKeyAMouseEvent(k)).ToArray();
					// Earlier keys are held down as modifiers while the last key is pressed, then
					// released in reverse order. In the Control/C example that means Control down,
					// C press, Control up. A packettype of 0 sends nothing. The 20 ms pauses space
					// out the injected events.
					switch (packettype)
					{
						case 1:
							var simulator = new InputSimulator();
							Thread.Sleep(20);
							simulator.Keyboard.KeyDown((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							simulator.Keyboard.KeyUp((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							break;
						case 2:
							var simulator2 = new InputSimulator();
							Thread.Sleep(20);
							simulator2.Keyboard.KeyDown((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							simulator2.Keyboard.KeyPress((VirtualKeyCode)keys[1]);
							Thread.Sleep(20);
							simulator2.Keyboard.KeyUp((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							break;
						case 3:
							var simulator3 = new InputSimulator();
							Thread.Sleep(20);
							simulator3.Keyboard.KeyDown((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							simulator3.Keyboard.KeyDown((VirtualKeyCode)keys[1]);
							Thread.Sleep(20);
							simulator3.Keyboard.KeyPress((VirtualKeyCode)keys[2]);
							Thread.Sleep(20);
							simulator3.Keyboard.KeyUp((VirtualKeyCode)keys[1]);
							Thread.Sleep(20);
							simulator3.Keyboard.KeyUp((VirtualKeyCode)keys[0]);
							Thread.Sleep(20);
							break;
					}

					// Reaching this line means the single pass finished, whichever branch ran.
					retval = 1;
					break;
				}

				return retval;
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "sendKeyAfterOperation2");
			}
		}

		/*
		 *  SENT THE COMMAND TO THE CPD
		 * 
		 * */
		#region SendCommandToCPDWorker

		//This event handler is where the actual,
		//potentially time-consuming work is done.
		private void sendCommandWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			SiAuto.Main.EnterThread(Level.Verbose, "sendCommandWorker_DoWork");
			SiAuto.Main.EnterMethod(this, "sendCommandWorker_DoWork");
			try
			{
				// Get the BackgroundWorker that raised this event.

				var worker = sender as BackgroundWorker;
				// The argument is expected to be a Tuple<int,int> of (client index, command id).
				var integerList = e.Argument as Tuple<int, int>;
				var clientnumber = integerList?.Item1;
				var commandid = integerList.Item2;
				

				SiAuto.Main.LogMessage("Start sendCommandOperation...");
				e.Result = sendCommandOperation(worker, (int) clientnumber, commandid);

				SiAuto.Main.LogInt(Level.Message, "sendCommandOperation e.Result", Convert.ToInt32(e.Result));

				// As in the key-after worker, a cancel raised during the send sets e.Cancel after
				// the message may already have gone out.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "sendCommandWorker_DoWork");
				SiAuto.Main.LeaveThread(Level.Verbose, "sendCommandWorker_DoWork");
			}
		}

		// This event handler demonstrates how to interpret
		// the outcome of the asynchronous operation implemented
		// in the DoWork event handler.
		private void sendCommandWorker_RunWorkerCompleted(
			object sender, RunWorkerCompletedEventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "sendCommandWorker_RunWorkerCompleted");
			try
			{
				if (e.Cancelled)
				{
					SiAuto.Main.LogObject(Level.Verbose, "e.Cancelled", e.Cancelled);
					SiAuto.Main.LogMessage("SENDCOMMAND: The operation was canceled");
				}
				else if (e.Error != null)
				{
					SiAuto.Main.LogObject(Level.Verbose, "e.Error", e.Error);
					SiAuto.Main.LogMessage("SENDCOMMAND: An error occurred: {0}", e.Error.Message);
				}
				else
				{
					SiAuto.Main.LogMessage("SENDCOMMAND: The operation completed NORMALLY.");
				}
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "sendCommandWorker_RunWorkerCompleted");
			}
		}


		private int sendCommandOperation(BackgroundWorker bw, int clientnumber, int commandid)
		{
			SiAuto.Main.EnterMethod("sendCommandOperation");
			try
			{
				int retval = 0;

				// As in sendKeyAfterOperation2, the trailing break limits this to one pass.
				// Cancellation pending on entry gives 0.
				while (!bw.CancellationPending)
				{
					// Command ids 1 to 7 map to clear connection, deflect, hold, answer, retrieve,
					// transfer and cancel action. For example, 4 sends the AnswerCall request. Any
					// other id sends nothing and leaves the result at 0.
					switch (commandid)
					{
						case 1:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_ClearConnection_Pressed_Request};
								getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Clear Connection was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 2:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_DeflectCall_Pressed_Request};
							getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Deflect Call was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 3:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_HoldCall_Pressed_Request};
							getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Hold Call was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 4:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_AnswerCall_Pressed_Request};
							getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Answer Call was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 5:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_RetrieveCall_Pressed_Request};
								getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Retrieve Call was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 6:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_TransferCall_Pressed_Request};
								getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Transfer Call was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
						case 7:
						{
							var message = new[] {ProcessApiMessage.Button_Combination_CancelAction_Pressed_Request};
								getClientList()[clientnumber].Send_Message(message);
							SiAuto.Main.LogMessage("Cancel Action was sent for client ID:{0}",getClientList()[clientnumber].getClientID());
							retval = 1;
							break;
						}
					}

					break;
				}
				return retval;
			}
			finally
			{
				SiAuto.Main.LeaveMethod("sendCommandOperation");
			}
		}

		#endregion

		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
		protected override void WndProc(ref Message m)
		{
			try
			{
				// The three clipboard messages are handled here without calling base.WndProc.
				// WM_DESTROY and every other message do reach it.
				switch ((Msgs)m.Msg)
				{
					case Msgs.WM_CLIPBOARDUPDATE:
						// WM_CLIPBOARDUPDATE arrives for clipboard format listeners. The sequence
						// number and owner are logged, then the data is read on behalf of the
						// client that last fired input.
						cur_sequence = NativeMethods.GetClipboardSequenceNumber();
						SiAuto.Main.LogSeparator(Level.Verbose);
						SiAuto.Main.LogInt(Level.Verbose,"WM_CLIPBOARDUPDATE sequence", Convert.ToInt32(cur_sequence));
						_ClipboardOwner = NativeMethods.GetClipboardOwner();
						SiAuto.Main.LogInt(Level.Verbose,"GetClipboardOwner returned", (int) _ClipboardOwner);
						SiAuto.Main.LogSeparator(Level.Verbose);
						myClipMonitor3.GetClipboardData(Client_Number);
						break;
					case Msgs.WM_DRAWCLIPBOARD:
						// On the clipboard viewer chain path, a false _firstUse makes this message
						// only flip the flag, so the clipboard is read on every later
						// WM_DRAWCLIPBOARD.
						if (_firstUse)
						{
							SiAuto.Main.LogSeparator(Level.Verbose);
							SiAuto.Main.LogMessage("WM_DRAWCLIPBOARD");
							_ClipboardOwner = NativeMethods.GetClipboardOwner();
							SiAuto.Main.LogMessage("GetClipboardOwner returned:{0}", _ClipboardOwner);
							myClipMonitor3.GetClipboardData(Client_Number);
						}
						else
						{
							SiAuto.Main.LogMessage("First Time");
							_firstUse = !_firstUse;
						}

						// The viewer chain protocol requires passing WM_DRAWCLIPBOARD on to the
						// next viewer so that windows later in the chain are notified too.
						if (_ClipboardViewerNext != IntPtr.Zero)
						{
							NativeMethods.SendMessage(_ClipboardViewerNext, (int) m.Msg, m.WParam, m.LParam);
						}

						break;
					case Msgs.WM_CHANGECBCHAIN:
						SiAuto.Main.LogMessage("WM_CHANGECBCHAIN: lParam:{0} WndProc", m.LParam);
						SiAuto.Main.LogObject(Level.Debug, "_ClipboardViewerNext", _ClipboardViewerNext);
						// WParam is the window leaving the chain and LParam the one after it. If
						// the leaving window is our successor, we relink to LParam. Otherwise the
						// message travels on down the chain.
						if (m.WParam == _ClipboardViewerNext)
						{
							_ClipboardViewerNext = m.LParam;
						}
						else
						{
							if (_ClipboardViewerNext != IntPtr.Zero)
							{
								NativeMethods.SendMessage(_ClipboardViewerNext, (int) m.Msg, m.WParam, m.LParam);
							}
						}

						break;
					case Msgs.WM_DESTROY:
						SiAuto.Main.LogMessage("Calling UnregisterClipboardViewer from WM_DESTROY");
						// The form leaves the clipboard chain before the default destroy handling
						// runs. Dispose calls UnregisterClipboardViewer as well.
						UnregisterClipboardViewer();
						SiAuto.Main.ResetCheckpoint("DesktopDialing Init");
						base.WndProc(ref m);
						break;
					default:
						base.WndProc(ref m);
						break;
				}
			}
			catch (OverflowException e)
			{
				// The Convert.ToInt32 and int casts used for logging throw OverflowException on
				// values outside the int range. The exception is logged, and the rest of that
				// message's handling, including the clipboard read, is skipped.
				SiAuto.Main.LogException(e);
			}
		}

		private void hideForm()
		{
			Hide();
		}

		private void showForm()
		{
			Show();
		}

		#region ToolStripMenus

		private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.LogMessage("Settings dialog button clicked");
			// Both flags are raised before the form is centered and shown.
			mAllowVisible = mLoadFired = true;
			ReallyCenterToScreen();
			this.Show();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// mAllowClose and mAllowVisible are set before Close() is called.
			mAllowClose = mAllowVisible = true;
			SiAuto.Main.LogMessage("Exit Context menu clicked");
			SiAuto.Main.ResetCheckpoint("DesktopDialing Init");
			Close();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.LogMessage("About Context menu clicked");
			// Nothing happens when no about box has been created.
			if (_aboutBox != null)
			{
				_aboutBox.Show();
			}
		}

		private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.LogMessage("Check For Updates Context menu clicked");
			// isManualUpdate is set before CheckForUpdate runs, so the check is marked as manually
			// requested.
			Program.Update.isManualUpdate = true;
			Program.Update.CheckForUpdate();
		}

		private void checkAtStartupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "checkAtStartupToolStripMenuItem_Click");
			try
			{
				SiAuto.Main.LogMessage("Check at startup Context menu clicked");
				// Flips the check mark and the AutoUpdate setting together, saves, then reloads
				// the update settings. A NullReferenceException raised along the way is logged
				// rather than propagated.
				if (checkAtStartupToolStripMenuItem.Checked)
				{
					checkAtStartupToolStripMenuItem.Checked = false;
					Settings.Default.AutoUpdate = false;
				}
				else
				{
					checkAtStartupToolStripMenuItem.Checked = true;
					Settings.Default.AutoUpdate = true;
				}

				Settings.Default.Save();
				_updateSettings.LoadDefaultSettings();
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "checkAtStartupToolStripMenuItem_Click");
			}
		}

		private void interceptKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "interceptKeyToolStripMenuItem_Click");
			try
			{
				SiAuto.Main.LogMessage("Intercept Key Context menu clicked");
				// Same toggle pattern as the other menu items: flip the check mark and the
				// setting, save, then have the clients configuration reload when it exists.
				if (interceptKeyToolStripMenuItem.Checked)
				{
					interceptKeyToolStripMenuItem.Checked = false;
					Settings.Default.InterceptKey = false;
				}
				else
				{
					interceptKeyToolStripMenuItem.Checked = true;
					Settings.Default.InterceptKey = true;
				}

				Settings.Default.Save();
				if (_clientsConfiguration != null)
				{
					_clientsConfiguration.LoadDefaultSettings();
				}
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "interceptKeyToolStripMenuItem_Click");
			}
		}

		private void interceptAltToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "interceptAltToolStripMenuItem_Click");
			SiAuto.Main.LogMessage("Intercept Alt Context menu clicked");

			try
			{
				// Toggles InterceptAlt with the same save-and-reload sequence.
				if (interceptAltToolStripMenuItem.Checked)
				{
					interceptAltToolStripMenuItem.Checked = false;
					Settings.Default.InterceptAlt = false;
				}
				else
				{
					interceptAltToolStripMenuItem.Checked = true;
					Settings.Default.InterceptAlt = true;
				}

				Settings.Default.Save();
				if (_clientsConfiguration != null)
				{
					_clientsConfiguration.LoadDefaultSettings();
				}
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "interceptAltToolStripMenuItem_Click");
			}
		}

		private void sendKeyAfterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "sendKeyAfterToolStripMenuItem_Click");
			try
			{
				SiAuto.Main.LogMessage("Send Key After Context menu clicked");

				// Toggles SendKeyAfter with the same save-and-reload sequence.
				if (sendKeyAfterToolStripMenuItem.Checked)
				{
					sendKeyAfterToolStripMenuItem.Checked = false;
					Settings.Default.SendKeyAfter = false;
				}
				else
				{
					sendKeyAfterToolStripMenuItem.Checked = true;
					Settings.Default.SendKeyAfter = true;
				}

				Settings.Default.Save();
				if (_clientsConfiguration != null)
				{
					_clientsConfiguration.LoadDefaultSettings();
				}
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "sendKeyAfterToolStripMenuItem_Click");
			}
		}

		private void interceptMouseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "interceptMouseToolStripMenuItem_Click");
			try
			{
				SiAuto.Main.LogMessage("Intercept Mouse After Context menu clicked");

				// Toggles InterceptMouse with the same save-and-reload sequence.
				if (interceptMouseToolStripMenuItem.Checked)
				{
					interceptMouseToolStripMenuItem.Checked = false;
					Settings.Default.InterceptMouse = false;
				}
				else
				{
					interceptMouseToolStripMenuItem.Checked = true;
					Settings.Default.InterceptMouse = true;
				}

				Settings.Default.Save();
				if (_clientsConfiguration != null)
				{
					_clientsConfiguration.LoadDefaultSettings();
				}
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "interceptMouseToolStripMenuItem_Click");
			}
		}

		#endregion

		#region WindowAnchoring

		// Handle the snapping behaviour
		private bool DoSnap(int pos, int edge)
		{

			// Snaps only when pos lies 1 to SnapDist pixels past edge. For example, Left = 105
			// against a working-area left of 100 gives Diff 5, which snaps if SnapDist is at least
			// 5. Diff 0, meaning already aligned, and negative values, meaning beyond the edge, do
			// not snap.
			int Diff = pos - edge;
			return (Diff > 0) && (Diff <= SnapDist);
		}

		// Snap to screen edges
		protected override void OnResizeEnd(EventArgs e)
		{
			base.OnResizeEnd(e);
			Screen screen = Screen.FromPoint(Location);
			// For the left and top edges the form's edge is passed as pos. For the right and
			// bottom edges the screen edge is passed as pos, so the form snaps when its edge sits
			// just inside the working area, and it is moved by its own width or height.
			if (DoSnap(Left, screen.WorkingArea.Left)) Left = screen.WorkingArea.Left;
			if (DoSnap(Top, screen.WorkingArea.Top)) Top = screen.WorkingArea.Top;
			if (DoSnap(screen.WorkingArea.Right, Right)) Left = screen.WorkingArea.Right - Width;
			if (DoSnap(screen.WorkingArea.Bottom, Bottom)) Top = screen.WorkingArea.Bottom - Height;
		}



		#endregion

		// This is a replacement for CenterToScreen()
		public void ReallyCenterToScreen()
		{
			Screen screen = Screen.FromControl(this);
			Rectangle workingArea = screen.WorkingArea;
			// Math.Max keeps the top-left corner inside the working area when the form is larger
			// than it. For example, a 1920-wide area with an 800-wide form gives X = 560, while a
			// 2000-wide form would give -40 and is clamped to the area's X.
			this.Location = new Point
			{
				// Determine the coordinates required to center the form
				X = Math.Max(workingArea.X, workingArea.X + (workingArea.Width - this.Width) / 2),
				Y = Math.Max(workingArea.Y, workingArea.Y + (workingArea.Height - this.Height) / 2)
			};
		}

		private bool checkIfMoreKeysAreDown(int keycombnumber)
		{
			SiAuto.Main.EnterMethod(this, "checkIfMoreKeysAreDown");
			try
			{
				var inputSimulator = new InputSimulator();
				int i = 0;
				// Walks every Keys value and asks the input simulator whether that key is down.
				// The generic Control, Shift and Menu (Alt) codes are skipped, but their left and
				// right variants are still counted.
				foreach (Keys myKeycode in Enum.GetValues(typeof(Keys)))
				{
					switch (myKeycode)
					{
						case Keys.ControlKey:
							break;
						case Keys.ShiftKey:
							break;
						case Keys.Menu:
							break;
						default:
							if (inputSimulator.InputDeviceState.IsKeyDown((VirtualKeyCode)myKeycode))
							{
								SiAuto.Main.LogMessage("checkIfMoreKeysAreDown Key is down:{0}", myKeycode);
								i = i + 1;
							}

							break;
					}

				}

				SiAuto.Main.LogMessage("checkIfMoreKeysAreDown count:{0}", i);
				// Returns true when at least keycombnumber keys are down. For example, with
				// keycombnumber 2, holding left Control and C gives a count of 2 and returns true.
				if (i > (keycombnumber - 1))
				{
					SiAuto.Main.LogMessage("checkIfMoreKeysAreDown returned true");
					return true;
				}

				SiAuto.Main.LogMessage("checkIfMoreKeysAreDown returned false");
				return false;
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "checkIfMoreKeysAreDown");
			}
		}

		#region ContexMenuStripEvents

		private void contextMenuStrip1_Opened(object sender, EventArgs e)
		{
			try
			{
				// If another update window is open, disable the manual check button
				if (Program.Update.Busy)
				{
					checkForUpdatesToolStripMenuItem.Enabled = false;
				}
				// If the program is checking for updates in the background ignore this
				else if (!Program.Update.UpdateDialogShown)
				{
					checkForUpdatesToolStripMenuItem.Enabled = true;
				}

				// Set the correct state for the checkAtStartup checkbox
				if (Settings.Default.AutoUpdate)
				{
					checkAtStartupToolStripMenuItem.Checked = true;
				}
				else
				{
					checkAtStartupToolStripMenuItem.Checked = false;
				}

				if (Settings.Default.InterceptKey)
				{
					interceptKeyToolStripMenuItem.Checked = true;
				}
				else
				{
					interceptKeyToolStripMenuItem.Checked = false;
				}

				if (Settings.Default.InterceptAlt)
				{
					interceptAltToolStripMenuItem.Checked = true;
				}
				else
				{
					interceptAltToolStripMenuItem.Checked = false;
				}

				if (Settings.Default.SendKeyAfter)
				{
					sendKeyAfterToolStripMenuItem.Checked = true;
					if (!string.IsNullOrEmpty(Settings.Default.KeyAfterDelay.ToString()) && toolStripTextBoxDelay != null &&
					    toolStripTextBoxDelay.Text != null)
					{
						// Setting Text here raises toolStripTextBoxDelay_TextChanged, which
						// validates the value again and writes it back into KeyAfterDelay.
						toolStripTextBoxDelay.Text = Settings.Default.KeyAfterDelay.ToString();
					}
				}
				else
				{
					sendKeyAfterToolStripMenuItem.Checked = false;
				}

				if (Settings.Default.InterceptMouse)
				{
					interceptMouseToolStripMenuItem.Checked = true;
				}
				else
				{
					interceptMouseToolStripMenuItem.Checked = false;
				}

			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}

		}


		private void toolStripTextBoxDelay_TextChanged(object sender, EventArgs e)
		{
			SiAuto.Main.EnterMethod(this, "toolStripTextBoxDelay_TextChanged");
			try
			{
				SiAuto.Main.LogString(Level.Verbose, "toolStripTextBoxDelay_TextChanged", toolStripTextBoxDelay.Text);

				// Valid text becomes the new fallback and updates KeyAfterDelay. This handler does
				// not call Settings.Default.Save.
				if (IsTextValid(toolStripTextBoxDelay.Text))
				{
					LastValidText = toolStripTextBoxDelay.Text;
					Settings.Default.KeyAfterDelay = Convert.ToInt32(LastValidText.ToString());
					if (_clientsConfiguration != null)
					{
						_clientsConfiguration.LoadDefaultSettings();
					}
				}
				else
				{
					// Invalid input is reverted, for example "2500" back to the previous "250".
					// The revert raises TextChanged again, which then validates LastValidText.
					toolStripTextBoxDelay.Text = LastValidText;
				}
			}
			catch (NullReferenceException nullException)
			{
				SiAuto.Main.LogException(nullException);
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "toolStripTextBoxDelay_TextChanged");
			}
		}

		private static bool IsTextValid(string value)
		{
			SiAuto.Main.EnterMethod("IsTextValid");
			try
			{
				if (string.IsNullOrEmpty(value))
				{
					return false;
				}

				int result;
				if (int.TryParse(value, out result))
				{
					// Accepts 1 to 2000 inclusive: "0" and "2001" fail, "2000" passes, and
					// non-numeric or empty text fails.
					if (Enumerable.Range(1, 2000).Contains(result))
					{
						// within range
						return true;
					}

					// outside range
					return false;
				}

				return false;
			}
			finally
			{
				SiAuto.Main.LeaveMethod("IsTextValid");
			}
		}

		#endregion

		/// <summary>
		/// Clean up objects used by the form
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			SiAuto.Main.LogMessage("Calling UnregisterClipboardViewer from Dispose");
			// The form leaves the clipboard viewer chain before the designer components and the
			// base form are disposed.
			UnregisterClipboardViewer();

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
