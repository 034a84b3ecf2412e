/*
 * Runs a loopback TCP listener that accepts local client connections and relays each client's
 * requests to the rest of the program as events. Run starts a background thread for StartServer,
 * which binds the listener and then starts a second background thread for ListenForClients. That
 * loop accepts each connection, numbers it, adds it to the form's shared client list, wires its
 * events to the handlers here and gives it its own communication thread. Every private handler
 * then re-raises the matching public event with this Server as sender and new args copying the
 * client's data.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gurock.SmartInspect;

namespace DesktopDialing
{
	class Server
	{
		/// <summary>
		/// Created and started in StartServer; ListenForClients is launched only after Start
		/// succeeds, so the accept loop always runs on a listener that is already started.
		/// </summary>
		TcpListener tcplistener;
		Thread listenThread;
		internal const int TcpPort = 59230;  //This is the port the Client programs will tell the user to use.  
		const int MessageLength = 5000;

		/// <summary>
		/// Subscribers to the ConnectedClientArgs events below see this Server as sender, not the
		/// client object, so the client ID in the args is the only way to tell which client asked.
		/// </summary>
		public event EventHandler<DisconnectedClientArgs> disconnectedclient_server;
		public event EventHandler<ConnectedClientArgs> connectedclient_server;
		public event EventHandler<ConnectedClientArgs> MakeCallSet_Server;
		public event EventHandler<ConnectedClientArgs> ClearConnectionSet_Server;
		public event EventHandler<ConnectedClientArgs> DeflectCallSet_Server;
		public event EventHandler<ConnectedClientArgs> HoldCallSet_Server;
		public event EventHandler<ConnectedClientArgs> AnswerCallSet_Server;
		public event EventHandler<ConnectedClientArgs> RetrieveCallSet_Server;
		public event EventHandler<ConnectedClientArgs> TransferCallSet_Server;
		public event EventHandler<ConnectedClientArgs> CancelActionSet_Server;
		public event EventHandler<ConnectedClientArgs> MakeCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> ClearConnectionDelete_Server;
		public event EventHandler<ConnectedClientArgs> DeflectCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> HoldCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> AnswerCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> RetrieveCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> TransferCallDelete_Server;
		public event EventHandler<ConnectedClientArgs> CancelActionDelete_Server;

		public event EventHandler<HotKeyMonitorStatusArgs> HotKeyMonitorStatus_Server;
		public event EventHandler<ServerUrlArgs> ServerUrlSet_Server;

		/// <summary>
		/// Only the most recent client is held here; each earlier connection lives on in the client
		/// object that was built from it and added to the form's list.
		/// </summary>
		private TcpClient tcpclient;  //this is the client used for this instance of serversocket (whenever there is a new connection, a new tcpclient will be created in listenforclients, and this will be reassigned to that client)
		/// <summary>
		/// Starts at 0 and changes only in ListenForClients, so numbers only go up and are never
		/// handed out twice while this Server lives.
		/// </summary>
		private int ID;  //ID given to each newly connected client

		/// <summary>
		/// Does nothing beyond logging entry and exit; nothing listens until Run is called.
		/// </summary>
		public Server()
		{
			SiAuto.Main.EnterMethod(this, "ServerSocket ctor");

			try
			{
			
			}
			finally
			{
				SiAuto.Main.LeaveMethod(this, "ServerSocket ctor ");
			}

		}

		/// <summary>
		/// Returns at once without waiting for the bind, so the port may not be listening yet when
		/// Run returns.
		/// </summary>
		public void Run()
		{
			SiAuto.Main.EnterMethod("ServerSocket Run");

			try
			{
				//run the server in its own thread so it doesn't tie up the Form
				Thread runServerThread = new Thread(new ThreadStart(StartServer));
				// A background thread, so it never keeps the process alive once the foreground
				// threads end.
				runServerThread.IsBackground = true;
				runServerThread.Start();

			}
			finally
			{
				SiAuto.Main.LeaveMethod("ServerSocket Run");
			}
		}

		/// <summary>
		/// Binds the listener, then hands accepting to a separate thread, so this thread ends right
		/// after setup. If the port is already taken, the error is logged and no client can connect.
		/// </summary>
		void StartServer()
		{
			SiAuto.Main.EnterThread(Level.Verbose, "StartServer");
			try
			{
				PrintLoopbackAddress();

				// Binding to IPAddress.Loopback accepts connections only from programs on this
				// machine.
				tcplistener = new TcpListener(IPAddress.Loopback, FormWithTreeControl.serverport);   //listen at the loopback address on the configured server port
				tcplistener.Start();
				SiAuto.Main.LogMessage("Serve: Start the tcplistener at address:{0} and port:{1}", IPAddress.Loopback, FormWithTreeControl.serverport);

				// Accepting gets its own thread because AcceptTcpClient blocks; being a background
				// thread, it does not hold up process exit while it waits.
				listenThread = new Thread(ListenForClients);
				listenThread.Name = "ListenForClients Thread";
				listenThread.IsBackground = true;
				listenThread.Start();
				SiAuto.Main.LogMessage("Serve: Start the thread that will listen for Clients");
			}
			catch (SocketException exception)
			{
				SiAuto.Main.LogException(exception);
			}
			finally
			{
				SiAuto.Main.LeaveThread("StartServer");
			}
		}

		public void PrintLoopbackAddress()
		{
			string IPv4LoopbackAddress = IPAddress.Loopback.ToString();
			SiAuto.Main.LogString(Level.Verbose, "Loopback address:{0} ", IPv4LoopbackAddress);
		}

		void ListenForClients()
		{
			SiAuto.Main.EnterThread(Level.Verbose, "ListenForClients Thread");
			
			try
			{
				// There is no stop condition, so the loop ends only if an exception escapes it;
				// the finally block then logs the thread's exit.
				while (true)
				{

					tcpclient = tcplistener.AcceptTcpClient();  //blocks the thread until a client connects
					// Incremented before the client is built, so the new client gets the next
					// number: after two accepted clients ID goes from 2 to 3, and the very first
					// client gets 1.
					ID++;
					// The client is put in the form's shared list before its handlers are wired
					// and its thread is started, so it is already listed by the time it can raise
					// any request.
					client newclient = new client(tcpclient, ID);
										
					//add the client to our client list
					FormWithTreeControl.getClientList().Add(newclient);

					//delegates or event handlers from the client class back to the server class
					newclient.disconnectedclient_client += disconnectedclient_client_Handler;
					// Every subscription is attached before the client's thread starts below, so
					// no request that thread processes can be raised while these handlers are
					// still missing.
					newclient.getMyApiProcess().MakeCallSet_ProcessApiMessage += MakeCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().ClearConnectionSet_ProcessApiMessage += ClearConnectionSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().DeflectCallSet_ProcessApiMessage += DeflectCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().HoldCallSet_ProcessApiMessage += HoldCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().AnswerCallSet_ProcessApiMessage += AnswerCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().RetrieveCallSet_ProcessApiMessage += RetrieveCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().TransferCallSet_ProcessApiMessage += TransferCallSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().CancelActionSet_ProcessApiMessage += CancelActionSet_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().MakeCallDelete_ProcessApiMessage += MakeCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().ClearConnectionDelete_ProcessApiMessage += ClearConnectionDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().DeflectCallDelete_ProcessApiMessage += DeflectCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().HoldCallDelete_ProcessApiMessage += HoldCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().AnswerCallDelete_ProcessApiMessage += AnswerCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().RetrieveCallDelete_ProcessApiMessage += RetrieveCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().TransferCallDelete_ProcessApiMessage += TransferCallDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().CancelActionDelete_ProcessApiMessage += CancelActionDelete_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().HotKeyMonitorStatus_ProcessApiMessage += HotKeyMonitorStatus_ProcessApiMessage_Handler;
					newclient.getMyApiProcess().ServerUrlSet_ProcessApiMessage += ServerUrlSet_ProcessApiMessage_Handler;

					//create a new thread for handling client communication 
					Thread clientThread = new Thread(newclient.HandleClientCommunication);
					// Each client gets its own background thread, named with its ID so it can be
					// picked out in logs and the debugger.
					clientThread.IsBackground = true;
					clientThread.Name = "HandleClientComm Thread for Client ID: " + newclient.getClientID();
					clientThread.Start();
					SiAuto.Main.LogInt(Level.Verbose, "ListenForClients: created the thread to handle client communication for client ID", ID);

					//notify the Form that a client has connected
					{
						// Raised last, after the client is listed and already running, and on this
						// listener thread rather than the UI thread, so a form handler must
						// marshal any control updates.
						if (connectedclient_server != null)
						{
							connectedclient_server(this, new ConnectedClientArgs(newclient.getClientID()));
						}
					}
				}

			}

			finally
			{
				SiAuto.Main.LeaveThread(Level.Verbose, "ListenForClients Thread");
			}

		}


		/// <summary>
		/// Copies the client's disconnected ID into new DisconnectedClientArgs with this Server as
		/// the sender.
		/// </summary>
		private void disconnectedclient_client_Handler(object sender, DisconnectedClientArgs e)
		{
			if (disconnectedclient_server != null)
			{
				disconnectedclient_server(this, new DisconnectedClientArgs(e.DisconnectedCliendIdValue));
			}
		}
		/// <summary>
		/// Each handler from here on has the same shape: if the matching public event has a
		/// subscriber, raise it with this Server as sender and new args holding the same client ID;
		/// with no subscriber the request is dropped silently.
		/// </summary>
		private void MakeCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (MakeCallSet_Server != null)
			{
				MakeCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void ClearConnectionSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (ClearConnectionSet_Server != null)
			{
				ClearConnectionSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void DeflectCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (DeflectCallSet_Server != null)
			{
				DeflectCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void HoldCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (HoldCallSet_Server != null)
			{
				HoldCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void AnswerCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (AnswerCallSet_Server != null)
			{
				AnswerCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void RetrieveCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (RetrieveCallSet_Server != null)
			{
				RetrieveCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void TransferCallSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (TransferCallSet_Server != null)
			{
				TransferCallSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void CancelActionSet_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (CancelActionSet_Server != null)
			{
				CancelActionSet_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		/// <summary>
		/// Copies both the hot-key status and the client ID into the new args.
		/// </summary>
		private void HotKeyMonitorStatus_ProcessApiMessage_Handler(object sender, HotKeyMonitorStatusArgs e)
		{
			if (HotKeyMonitorStatus_Server != null)
			{
				HotKeyMonitorStatus_Server(this, new HotKeyMonitorStatusArgs(e.hotkeymonitorstatus, e.ConnectedCliendIdValue));  
			}
		}
		/// <summary>
		/// Copies only the URL string, so the subscriber to ServerUrlSet_Server cannot tell which
		/// client sent it.
		/// </summary>
		private void ServerUrlSet_ProcessApiMessage_Handler(object sender, ServerUrlArgs e)
		{
			if (ServerUrlSet_Server != null)
			{
				ServerUrlSet_Server(this, new ServerUrlArgs(e.server_url_string));
			}
		}
		/// <summary>
		/// The Delete handlers mirror the Set handlers above, one per action, each forwarding to
		/// its own Delete event.
		/// </summary>
		private void MakeCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (MakeCallDelete_Server != null)
			{
				MakeCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void ClearConnectionDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (ClearConnectionDelete_Server != null)
			{
				ClearConnectionDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void DeflectCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (DeflectCallDelete_Server != null)
			{
				DeflectCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void HoldCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (HoldCallDelete_Server != null)
			{
				HoldCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void AnswerCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (AnswerCallDelete_Server != null)
			{
				AnswerCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void RetrieveCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (RetrieveCallDelete_Server != null)
			{
				RetrieveCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void TransferCallDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (TransferCallDelete_Server != null)
			{
				TransferCallDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
		private void CancelActionDelete_ProcessApiMessage_Handler(object sender, ConnectedClientArgs e)
		{
			if (CancelActionDelete_Server != null)
			{
				CancelActionDelete_Server(this, new ConnectedClientArgs(e.ConnectedClientIdValue));
			}
		}
	}
  
}
