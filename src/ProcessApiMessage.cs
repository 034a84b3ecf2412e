/*
 * Serves one connected client in a polling loop. Process repeatedly takes the oldest raw message
 * from the client's message list, dispatches on its first byte, answers with a single-byte
 * response code and then removes the message. Button-combination requests go through
 * FillDatafromMessage and FillKeys. These decode up to three two-byte keys, set aside one mouse
 * event, check the keys and their uniqueness, store an accepted combination in the client's
 * eight-slot ButtonConfiguration array and raise the matching Set event. Delete requests reset a
 * slot and raise the matching Delete event, IP address messages decode a UTF-8 string for
 * ServerUrlSet_ProcessApiMessage, and monitoring requests toggle the client's hot-key flag. All
 * events are raised synchronously on the thread that runs Process.
 */
using System;
using System.Linq;
using System.Text;

using Gurock.SmartInspect;

namespace DesktopDialing
{
    /// <summary>
    /// One instance serves one client object. The fields command, numberOfKeys and result are
    /// overwritten for every button-combination request and are shared by all methods of the
    /// instance, so their values describe only the most recent such request.
    /// </summary>
    public class ProcessApiMessage
    {
        #region Message constants and events.

        //General
        public const byte Keep_Alive_Request = 0x00;
        /// <summary>
        /// Each constant is chained to the one before it by +0x01, so the compiler works out the
        /// values. Starting from Keep_Alive_Request = 0x00, this run ends at
        /// Monitoring_Stop_Response = 0x06, and inserting or removing a constant in a chain shifts
        /// every value after it.
        /// </summary>
        public const byte Keep_Alive_Response = Keep_Alive_Request + 0x01;
        public const byte Monitoring_Start_Request = Keep_Alive_Response + 0x01;
        public const byte Monitoring_Start_Response_Accepted = Monitoring_Start_Request + 0x01;
        public const byte Monitoring_Start_Response_Rejected_Button_Combination_Missing = Monitoring_Start_Response_Accepted + 0x01;
        public const byte Monitoring_Stop_Request = Monitoring_Start_Response_Rejected_Button_Combination_Missing + 0x01;
        public const byte Monitoring_Stop_Response = Monitoring_Stop_Request + 0x01;
        

        //Button combination make call
        public const byte Button_Combination_MakeCall_Request = Monitoring_Stop_Response + 0x01;
        /// <summary>
        /// Every button action uses the same six-code layout counted from its request byte:
        /// Request, Accepted (+1), Rejected_Wrong_Keys (+2), Rejected_Wrong_Combination (+3),
        /// Pressed_Request (+4) and Pressed_Response (+5). For make call that is 0x07 through 0x0C.
        /// </summary>
        public const byte Button_Combination_MakeCall_Response_Accepted = Button_Combination_MakeCall_Request + 0x01;
        public const byte Button_Combination_MakeCall_Response_Rejected_Wrong_Keys = Button_Combination_MakeCall_Response_Accepted + 0x01;
        public const byte Button_Combination_MakeCall_Response_Rejected_Wrong_Combination = Button_Combination_MakeCall_Response_Rejected_Wrong_Keys + 0x01;
        
        public const byte Button_Combination_MakeCall_Pressed_Request = Button_Combination_MakeCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_MakeCall_Pressed_Response = Button_Combination_MakeCall_Pressed_Request + 0x01;

        //Button combination clear connection
        public const byte Button_Combination_ClearConnection_Request = 0x10;
        /// <summary>
        /// The clear-connection group restarts at a fixed 0x10, directly after
        /// ClickToDial_Terminate_Response = 0x0F. The later fixed bases 0x16, 0x1C, 0x22, 0x28 and
        /// 0x2E are each the previous base plus six, so the groups sit back to back with no gaps.
        /// Process switches on these values, and C# rejects duplicate case labels, so an edit that
        /// makes two handled codes equal stops the build.
        /// </summary>
        public const byte Button_Combination_ClearConnection_Response_Accepted = Button_Combination_ClearConnection_Request + 0x01;
        public const byte Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys = Button_Combination_ClearConnection_Response_Accepted + 0x01;
        public const byte Button_Combination_ClearConnection_Response_Rejected_Wrong_Combination = Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_ClearConnection_Pressed_Request = Button_Combination_ClearConnection_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_ClearConnection_Pressed_Response = Button_Combination_ClearConnection_Pressed_Request + 0x01;


        //Button combination deflect call
        public const byte Button_Combination_DeflectCall_Request = 0x16;
        public const byte Button_Combination_DeflectCall_Response_Accepted = Button_Combination_DeflectCall_Request + 0x01;
        public const byte Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys = Button_Combination_DeflectCall_Response_Accepted + 0x01;
        public const byte Button_Combination_DeflectCall_Response_Rejected_Wrong_Combination = Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_DeflectCall_Pressed_Request = Button_Combination_DeflectCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_DeflectCall_Pressed_Response = Button_Combination_DeflectCall_Pressed_Request + 0x01;

        //Button combination hold call
        public const byte Button_Combination_HoldCall_Request = 0x1C;
        public const byte Button_Combination_HoldCall_Response_Accepted = Button_Combination_HoldCall_Request + 0x01;
        public const byte Button_Combination_HoldCall_Response_Rejected_Wrong_Keys = Button_Combination_HoldCall_Response_Accepted + 0x01;
        public const byte Button_Combination_HoldCall_Response_Rejected_Wrong_Combination = Button_Combination_HoldCall_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_HoldCall_Pressed_Request = Button_Combination_HoldCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_HoldCall_Pressed_Response = Button_Combination_HoldCall_Pressed_Request + 0x01;

        // Button combination answer call
        public const byte Button_Combination_AnswerCall_Request = 0x22;
        public const byte Button_Combination_AnswerCall_Response_Accepted = Button_Combination_AnswerCall_Request + 0x01;
        public const byte Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys = Button_Combination_AnswerCall_Response_Accepted + 0x01;
        public const byte Button_Combination_AnswerCall_Response_Rejected_Wrong_Combination = Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_AnswerCall_Pressed_Request = Button_Combination_AnswerCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_AnswerCall_Pressed_Response = Button_Combination_AnswerCall_Pressed_Request + 0x01;

