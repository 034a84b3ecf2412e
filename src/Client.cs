using Gurock.SmartInspect;
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace DesktopDialing
{
    /// <summary>
    /// Carries the id of a client whose connection ended. It is raised once per client, just before
    /// its communication loop exits.
    /// </summary>
    public class DisconnectedClientArgs : EventArgs
    {
        public int DisconnectedCliendIdValue { get; private set; }

        public DisconnectedClientArgs(int value)
        {
            DisconnectedCliendIdValue = value;
        }
    }

    /// <summary>
    /// One connected TCP client. It owns the stream, the queue of received frames, a worker that
    /// processes API messages, and a fixed table of eight button configurations.
    /// </summary>
    public class client
    {
        int id;
        TcpClient tcpClient;
        NetworkStream clientstream;
        ArrayList messageList;
        ProcessApiMessage myApiProcess;
        ButtonConfiguration[] myButtonConfigurationArray;

        /// <summary>
        /// Volatile is not needed here because the flag is only read and written through its
        /// accessors. Those accessors give no cross-thread ordering guarantee.
        /// </summary>
        bool Hot_Key_Monitor = false;

        const int maxButtonConfigurations = 8;

        /// <summary>
        /// These flags are written by other threads and polled by the loops, so volatile keeps each
        /// loop from caching a stale value.
        /// </summary>
        volatile bool Terminate_Client_Connection_Thread = false;
        volatile bool Terminate_ProcessApi_Thread = false;

        public client(TcpClient tcpClient, int id)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "client ctor");
            try
            {
                Hot_Key_Monitor = false;
                this.id = id;
                this.tcpClient = tcpClient;

                //each client has an array with all button configurations
                myButtonConfigurationArray = new ButtonConfiguration[maxButtonConfigurations];
                // Fills every slot with a placeholder before the worker is created. Lookups and
                // uniqueness checks can then index any of the eight slots without finding null.
                EmptyClientButtonConfigurationArray();

                //the thread that processes the api messages
                myApiProcess = new ProcessApiMessage(this);
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "client ctor");
            }
        }

        public void Stop_Client_Connection_Thread()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "Stop_Client_Connection_Thread");
            try
            {
                this.Terminate_Client_Connection_Thread = true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "Stop_Client_Connection_Thread");
            }
        }

        public void Stop_Client_ProcessApi_Thread()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "Stop_Client_ProcessApi_Thread");
            try
            {
                this.Terminate_ProcessApi_Thread = true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "Stop_Client_ProcessApi_Thread");
            }
        }

        public bool getTerminate_ProcessApi_Thread_flag()
        {
            return Terminate_ProcessApi_Thread;
        }

        public client getClient()
        {
            return this;
        }

        public TcpClient getTcpClient()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "getTcpClient");
            try
            {
                return tcpClient;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "getTcpClient");
            }
        }

        private void setTcpClient(TcpClient tcpClient)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "setTcpClient");
            try
            {
                this.tcpClient = tcpClient;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "setTcpClient");
            }
        }

        public ProcessApiMessage getMyApiProcess()
        {
            return myApiProcess;
        }

        private void setMyApiProcess(ProcessApiMessage myApiProcess)
        {
            this.myApiProcess = myApiProcess;
        }

        public ButtonConfiguration[] getMyButtonConfigurationArray()
        {
            return myButtonConfigurationArray;
        }

        public void setMyButtonConfigurationArray(ButtonConfiguration[] myButtonConfigurationArray)
        {
            this.myButtonConfigurationArray = myButtonConfigurationArray;
        }

        public bool getHotKeyMonitor()
        {
            return Hot_Key_Monitor;
        }

        public void setHotKeyMonitor(bool value)
        {
            this.Hot_Key_Monitor = value;
        }

        public int getClientID()
        {
            return id;
        }

        private void setClientID(int id)
        {
            this.id = id;
        }

        public NetworkStream getClientStream()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "getClientStream");
            try
            {
                return clientstream;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "getClientStream");
            }
        }

        private void setClientStream(NetworkStream clientstream)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "setClientStream");
            try
            {
                this.clientstream = clientstream;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "setClientStream");
            }
        }

        public ArrayList getMessageList()
        {
            return messageList;
        }

        private void setMessageList(ArrayList messageList)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "setMessageList");
            try
            {
                this.messageList = messageList;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "setMessageList");
            }
        }

        /// <summary>
        /// Maps a wire identifier byte to a slot index: 7→0, 16→1, 22→2, 28→3, 34→4, 40→5, 46→6,
        /// 55→7. Any other byte falls back to slot 0. The number of keys printed depends on the
        /// key-combination number, and anything other than 1 or 2 prints all three keys.
        /// </summary>
        public String ToString(byte identifier)
        {
            int identifier_converted = 0;

            switch (identifier)
            {
                case ProcessApiMessage.Button_Combination_MakeCall_Request: identifier_converted = 0; break;
                case ProcessApiMessage.Button_Combination_ClearConnection_Request: identifier_converted = 1; break;
                case ProcessApiMessage.Button_Combination_DeflectCall_Request: identifier_converted = 2; break;
                case ProcessApiMessage.Button_Combination_HoldCall_Request: identifier_converted = 3; break;
                case ProcessApiMessage.Button_Combination_AnswerCall_Request: identifier_converted = 4; break;
                case ProcessApiMessage.Button_Combination_RetrieveCall_Request: identifier_converted = 5; break;
                case ProcessApiMessage.Button_Combination_TransferCall_Request: identifier_converted = 6; break;
                case ProcessApiMessage.Button_Combination_CancelAction_Request: identifier_converted = 7; break;
                default: break;
            }

            String ClientId_string = getClientID().ToString();
            KeysConverter KeyConverter = new KeysConverter();

            String MouseEventString;

            String key1_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier_converted].GetKey1());
            String key2_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier_converted].GetKey2());
            String key3_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier_converted].GetKey3());
            String keyCombinationTypeInt_string = myButtonConfigurationArray[identifier_converted].GetKeyCombinationNumber().ToString();
            MouseEventString = HelperFunctions.convertMouseEventToString(myButtonConfigurationArray[identifier_converted].getMouseEvent());

            int keyCombinationTypeInt = myButtonConfigurationArray[identifier_converted].GetKeyCombinationNumber();

            String Key1 = String.Format(" key1:{0}({1})", key1_string, myButtonConfigurationArray[identifier_converted].GetKey1());
            String Key2 = String.Format(" key2:{0}({1})", key2_string, myButtonConfigurationArray[identifier_converted].GetKey2());
            String Key3 = String.Format(" key3:{0}({1})", key3_string, myButtonConfigurationArray[identifier_converted].GetKey3());

            switch (keyCombinationTypeInt)
            {
                case 1: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                case 2: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                case 3: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + Key3 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                default: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + Key3 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
            }
        }

        /// <summary>
        /// Like the byte overload, but the identifier is used directly as a slot index. It must be
        /// in 0..7, or the array access throws.
        /// </summary>
        public String ToString(int identifier)
        {
            String ClientId_string = getClientID().ToString();
            KeysConverter KeyConverter = new KeysConverter();

            String MouseEventString;

            String key1_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier].GetKey1());
            String key2_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier].GetKey2());
            String key3_string = KeyConverter.ConvertToString(myButtonConfigurationArray[identifier].GetKey3());
            String keyCombinationTypeInt_string = myButtonConfigurationArray[identifier].GetKeyCombinationNumber().ToString();
            MouseEventString = HelperFunctions.convertMouseEventToString(myButtonConfigurationArray[identifier].getMouseEvent());

            int keyCombinationTypeInt = myButtonConfigurationArray[identifier].GetKeyCombinationNumber();

            String Key1 = String.Format(" key1:{0}({1})", key1_string, myButtonConfigurationArray[identifier].GetKey1());
            String Key2 = String.Format(" key2:{0}({1})", key2_string, myButtonConfigurationArray[identifier].GetKey2());
            String Key3 = String.Format(" key3:{0}({1})", key3_string, myButtonConfigurationArray[identifier].GetKey3());

            switch (keyCombinationTypeInt)
            {
                case 1: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                case 2: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                case 3: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + Key3 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
                default: return " Client ID: " + ClientId_string + " Button Configuration:" + Key1 + Key2 + Key3 + " KeyNumber:" + keyCombinationTypeInt_string + " mousebuttonstring:" + MouseEventString;
            }
        }

        /// <summary>
        /// Frames a message as one length byte followed by the payload. The length is cast to byte,
        /// so a payload of 256 bytes or more gets a truncated prefix, for example 300 becomes 44.
        /// Write failures are logged, not rethrown. Nothing is written before the stream is
        /// assigned or when it cannot write.
        /// </summary>
        public void Send_Message(byte[] message)
        {
            int i = 0;

            byte[] byteArrayWithMessageLengthPrefix = new byte[message.Length + 1];

            byteArrayWithMessageLengthPrefix[0] = (byte)message.Length; //set length to the byte array. byte[0] is the length of the message in byte[1..255]

            for (i = 0; i < message.Length; i++)
            {
                byteArrayWithMessageLengthPrefix[i + 1] = message[i];
            }
            Gurock.SmartInspect.SiAuto.Main.LogInt(Level.Debug, "Clients: Send_Message() prefix the message with its message length", message.Length);

            try
            {
                if (clientstream != null)
                {
                    if (clientstream.CanWrite)
                    {
                        clientstream.Write(byteArrayWithMessageLengthPrefix, 0, byteArrayWithMessageLengthPrefix.Length);
                        clientstream.Flush();
                    }
                }

            }
            catch (IOException exception)
            {
                Gurock.SmartInspect.SiAuto.Main.LogException(exception);
            }
        }

        /// <summary>
        /// The placeholder slot is (-1, -1, -1, 0, 0). It is also used to clear a client's
        /// configurations when the client disconnects.
        /// </summary>
        private void EmptyClientButtonConfigurationArray()
        {
            for (int i = 0; i < maxButtonConfigurations; i++)
            {
                myButtonConfigurationArray[i] = new ButtonConfiguration(-1, -1, -1, 0, 0);
            }
        }

        public event EventHandler<DisconnectedClientArgs> disconnectedclient_client = null;

        /// <summary>
        /// Runs on the per-client connection thread. It assigns the stream and message list first,
        /// because the API worker started here reads them. It then reads up to 256 bytes at a time
        /// and splits them into frames. A read of zero, or an exception that leaves bytesRead at
        /// zero, is treated as a disconnect.
        /// </summary>
        public void HandleClientCommunication()
        {
            Gurock.SmartInspect.SiAuto.Main.EnterThread(Level.Verbose, "HandleClientCommunication Thread for clientID:{0}", getClientID());
            try
            {
                SiAuto.Main.LogMessage("Init HandleClientCommunication Thread for clientID:{0}", getClientID());
                // The stream and list must exist before the worker thread starts. Otherwise
                // Process could see them as null.
                clientstream = tcpClient.GetStream();
                messageList = ArrayList.Synchronized(new ArrayList());

                //setup a new myApiProcess thread, that handles the arrivment of api messages
                Thread myApiProcessThread = new Thread(new ThreadStart(myApiProcess.Process));
                // Background, so this thread does not keep the process alive at exit.
                myApiProcessThread.IsBackground = true;
                myApiProcessThread.Name = "myApiProcess Thread for Client ID: " + getClientID();
                myApiProcessThread.Start();

                byte[] message = new byte[256];
                while (!Terminate_Client_Connection_Thread)
                {
                    int bytesRead = 0;

                    try
                    {
                        // One read can hold several frames, or only part of one. A frame split
                        // across reads is dropped by process_message, not buffered.
                        bytesRead = clientstream.Read(message, 0, 256);
                        if (bytesRead > 0)
                        {
                            byte[] recieveBytes = new byte[bytesRead];
                            for (int i = 0; i < bytesRead; i++)
                            {
                                recieveBytes[i] = message[i];
                            }
                            Gurock.SmartInspect.SiAuto.Main.LogInt(Level.Debug, "Clients: HandleClientCommunication() Client with ID", getClientID());
                            Gurock.SmartInspect.SiAuto.Main.LogInt(Level.Debug, "Clients: HandleClientCommunication() has send a message of size", bytesRead);
                            process_message(recieveBytes);
                        }
                    }
                    catch (Exception exception)
                    {
                        Gurock.SmartInspect.SiAuto.Main.LogException(exception);
                    }

                    // The exception path also lands here with bytesRead at 0, so any read error
                    // removes the client.
                    if (bytesRead == 0)
                    {
                        // The order matters: the client is removed from the shared list before its
                        // slots are emptied, and before listeners are notified.
                        FormWithTreeControl.removeClientFromClientList(this.id); //remove the client from client list
                        EmptyClientButtonConfigurationArray();                   //remove all configurations for that client
                        Gurock.SmartInspect.SiAuto.Main.LogMessage("Clients: HandleClientCommunication() Client removed from ClientList with ID: {0} ", this.id);


                        if (disconnectedclient_client != null)
                        {
                            disconnectedclient_client(this, new DisconnectedClientArgs(this.id));
                        }
                        break;
                    }
                }

                // Tells the API worker to stop, before the socket is closed.
                Stop_Client_ProcessApi_Thread();

                tcpClient.Close();
                Gurock.SmartInspect.SiAuto.Main.LogString(Level.Verbose, "Clients: HandleClientCommunication() tcpClient.Close()", "");
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveThread(Level.Verbose, "HandleClientCommunication Thread for clientID:{0}", getClientID());
            }
        }

        /// <summary>
        /// Splits a buffer into frames of the form [len][len bytes] and queues each payload. It
        /// stops at a zero length byte, at the end of the buffer, or at a frame that overruns the
        /// data. Example: 02 AA BB 01 CC gives {AA BB} and {CC}.
        /// </summary>
        private void process_message(byte[] bytes)
        {
            byte[] new_bytes;
            int j = 0;
            int i = 0;

            while (i < bytes.Length && bytes[i] != 0)
            {
                // Guards against a length prefix that claims more bytes than were received.
                // Without it the copy would index past the end of the buffer.
                if (i + 1 + bytes[i] > bytes.Length)
                {
                    Gurock.SmartInspect.SiAuto.Main.LogInt(Level.Warning, "Clients: process_message() frame length exceeds received data at offset", i);
                    break;
                }
                new_bytes = new byte[bytes[i]];
                j = 0;
                for (; j < new_bytes.Length; j++)
                {
                    new_bytes[j] = bytes[i + 1 + j];
                }
                messageList.Add(new_bytes);
                i = i + bytes[i] + 1;
            }
        }

        /// <summary>
        /// True when no slot of this client equals the given configuration, compared with
        /// ButtonConfiguration.Equals. Empty placeholder slots take part in the comparison too.
        /// </summary>
        public bool isCombUniqueForClient(ButtonConfiguration buttonconf)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "isCombUniqueForClient(ButtonConfiguration buttonconf)");
            try
            {
                for (int i = 0; i < maxButtonConfigurations; i++)
                {
                    if (this.myButtonConfigurationArray[i].Equals(buttonconf))
                    {
                        Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueForClient", false);
                        return false;
                    }
                }
                Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueForClient", true);
                return true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "isCombUniqueForClient(ButtonConfiguration buttonconf)");
            }
        }

        /// <summary>
        /// Same check, but skips slot `identifier`, so reassigning a slot to its current value
        /// still counts as unique.
        /// </summary>
        public bool isCombUniqueForClient(ButtonConfiguration buttonconf, int identifier)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "isCombUniqueForClient(ButtonConfiguration buttonconf, int identifier)");
            try
            {
                for (int i = 0; i < maxButtonConfigurations; i++)
                {
                    if (i != identifier)
                    {
                        if (this.myButtonConfigurationArray[i].Equals(buttonconf))
                        {
                            Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueForClient with identifier", false);
                            return false;
                        }
                    }
                }
                Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueForClient with identifier", true);
                return true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "isCombUniqueForClient(ButtonConfiguration buttonconf, int identifier)");
            }
        }

        /// <summary>
        /// Scans every slot of every listed client, this client included. The count from
        /// getConnectedClients must not exceed the client list length, or the index fails.
        /// </summary>
        public bool isCombUniqueAmongAllClients(ButtonConfiguration buttonconf)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "isCombUniqueAmongAllClients(ButtonConfiguration buttonconf)");
            try
            {
                for (int i = 0; i < FormWithTreeControl.getConnectedClients(); i++)
                {
                    for (int j = 0; j < maxButtonConfigurations; j++)
                    {
                        if (FormWithTreeControl.getClientList()[i].myButtonConfigurationArray[j].Equals(buttonconf))
                        {
                            Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueAmongAllClients", false);
                            return false;
                        }
                    }
                }

                Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueAmongAllClients", true);
                return true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "isCombUniqueAmongAllClients(ButtonConfiguration buttonconf)");
            }
        }

        /// <summary>
        /// Skips the client whose id equals clientid, so a client is not compared with its own
        /// configurations.
        /// </summary>
        public bool isCombUniqueAmongAllClients(ButtonConfiguration buttonconf, int clientid)
        {
            Gurock.SmartInspect.SiAuto.Main.EnterMethod(this, "isCombUniqueAmongAllClients(ButtonConfiguration buttonconf, int clientid)");
            try
            {
                for (int i = 0; i < FormWithTreeControl.getConnectedClients(); i++)
                {
                    if (clientid != FormWithTreeControl.getClientList()[i].getClientID())
                    {
                        for (int j = 0; j < maxButtonConfigurations; j++)
                        {
                            if (FormWithTreeControl.getClientList()[i].myButtonConfigurationArray[j].Equals(buttonconf))
                            {
                                Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueAmongAllClients with clientid", false);
                                return false;
                            }
                        }
                    }
                }

                Gurock.SmartInspect.SiAuto.Main.LogBool(Level.Message, "isCombUniqueAmongAllClients with clientid", true);
                return true;
            }
            finally
            {
                Gurock.SmartInspect.SiAuto.Main.LeaveMethod(this, "isCombUniqueAmongAllClients(ButtonConfiguration buttonconf, int clientid)");
            }
        }
    }
}