        // Button combination retrieve Call
        public const byte Button_Combination_RetrieveCall_Request = 0x28;
        public const byte Button_Combination_RetrieveCall_Response_Accepted = Button_Combination_RetrieveCall_Request + 0x01;
        public const byte Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys = Button_Combination_RetrieveCall_Response_Accepted + 0x01;
        public const byte Button_Combination_RetrieveCall_Response_Rejected_Wrong_Combination = Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_RetrieveCall_Pressed_Request = Button_Combination_RetrieveCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_RetrieveCall_Pressed_Response = Button_Combination_RetrieveCall_Pressed_Request + 0x01;
       
        // Button combination transfer Call
        public const byte Button_Combination_TransferCall_Request = 0x2E;
        public const byte Button_Combination_TransferCall_Response_Accepted = Button_Combination_TransferCall_Request + 0x01;
        public const byte Button_Combination_TransferCall_Response_Rejected_Wrong_Keys = Button_Combination_TransferCall_Response_Accepted + 0x01;
        public const byte Button_Combination_TransferCall_Response_Rejected_Wrong_Combination = Button_Combination_TransferCall_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_TransferCall_Pressed_Request = Button_Combination_TransferCall_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_TransferCall_Pressed_Response = Button_Combination_TransferCall_Pressed_Request + 0x01;
        

        // Ip Address
        public const byte Ip_Address_Request = 0x34;
        /// <summary>
        /// The IP address triple takes 0x34 to 0x36, right after the transfer-call group ends at
        /// 0x33. Process handles Ip_Address_Response (0x35) coming in and sends
        /// Ip_Address_Response_ACK (0x36) back.
        /// </summary>
        public const byte Ip_Address_Response = Ip_Address_Request + 0x01;
        public const byte Ip_Address_Response_ACK = Ip_Address_Response + 0x01;

        // IP address update
        public const byte Ip_Address_Update = 0x55;
        /// <summary>
        /// The update triple sits at 0x55 to 0x57, just after the last delete ACK (0x54). With it,
        /// every code from 0x00 to 0x57 is used exactly once across this region.
        /// </summary>
        public const byte Ip_Address_Update_Response = Ip_Address_Update + 0x01;
        public const byte Ip_Address_Update_ACK = Ip_Address_Update_Response + 0x01;

        //Button combination cancel action
        public const byte Button_Combination_CancelAction_Request = 0x37;
        /// <summary>
        /// Cancel action uses the same six-code layout, 0x37 through 0x3C, starting right after
        /// Ip_Address_Response_ACK = 0x36.
        /// </summary>
        public const byte Button_Combination_CancelAction_Response_Accepted = Button_Combination_CancelAction_Request + 0x01;
        public const byte Button_Combination_CancelAction_Response_Rejected_Wrong_Keys = Button_Combination_CancelAction_Response_Accepted + 0x01;
        public const byte Button_Combination_CancelAction_Response_Rejected_Wrong_Combination = Button_Combination_CancelAction_Response_Rejected_Wrong_Keys + 0x01;

        public const byte Button_Combination_CancelAction_Pressed_Request = Button_Combination_CancelAction_Response_Rejected_Wrong_Combination + 0x01;
        public const byte Button_Combination_CancelAction_Pressed_Response = Button_Combination_CancelAction_Pressed_Request + 0x01;
     
        /// <summary>
        /// Each delete group is a triple of request, response and ACK, so the bases 0x3D, 0x40,
        /// 0x43 and so on up to 0x52 step by three, following the cancel-action group that ends at
        /// 0x3C.
        /// </summary>
        public const byte delete_Make_Call_Combination = 0x3D;
        public const byte delete_Make_Call_Combination_Response = delete_Make_Call_Combination + 0x01;
        public const byte delete_Make_Call_ACK = delete_Make_Call_Combination_Response + 0x01;

        public const byte delete_Clear_Call_Combination = 0x40;
        public const byte delete_Clear_Call_Combination_Response = delete_Clear_Call_Combination + 0x01;
        public const byte delete_Clear_Call_ACK = delete_Clear_Call_Combination_Response + 0x01;

        public const byte delete_Deflect_Call_Combination = 0x43;
        public const byte delete_Deflect_Call_Combination_Response = delete_Deflect_Call_Combination + 0x01;
        public const byte delete_Deflect_Call_ACK = delete_Deflect_Call_Combination_Response + 0x01;

        public const byte delete_Hold_Call_Combination = 0x46;
        public const byte delete_Hold_Call_Combination_Response = delete_Hold_Call_Combination + 0x01;
        public const byte delete_Hold_Call_ACK = delete_Hold_Call_Combination_Response + 0x01;

        public const byte delete_Answer_Call_Combination = 0x49;
        public const byte delete_Answer_Call_Combination_Response = delete_Answer_Call_Combination + 0x01;
        public const byte delete_Answer_Call_ACK = delete_Answer_Call_Combination_Response + 0x01;

        public const byte delete_Retrieve_Call_Combination = 0x4C;
        public const byte delete_Retrieve_Call_Combination_Response = delete_Retrieve_Call_Combination + 0x01;
        public const byte delete_Retrieve_Call_ACK = delete_Retrieve_Call_Combination_Response + 0x01;

        public const byte delete_Transfer_Call_Combination = 0x4F;
        public const byte delete_Transfer_Call_Combination_Response = delete_Transfer_Call_Combination + 0x01;
        public const byte delete_Transfer_Call_ACK = delete_Transfer_Call_Combination_Response + 0x01;

        public const byte delete_Cancel_Action_Combination = 0x52;
        public const byte delete_Cancel_Action_Combination_Response = delete_Cancel_Action_Combination + 0x01;
        public const byte delete_Cancel_Action_ACK = delete_Cancel_Action_Combination_Response + 0x01;

        //             Reject
        private const byte Unknown_Command_Response = 0x0D;
        /// <summary>
        /// These private codes fill 0x0D to 0x0F, the gap between the make-call group's last code
        /// 0x0C and the clear-connection base 0x10. Process sends Unknown_Command_Response for any
        /// unhandled byte and answers ClickToDial_Terminate_Request with
        /// ClickToDial_Terminate_Response.
        /// </summary>
        private const byte ClickToDial_Terminate_Request = 0x0E;
        private const byte ClickToDial_Terminate_Response = 0x0F;

        #endregion

        //Data from Message fields
        int messageLength;
        /// <summary>
        /// Holds the announced key count copied from byte 1 of the last button-combination request
        /// by FillDatafromMessage. FillKeys receives its own copy, so the mouse-event and length
        /// adjustments there never change this field.
        /// </summary>
        int numberOfKeys;

        /// <summary>
        /// First byte of the last button-combination request, stored by FillDatafromMessage and
        /// exposed through getCommand.
        /// </summary>
        byte command;

        /// <summary>
        /// Response byte from the most recent FillDatafromMessage call. Process overwrites it for
        /// every button-combination request just before sending it.
        /// </summary>
        byte result;

        /// <summary>
        /// The connection this instance serves. It supplies the message list, the termination flag,
        /// Send_Message, the eight-slot button configuration array and the two uniqueness checks
        /// used by FillKeys.
        /// </summary>
        client myclient;

        /// <summary>
        /// Each Set event is raised from FillKeys after an accepted combination has been stored in
        /// its slot and before Process sends the Accepted byte. Handlers run on the processing
        /// thread and receive the client's ID.
        /// </summary>
        public event EventHandler<ConnectedClientArgs> MakeCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> ClearConnectionSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> DeflectCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> HoldCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> AnswerCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> RetrieveCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> TransferCallSet_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> CancelActionSet_ProcessApiMessage;

        /// <summary>
        /// Each Delete event is raised from Process after the matching slot has been reset and
        /// before the delete response is sent. It also runs synchronously on the processing thread.
        /// </summary>
        public event EventHandler<ConnectedClientArgs> MakeCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> ClearConnectionDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> DeflectCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> HoldCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> AnswerCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> RetrieveCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> TransferCallDelete_ProcessApiMessage;
        public event EventHandler<ConnectedClientArgs> CancelActionDelete_ProcessApiMessage;

        /// <summary>
        /// Raised after the monitoring start or stop response has been sent, carrying the new flag
        /// value and the client ID.
        /// </summary>
        public event EventHandler<HotKeyMonitorStatusArgs> HotKeyMonitorStatus_ProcessApiMessage;
        /// <summary>
        /// Raised for both Ip_Address_Response and Ip_Address_Update, with the UTF-8 text decoded
        /// from the message, after the reply byte has been sent.
        /// </summary>
        public event EventHandler<ServerUrlArgs> ServerUrlSet_ProcessApiMessage;

        /// <summary>
        /// Only stores the client and starts no thread, so a caller has to run Process, which loops
        /// until the client's terminate flag is set. The finally block logs the client object and
        /// the method exit even if the assignment were to throw.
        /// </summary>
        public ProcessApiMessage(client myclient)
        {
            SiAuto.Main.EnterMethod(this, "ProcessApiMessage ctor");
            try
            {
                this.myclient = myclient;
            }
            finally
            {
                SiAuto.Main.LogObject(Level.Debug, "myClient", myclient);
                SiAuto.Main.LeaveMethod(this, "ProcessApiMessage ctor");
            }
        }

        /// <summary>
        /// Runs the consumer loop for one client and returns only when
        /// getTerminate_ProcessApi_Thread_flag reports true or an exception escapes. There is no
        /// catch, so an exception from any handler ends the loop and leaves the failing message at
        /// the head of the list, while the finally block still logs the thread exit.
        /// </summary>
        public void Process()
        {
            SiAuto.Main.EnterThread(Level.Verbose, "ProcessApiMessage Thread for clientID:{0}", myclient.getClientID());
            try
            {
                // messageLength starts at zero on every call to Process, and the loop itself never
                // changes it.
                messageLength = 0;
                // The flag is checked once per iteration, so after it is set, a message already
                // being handled is still finished and removed before the loop ends.
                while (!myclient.getTerminate_ProcessApi_Thread_flag())
                {
                    // The 50 ms sleep comes before each check, and at most one message is handled
                    // per iteration. The loop therefore handles no more than about 20 messages a
                    // second, so a backlog of 10 messages takes at least half a second to drain.
                    System.Threading.Thread.Sleep(50);

                    // A null or empty list just loops again. getMessageList is called anew for
                    // each access, so the check, the indexing and the RemoveAt at the end each use
                    // whatever list the client returns at that moment.
                    if (myclient.getMessageList() != null &&
                        myclient.getMessageList().Count > 0)
                    {
                        // Only the first byte of the head message selects the handler; the helpers
                        // read the remaining bytes for button-combination and IP messages. A
                        // zero-length array would throw here and end the loop. Any first byte
                        // without a case label, including response codes such as
                        // Keep_Alive_Response, falls to default.
                        byte messageCommand = ((byte[])myclient.getMessageList()[0])[0];
                        switch (messageCommand)
                        {
                            case Keep_Alive_Request:
                                {
                                    SiAuto.Main.LogInt(Level.Debug, "ProcessApiMessage: Keep_Alive_Request arrived for clientID", myclient.getClientID());
                                    // Every reply in this loop is a one-byte array holding a
                                    // response code. Here Keep_Alive_Request (0x00) is answered
                                    // with Keep_Alive_Response (0x01).
                                    byte[] response_keep_alive_response = new byte[1]; 
                                    response_keep_alive_response[0] = Keep_Alive_Response;
                                    myclient.Send_Message(response_keep_alive_response);

                                    SiAuto.Main.LogBinary(Level.Debug, "keep_Alive_response", response_keep_alive_response);
                                    SiAuto.Main.LogInt(Level.Debug, "ProcessApiMessage: Keep_Alive_Response sent  for clientID", myclient.getClientID());
                                }
                                break;
                            #region Buttpn combination responses and events
                            case Button_Combination_MakeCall_Request :
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_MakeCall_Request arrived for client ID:{0}", myclient.getClientID());
                                    // FillDatafromMessage checks the keys and may store the
                                    // combination in slot 0 and raise
                                    // MakeCallSet_ProcessApiMessage. It returns the code to send:
                                    // Accepted (0x08), Rejected_Wrong_Keys (0x09),
                                    // Rejected_Wrong_Combination (0x0A), or
                                    // Unknown_Command_Response.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_MakeCall_Request);

                                    // The code returned by FillKeys is sent as it is, so the same
                                    // one-byte reply carries both success and the reason for a
                                    // rejection.
                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_MakeCall_Response sent for client:{0}", myclient.ToString(Button_Combination_MakeCall_Request));
        
                                }
                                break;

                            // Pressed_Response messages from the client are only logged. No reply
                            // is sent and no state changes, and the message is still removed after
                            // the switch like any other.
                            case Button_Combination_MakeCall_Pressed_Response :
                                {
                                    SiAuto.Main.LogMessage("Client RECEIVED Text SUCCESFULLY");
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_MakeCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());

                                }
                                break;
                            case delete_Make_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Make_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 0 holds the make-call combination. It is replaced with
                                    // the empty form: -1 for the three keys and the key count, and
                                    // 0 for the mouse event, the same values FillKeys uses for
                                    // unset keys and no mouse event. The slot is reset even if
                                    // nothing was set before.
                                    myclient.getMyButtonConfigurationArray()[0] = new ButtonConfiguration(-1, -1, -1,-1,0);
                                    // The event fires after the slot is cleared and before the
                                    // confirmation is sent, so a handler already sees the empty
                                    // slot. The response is sent whether or not anyone has
                                    // subscribed.
                                    if (MakeCallDelete_ProcessApiMessage != null)
                                    {
                                        MakeCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_make_call = new byte[1];
                                    response_delete_make_call[0] = delete_Make_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_make_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_make_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Make_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Make_Call_Combination));

                                }
                                break;
                            // The client's acknowledgement of the make-call delete is only logged,
                            // with no reply.
                            case delete_Make_Call_ACK:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Client acknowledged the delete Make call");
                                }
                                break;

                            // Same flow as make call. On acceptance FillKeys stores into slot 1
                            // and raises ClearConnectionSet_ProcessApiMessage, and the reply codes
                            // come from the 0x10 group.
                            case Button_Combination_ClearConnection_Request: //0x10:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_ClearConnection_Request arrived for client ID:{0}", myclient.getClientID());
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_ClearConnection_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_ClearConnection_Response sent for client:{0}", myclient.ToString(Button_Combination_ClearConnection_Request));

                                }
                                break;

                            case Button_Combination_ClearConnection_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_ClearConnection_Pressed_Response arrived for client ID:{0}", myclient.getClientID());

                                }
                                break;

                            case delete_Clear_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Clear_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 1 is the clear-connection combination. It is reset to
                                    // the empty form before the delete event is raised and the
                                    // reply is sent.
                                    myclient.getMyButtonConfigurationArray()[1] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (ClearConnectionDelete_ProcessApiMessage != null)
                                    {
                                        ClearConnectionDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_clear_call = new byte[1];
                                    response_delete_clear_call[0] = delete_Clear_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_clear_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_clear_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Clear_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Clear_Call_Combination));

                                }
                                break;



                            case Button_Combination_DeflectCall_Request: //0x16:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_DeflectCall_Request arrived for client ID:{0}", myclient.getClientID());
                                    // Deflect call follows the same flow, with FillKeys using slot
                                    // 2 and the 0x16 reply group.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_DeflectCall_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_DeflectCall_Response sent for client:{0}", myclient.ToString(Button_Combination_DeflectCall_Request));
                                }
                                break;

                            case Button_Combination_DeflectCall_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_DeflectCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;

                            case delete_Deflect_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Deflect_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 2 is the deflect-call combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[2] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (DeflectCallDelete_ProcessApiMessage != null)
                                    {
                                        DeflectCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_deflect_call = new byte[1];
                                    response_delete_deflect_call[0] = delete_Deflect_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_deflect_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_deflect_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Deflect_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Clear_Call_Combination));

                                }
                                break;

                            case Button_Combination_HoldCall_Request:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_HoldCall_Request arrived for client ID:{0}", myclient.getClientID());
                                    // Hold call follows the same flow, with FillKeys using slot 3
                                    // and the 0x1C reply group.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_HoldCall_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_HoldCall_Response sent for client:{0}", myclient.ToString(Button_Combination_HoldCall_Request));

                                }
                                break;

                            case Button_Combination_HoldCall_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_HoldCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;

                            case delete_Hold_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Hold_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 3 is the hold-call combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[3] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (HoldCallDelete_ProcessApiMessage != null)
                                    {
                                        HoldCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_hold_call = new byte[1];
                                    response_delete_hold_call[0] = delete_Hold_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_hold_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_hold_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Hold_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Clear_Call_Combination));

                                }
                                break;

                            case Button_Combination_AnswerCall_Request:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_AnswerCall_Request arrived for client ID:{0}", myclient.getClientID());
                                    // Answer call follows the same flow, with FillKeys using slot
                                    // 4 and the 0x22 reply group.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_AnswerCall_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_AnswerCall_Response sent for client:{0}", myclient.ToString(Button_Combination_AnswerCall_Request));

                                }
                                break;

                            case Button_Combination_AnswerCall_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_AnswerCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;

                            case delete_Answer_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Answer_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 4 is the answer-call combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[4] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (AnswerCallDelete_ProcessApiMessage != null)
                                    {
                                        AnswerCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_answer_call = new byte[1];
                                    response_delete_answer_call[0] = delete_Answer_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_answer_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_answer_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Answer_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Answer_Call_Combination));

                                }
                                break;

                            case Button_Combination_RetrieveCall_Request:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_RetrieveCall_Request  arrived for client ID:{0}", myclient.getClientID());
                                    // Retrieve call follows the same flow, with FillKeys using
                                    // slot 5 and the 0x28 reply group.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_RetrieveCall_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_RetrieveCall_Response sent for client:{0}", myclient.ToString(Button_Combination_RetrieveCall_Request));
                                }
                                break;

                            case Button_Combination_RetrieveCall_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_RetrieveCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;

                            case delete_Retrieve_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Retrieve_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 5 is the retrieve-call combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[5] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (RetrieveCallDelete_ProcessApiMessage != null)
                                    {
                                        RetrieveCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_delete_retrieve_call = new byte[1];
                                    response_delete_retrieve_call[0] = delete_Retrieve_Call_Combination_Response;
                                    myclient.Send_Message(response_delete_retrieve_call);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_delete_retrieve_call);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Retrieve_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Retrieve_Call_Combination));

                                }
                                break;

                            case Button_Combination_TransferCall_Request:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_TransferCall_Request arrived for client ID:{0}", myclient.getClientID());
                                    // Transfer call follows the same flow, with FillKeys using
                                    // slot 6 and the 0x2E reply group.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_TransferCall_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_TransferCall_Response sent for client:{0}", myclient.ToString(Button_Combination_TransferCall_Request));
                                }
                                break;

                            case Button_Combination_TransferCall_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_TransferCall_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;


                            case delete_Transfer_Call_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Retrieve_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 6 is the transfer-call combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[6] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (TransferCallDelete_ProcessApiMessage != null)
                                    {
                                        TransferCallDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_transfer_delete_call_combination = new byte[1];
                                    response_transfer_delete_call_combination[0] = delete_Transfer_Call_Combination_Response;
                                    myclient.Send_Message(response_transfer_delete_call_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_transfer_delete_call_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Retrieve_Call_Combination_Response sent for client:{0}", myclient.ToString(delete_Transfer_Call_Combination));

                                }
                                break;

                            case Button_Combination_CancelAction_Request:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_CancelAction_Request arrived for client ID:{0}", myclient.getClientID());
                                    // Cancel action follows the same flow into slot 7. FillKeys,
                                    // however, checks uniqueness only within this client and
                                    // accepts a single Escape key as well as a single function
                                    // key.
                                    result = FillDatafromMessage(((byte[])myclient.getMessageList()[0]), Button_Combination_CancelAction_Request);

                                    byte[] response_button_combination = new byte[1];
                                    response_button_combination[0] = result;
                                    myclient.Send_Message(response_button_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_button_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_CancelAction_Request sent for client:{0}", myclient.ToString(Button_Combination_CancelAction_Request));
                                }
                                break;

                            case Button_Combination_CancelAction_Pressed_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Button_Combination_CancelAction_Pressed_Response arrived for client ID:{0}", myclient.getClientID());
                                }
                                break;

                            case delete_Cancel_Action_Combination:  
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Retrieve_Call_Combination arrived for client ID:{0}", myclient.getClientID());
                                    // Slot 7 is the cancel-action combination, reset to the empty
                                    // form.
                                    myclient.getMyButtonConfigurationArray()[7] = new ButtonConfiguration(-1, -1, -1, -1, 0);
                                    if (CancelActionDelete_ProcessApiMessage != null)
                                    {
                                        CancelActionDelete_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                    }
                                    byte[] response_cancelaction_delete_call_combination = new byte[1];
                                    response_cancelaction_delete_call_combination[0] = delete_Cancel_Action_Combination_Response;
                                    myclient.Send_Message(response_cancelaction_delete_call_combination);
                                    SiAuto.Main.LogBinary(Level.Debug, "button_combination_response", response_cancelaction_delete_call_combination);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: delete_Cancel_Action_Combination_Response sent for client:{0}", myclient.ToString(delete_Cancel_Action_Combination));

                                }
                                break;

                            #endregion

                            // IP address sharing
                            case Ip_Address_Response:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Ip_Address_Response arrived");

                                    // The server address arrives as UTF-8 text after the command
                                    // byte. It is decoded before the ACK is sent but handed to
                                    // subscribers only afterwards.
                                    string serverIP = GetServerIpFromMessage(((byte[])myclient.getMessageList()[0]));

                                    byte[] response_ip_address_response_ACK = new byte[1];
                                    response_ip_address_response_ACK[0] = Ip_Address_Response_ACK;
                                    // A response to the IP address request is acknowledged with
                                    // Ip_Address_Response_ACK (0x36).
                                    myclient.Send_Message(response_ip_address_response_ACK);

                                    SiAuto.Main.LogBinary(Level.Debug, "Ip_Address_Response", response_ip_address_response_ACK);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Ip_Address_Response_ACK sent ");

                                    if (ServerUrlSet_ProcessApiMessage != null)
                                    {
                                        ServerUrlSet_ProcessApiMessage(this, new ServerUrlArgs(serverIP));
                                    }
                                }
                                break;

                            // IP address sharing
                            case Ip_Address_Update:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Ip_Address_Update arrived");

                                    // An update uses the same text layout as Ip_Address_Response.
                                    // Here the reply is Ip_Address_Update_Response (0x56) instead
                                    // of an ACK, and the same ServerUrlSet event follows.
                                    string serverIP = GetServerIpFromMessage(((byte[])myclient.getMessageList()[0]));

                                    byte[] response_ip_address_update_response = new byte[1];
                                    response_ip_address_update_response[0] = Ip_Address_Update_Response;
                                    myclient.Send_Message(response_ip_address_update_response);

                                    SiAuto.Main.LogBinary(Level.Debug, "Ip_Address_Update_Response", response_ip_address_update_response);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Ip_Address_Update_Response sent ");

                                    if (ServerUrlSet_ProcessApiMessage != null)
                                    {
                                        ServerUrlSet_ProcessApiMessage(this, new ServerUrlArgs(serverIP));
                                    }
                                }
                                break;

                            // The client's acknowledgement of an update reply is only logged.
                            case Ip_Address_Update_ACK:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Ip_Address_Update_ACK arrived");
                                }
                                break;


                            case Monitoring_Start_Request:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Monitoring_Start_Request arrived for client ID:{0}", myclient.getClientID());
                                    // The flag on the client is set before the reply goes out. The
                                    // status event is raised after the reply, with true and the
                                    // client ID.
                                    myclient.setHotKeyMonitor(true);
                                    byte[] response_monitoring_start_response = new byte[1];
                                    response_monitoring_start_response[0] = Monitoring_Start_Response_Accepted;
                                    myclient.Send_Message(response_monitoring_start_response);
                                    if (HotKeyMonitorStatus_ProcessApiMessage != null)
                                        HotKeyMonitorStatus_ProcessApiMessage(this, new HotKeyMonitorStatusArgs(true, myclient.getClientID()));
                                    SiAuto.Main.LogBinary(Level.Debug, "Monitoring_Start_response", response_monitoring_start_response);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Monitoring_Start_Response sent for client ID:{0}", myclient.getClientID());

                                }
                                break;

                            case Monitoring_Stop_Request:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Monitoring_Stop_Request arrived for client ID:{0}", myclient.getClientID());

                                    // Stopping mirrors starting: the flag is cleared,
                                    // Monitoring_Stop_Response (0x06) is sent, and then the event
                                    // reports false.
                                    myclient.setHotKeyMonitor(false);
                                    byte[] response_monitoring_stop_response = new byte[1];
                                    response_monitoring_stop_response[0] = Monitoring_Stop_Response;
                                    myclient.Send_Message(response_monitoring_stop_response);
                                    if (HotKeyMonitorStatus_ProcessApiMessage != null)
                                        HotKeyMonitorStatus_ProcessApiMessage(this, new HotKeyMonitorStatusArgs(false, myclient.getClientID()));
                                    SiAuto.Main.LogBinary(Level.Debug, "Monitoring_Stop_response", response_monitoring_stop_response);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Monitoring_Stop_Response sent for client ID:{0}", myclient.getClientID());

                                }
                                break;

                            //Unregisterdesktop
                            case ClickToDial_Terminate_Request:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: ClickToDial_Terminate_Request arrived for client ID:{0}", myclient.getClientID());
                                    byte[] response_terminate_response = new byte[1];
                                    response_terminate_response[0] = ClickToDial_Terminate_Response;
                                    myclient.Send_Message(response_terminate_response);
                                    SiAuto.Main.LogBinary(Level.Debug, "Terminate_response", response_terminate_response);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: ClickToDial_Terminate_Response sent for client ID:{0}", myclient.getClientID());
                                    // The termination response (0x0F) is sent before the
                                    // connection is stopped. After this call the head message is
                                    // still removed below, and this loop keeps running until its
                                    // own terminate flag is seen.
                                    myclient.Stop_Client_Connection_Thread();

                                }
                                break;

                            default:
                                {
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Unknown response arrived for client ID:{0}", myclient.getClientID());
                                    SiAuto.Main.LogMessage("Byte arrived arrived for client ID:{0}", ((byte[])myclient.getMessageList()[0])[0] );
                                    byte[] response_unknown_command = new byte[1];
                                    // Any first byte without a case is answered with
                                    // Unknown_Command_Response (0x0D) and then discarded like
                                    // every other message.
                                    response_unknown_command[0] = Unknown_Command_Response;
                                    myclient.Send_Message(response_unknown_command);
                                    SiAuto.Main.LogBinary(Level.Debug, "unknown_Command_response", response_unknown_command);
                                    SiAuto.Main.LogMessage("ProcessApiMessage: Unknown response sent for client ID:{0}", myclient.getClientID());
                                }
                                break;
                        }//switch
                        // Removal happens only after the handler finishes, so the head stays in
                        // the list while it is being processed, and a handler that throws leaves
                        // it there.
                        myclient.getMessageList().RemoveAt(0);
                    }//if messagelist.count > 0

                }//while true
            }
            finally
            {
                // Logs the thread exit however the loop ended, by flag or by exception.
                SiAuto.Main.LeaveThread(Level.Verbose, "ProcessApiMessage Thread for clientID:{0}", myclient.getClientID());
            }
        }//process


        /// <summary>
        /// Records the command byte and the announced key count in fields, then lets FillKeys
        /// decode and judge the keys for the given request code, and returns FillKeys' response
        /// byte. Process calls it only with a button-combination request code equal to data[0]. A
        /// one-byte message gets a key count of 0 and is rejected with that group's
        /// Rejected_Wrong_Keys code.
        /// </summary>
        private byte FillDatafromMessage(byte[] data, byte identifier)
        {
            SiAuto.Main.EnterMethod(this, "FillDatafromMessage");
            try
            {
                this.setCommand(data[0]);
                // Byte 1 is the announced key count, read as 0 to 255. A message holding only the
                // command byte counts as zero keys.
                this.setNumberOfKeys(data.Length > 1 ? data[1] : 0);
                // The count is passed by value, so FillKeys may lower its copy while
                // this.numberOfKeys keeps the announced number.
                byte result = FillKeys(data, this.getNumberOfKeys(), identifier);
                SiAuto.Main.LogByte(Level.Debug, "result", result);
                return result;
            }
            finally
            {
                // The logging here reads data[0] again, and reads data[1] only when it exists, so
                // for one-byte messages it adds no index failure of its own.
                SiAuto.Main.LogByte(Level.Debug, "setCommand", data[0]);
                if (data.Length > 1)
                {
                    SiAuto.Main.LogByte(Level.Debug, "setNumberOfKeys", data[1]);
                }
                SiAuto.Main.LogByte(Level.Debug, "identifier", identifier);
                SiAuto.Main.LeaveMethod(this, "FillDatafromMessage");
            }
        }//filldatafromMessage

        /// <summary>
        /// Decodes everything after the command byte as UTF-8 and returns it unchanged, with no
        /// trimming or format check. A one-byte message yields an empty string.
        /// </summary>
        private string GetServerIpFromMessage(byte[] data)
        {
            SiAuto.Main.EnterMethod(this, "GetServerIpFromMessage");
            try
            {
                string message = System.Text.Encoding.UTF8.GetString(data, 1, data.Length - 1);
                return message;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "GetServerIpFromMessage");
            }
        }//GetServerIpFromMessage

        /// <summary>
        /// Decodes the announced keys, sets aside one mouse event and returns the response code in
        /// three stages. First, a count below one after adjustment gives Rejected_Wrong_Keys. Next,
        /// a single remaining key must pass the per-action key rule. Last, any surviving
        /// combination must be unique before it is stored in the action's slot and the Set event is
        /// raised. An identifier outside the eight requests gives Unknown_Command_Response at every
        /// stage.
        /// </summary>
        private byte FillKeys(byte[] data, int numberOfKeys, byte identifier)
        {
            SiAuto.Main.EnterMethod(this, "FillKeys");
            try
            {
                // Each key takes two bytes: key 1 is data[2..3], key 2 is data[4..5] and key 3 is
                // data[6..7]. Unused keys keep -1 and mouseEvent_Copy keeps 0, and these values go
                // into the stored ButtonConfiguration as they are.
                byte[] Key1 = new byte[2], Key2 = new byte[2], Key3 = new byte[2];
                int Key1Int = -1, Key2Int = -1, Key3Int = -1;
                int mouseEvent_Copy = 0;

                //a message announcing more than three keys, or too short for them, carries no usable keys
                if (numberOfKeys > 3 || data.Length < 2 + numberOfKeys * 2)
                {
                    // Example: a count of 3 in a 6-byte message fails because 6 < 2 + 3*2 = 8, so
                    // it becomes 0 and leads to Rejected_Wrong_Keys. A count of 2 in the same
                    // message needs exactly 6 bytes and passes, and any extra trailing bytes are
                    // ignored.
                    numberOfKeys = 0;
                }

                //determine if there is a mouseEvent: if it is then ignorer the key and lower which key is being set


                switch (numberOfKeys)
                {
                    // With one key that is a mouse event, the count drops to 0, so the request is
                    // rejected below; a mouse event on its own is never a combination.
                    case 1:
                        Key1[0] = data[2]; Key1[1] = data[3];
                        Key1Int = ConvertBCDKeytoInt(Key1);
                        if (HelperFunctions.IsKeyAMouseEvent(Key1Int))
                        {
                            mouseEvent_Copy = Key1Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event 
                        }
                        break;
                    // Only the first mouse event found, checked from key 1 onward, lowers the
                    // count. The key values are not shifted, so Key1Int, Key2Int and Key3Int keep
                    // their decoded positions even when one of them was the mouse event.
                    case 2:
                        Key1[0] = data[2]; Key1[1] = data[3];
                        Key1Int = ConvertBCDKeytoInt(Key1);
                        Key2[0] = data[4]; Key2[1] = data[5];
                        Key2Int = ConvertBCDKeytoInt(Key2);
                        if (HelperFunctions.IsKeyAMouseEvent(Key1Int))
                        {
                            mouseEvent_Copy = Key1Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event 
                        }
                        else if (HelperFunctions.IsKeyAMouseEvent(Key2Int))
                        {
                            mouseEvent_Copy = Key2Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event
                        }
                        break;
                    // Example: three keys where key 2 is a mouse event leave numberOfKeys = 2 and
                    // mouseEvent_Copy = Key2Int, and the stored configuration still lists all
                    // three decoded keys. If two keys are mouse events, only the first one lowers
                    // the count.
                    case 3:
                        Key1[0] = data[2]; Key1[1] = data[3];
                        Key1Int = ConvertBCDKeytoInt(Key1);
                        Key2[0] = data[4]; Key2[1] = data[5];
                        Key2Int = ConvertBCDKeytoInt(Key2);
                        Key3[0] = data[6]; Key3[1] = data[7];
                        Key3Int = ConvertBCDKeytoInt(Key3);

                        if (HelperFunctions.IsKeyAMouseEvent(Key1Int))
                        {
                            mouseEvent_Copy = Key1Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event
                        }
                        else if (HelperFunctions.IsKeyAMouseEvent(Key2Int))
                        {
                            mouseEvent_Copy = Key2Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event
                        }
                        else if (HelperFunctions.IsKeyAMouseEvent(Key3Int))
                        {
                            mouseEvent_Copy = Key3Int;
                            numberOfKeys--;
                            //Ignore this key..(which is not a key, but mouse event
                        }
                        break;
                }//switch
                // After adjustment, a count of 0 means no usable key. Either none was announced,
                // more than three were announced, the message was too short, or the only key was a
                // mouse event.
                if (numberOfKeys < 1)
                {
                    SiAuto.Main.LogInt(Level.Verbose, "ProcessApiMessage numberOfKeys", numberOfKeys);
                    switch (identifier)
                    {
                        case Button_Combination_MakeCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_MakeCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_MakeCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_ClearConnection_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys;
                        case Button_Combination_DeflectCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_HoldCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_HoldCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_HoldCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_AnswerCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_RetrieveCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_TransferCall_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_TransferCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                            return Button_Combination_TransferCall_Response_Rejected_Wrong_Keys;
                        case Button_Combination_CancelAction_Request:
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_CancelAction_Request for client ID:{0}", myclient.getClientID());
                            return Button_Combination_CancelAction_Response_Rejected_Wrong_Keys;
                        default:
                            return Unknown_Command_Response;

                    }//switch(identifier)
                }//if(numberOfKeys < 1)
                else if (numberOfKeys == 1)
                {
                    // Single-key rule: most actions need Key1Int to be a function key. Make call
                    // also passes when Key2Int is a mouse event, and cancel action also passes on
                    // Escape. Passing only lets the code go on to the uniqueness check below.
                    SiAuto.Main.LogInt(Level.Verbose, "ProcessApiMessage numberOfKeys", numberOfKeys);
                    switch (identifier)
                    {
                        case Button_Combination_MakeCall_Request:
                            // Example for make call: an ordinary key 1 with a mouse-event key 2
                            // leaves one counted key and passes through the Key2Int test, even
                            // though Key1Int is not a function key.
                            if (!(HelperFunctions.isKeyAFunctionKey(Key1Int) || HelperFunctions.IsKeyAMouseEvent(Key2Int)))
                            {//not a function or mouse button
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_MakeCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                
                                return Button_Combination_MakeCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_ClearConnection_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                
                                return Button_Combination_ClearConnection_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_DeflectCall_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                
                                return Button_Combination_DeflectCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_HoldCall_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_HoldCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                
                                return Button_Combination_HoldCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_AnswerCall_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                return Button_Combination_AnswerCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_RetrieveCall_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                return Button_Combination_RetrieveCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_TransferCall_Request:
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_TransferCall_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                return Button_Combination_TransferCall_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        case Button_Combination_CancelAction_Request:
                            // Cancel action accepts either a function key or Escape as its single
                            // key.
                            if (!HelperFunctions.isKeyAFunctionKey(Key1Int) && !HelperFunctions.isEscape(Key1Int))
                            {//not a function key
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_CancelAction_Response_Rejected_Wrong_Keys for client ID:{0}", myclient.getClientID());
                                return Button_Combination_CancelAction_Response_Rejected_Wrong_Keys;
                            }
                            break;
                        default:
                            // An identifier outside the eight requests returns
                            // Unknown_Command_Response before anything is stored.
                            return Unknown_Command_Response;
                    }//switch(identifier)
                }//if else(numberOfKeys == 1) 
                // Reached with two or three counted keys, or with one key that passed the rule
                // above.
                SiAuto.Main.LogMessage("ProcessApiMessage: try set combination...");
                switch (identifier)
                {
                    case Button_Combination_MakeCall_Request:
                    {
                        SiAuto.Main.LogMessage("Button_Combination_MakeCall_Request");
                        // The candidate is built from the decoded keys, the adjusted count and the
                        // mouse event. It is checked for uniqueness first within this client and
                        // then across all clients; because of &&, the cross-client check runs only
                        // when the first one passes.
                        ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                        if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                        {
                            
                            // On acceptance, a new ButtonConfiguration with the same values
                            // replaces slot 0, overwriting any earlier make-call combination.
                            myclient.getMyButtonConfigurationArray()[0] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_MakeCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                            // The Set event is raised before returning, so subscribers run before
                            // Process sends the Accepted byte (0x08).
                            if (MakeCallSet_ProcessApiMessage != null)
                            {
                                MakeCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                            }
                            return Button_Combination_MakeCall_Response_Accepted;
                        }
                        else
                        {
                            SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_MakeCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                            return Button_Combination_MakeCall_Response_Rejected_Wrong_Combination;
                        }
                    }//case MakeCall
                    case Button_Combination_ClearConnection_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_ClearConnection_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[1] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_ClearConnection_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (ClearConnectionSet_ProcessApiMessage != null)
                                {
                                    ClearConnectionSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_ClearConnection_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_ClearConnection_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_ClearConnection_Response_Rejected_Wrong_Combination;
                            }
                        }//case ClearConnection:
                    case Button_Combination_DeflectCall_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_DeflectCall_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[2] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_DeflectCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (DeflectCallSet_ProcessApiMessage != null)
                                {
                                    DeflectCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_DeflectCall_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_DeflectCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_DeflectCall_Response_Rejected_Wrong_Combination;
                            }
                        }//case DeflectCall:
                    case Button_Combination_HoldCall_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_HoldCall_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[3] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_HoldCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (HoldCallSet_ProcessApiMessage != null)
                                {
                                    HoldCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_HoldCall_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_HoldCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_HoldCall_Response_Rejected_Wrong_Combination;
                            }
                        }//case HoldCall:
                    case Button_Combination_AnswerCall_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_AnswerCall_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[4] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_AnswerCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (AnswerCallSet_ProcessApiMessage != null)
                                {
                                    AnswerCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_AnswerCall_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_AnswerCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_AnswerCall_Response_Rejected_Wrong_Combination;
                            }
                        }//case AnswerCall:
                    case Button_Combination_RetrieveCall_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_RetrieveCall_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[5] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_RetrieveCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (RetrieveCallSet_ProcessApiMessage != null)
                                {
                                    RetrieveCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_RetrieveCall_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_RetrieveCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_RetrieveCall_Response_Rejected_Wrong_Combination;
                            }
                        }//case RetrieveCall:
                    case Button_Combination_TransferCall_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_TransferCall_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            if (myclient.isCombUniqueForClient(theButtonConfiguration) && myclient.isCombUniqueAmongAllClients(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[6] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_TransferCall_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (TransferCallSet_ProcessApiMessage != null)
                                {
                                    TransferCallSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_TransferCall_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_TransferCall_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_TransferCall_Response_Rejected_Wrong_Combination;
                            }
                        }//case Transfer Call
                    case Button_Combination_CancelAction_Request:
                        {
                            SiAuto.Main.LogMessage("Button_Combination_CancelAction_Request");
                            ButtonConfiguration theButtonConfiguration = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                            // Cancel action checks only isCombUniqueForClient, so another client's
                            // combination does not block it here. An accepted combination goes
                            // into slot 7.
                            if (myclient.isCombUniqueForClient(theButtonConfiguration))
                            {
                                myclient.getMyButtonConfigurationArray()[7] = new ButtonConfiguration(Key1Int, Key2Int, Key3Int, numberOfKeys, mouseEvent_Copy);
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys ACCEPTED! Button_Combination_CancelAction_Response_Accepted for client ID:{0}", myclient.getClientID());
                                if (CancelActionSet_ProcessApiMessage != null)
                                {
                                    CancelActionSet_ProcessApiMessage(this, new ConnectedClientArgs(myclient.getClientID()));
                                }
                                return Button_Combination_CancelAction_Response_Accepted;
                            }
                            else
                            {
                                SiAuto.Main.LogMessage("ProcessApiMessage: FillKeys REJECTED! Button_Combination_CancelAction_Response_Rejected_Wrong_Combination for client ID:{0}", myclient.getClientID());
                                return Button_Combination_CancelAction_Response_Rejected_Wrong_Combination;
                            }
                        }//case Cancel Action
                    default:
                        // Any identifier other than the eight button-combination requests gets
                        // Unknown_Command_Response.
                        return Unknown_Command_Response;
                }//switch(identifier)
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "FillKeys");
            }
        }//fillkeys

        /// <summary>
        /// Turns a two-byte key into an int by building a decimal digit string.
        /// BitConverter.ToString gives two hex pairs such as "01-05"; the first byte is written as
        /// its decimal value. The second byte is written as its two hex characters when below 10,
        /// keeping the leading zero, or as its decimal value otherwise. Examples: {0x01, 0x05}
        /// gives "1" + "05" = 105, {0x02, 0x1A} gives "2" + "26" = 226, and {0x00, 0x41} gives "0"
        /// + "65" = 65.
        /// </summary>
        private int ConvertBCDKeytoInt(byte[] key)
        {
            char[] separator = { '-' };
            string[] splitString = null;
            System.Text.StringBuilder InternalKeycoding = new System.Text.StringBuilder();

            // The separator is the dash that BitConverter puts between bytes, so a two-byte key
            // always yields exactly two parts.
            splitString = BitConverter.ToString(key).Split(separator);

            for (int j = 0; j < splitString.Length; j++)
            {
                int digit = Convert.ToInt32(splitString[j], 16);

                // Only the second byte keeps its two-character form below 10, so {0x01, 0x05}
                // becomes 105 rather than 15; a first byte below 10 is written without padding.
                if ((digit < 10) && (j == 1))
                {
                    InternalKeycoding.Append(splitString[j]);
                }

                else
                {
                    // Every first byte, and any second byte of 10 or more, is appended as decimal,
                    // which takes up to three digits for a byte value up to 255.
                    InternalKeycoding.Append(digit);
                }
            }
            // The largest possible result, from {0xFF, 0xFF}, is 255255, well inside int range.
            // Only digits are ever appended, so the parse does not fail on a two-byte key.
            return Convert.ToInt32(InternalKeycoding.ToString());
        }



        /// <summary>
        /// Returns the messageLength field, which Process resets to 0 when it starts. The
        /// SmartInspect EnterMethod and LeaveMethod pair logs each call.
        /// </summary>
        public int getMessageLength()
        {
            SiAuto.Main.EnterMethod(this, "getMessageLength");
            try
            {
                return this.messageLength;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "getMessageLength");
            }
        }

        /// <summary>
        /// Writes messageLength, with the same SmartInspect entry and exit logging.
        /// </summary>
        private void setMessageLength(int length)
        {
            SiAuto.Main.EnterMethod(this, "setMessageLength");
            try
            {
                this.messageLength = length;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "setMessageLength");
            }
        }

        /// <summary>
        /// Returns the command byte stored by the last FillDatafromMessage call, widened to int; it
        /// is 0 before any button-combination request.
        /// </summary>
        public int getCommand()
        {
            SiAuto.Main.EnterMethod(this, "getCommand");
            try
            {
                return this.command;
            }
            finally
            {
                SiAuto.Main.LeaveMethod(this, "getCommand");
            }
        }
        /// <summary>
        /// Plain setter called from FillDatafromMessage; unlike getCommand, it does no logging.
        /// </summary>
        private void setCommand(byte command)
        {
            this.command = command;
        }

        /// <summary>
        /// Returns the announced key count from byte 1 of the last button-combination request. This
        /// is not the count after FillKeys dropped a mouse event or zeroed an invalid count.
        /// </summary>
        public int getNumberOfKeys()
        {
            return this.numberOfKeys;
        }

        /// <summary>
        /// Plain setter used by FillDatafromMessage, storing the announced count without any range
        /// check.
        /// </summary>
        private void setNumberOfKeys(int number)
        {
            this.numberOfKeys = number;
        }


    }//class
}
