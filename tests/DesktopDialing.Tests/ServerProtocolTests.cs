using System.Linq;
using System.Net;
using System.Net.Sockets;
using Gurock.SmartInspect;
using DesktopDialing.Gui_Forms;
using Xunit;

namespace DesktopDialing.Tests
{
    /// <summary>
    /// Tests that drive the running application over its server through ApiClient. Every accepted
    /// request here is answered with its first byte plus one.
    /// </summary>
    public class ServerProtocolTests
    {
        /// <summary>
        /// The form must already be running, so checking it here fails every test before any
        /// request is sent.
        /// </summary>
        public ServerProtocolTests()
        {
            Assert.NotNull(App.Form);
        }

        [Fact]
        public void ClientRegistersMakeCallAndAppearsOnThePages()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x08 }, client.Request("07 03 01 3E 01 3C 14 00"));
                // The pages update asynchronously, so the tests poll with WaitFor instead of
                // asserting at once.
                Assert.True(App.WaitFor(() => App.Field<System.Collections.Generic.List<ClientCombinations2>>("clientcombusercontrols2").Count == 1));
                var diagnostics = App.Form._diagnostics;
                // The entry can appear before its fields are filled, so this also waits for the
                // mouse button.
                Assert.True(App.WaitFor(() => diagnostics.connectedClientList.Count == 1 && diagnostics.connectedClientList[0].getMousebutton() != null));
                Assert.Equal("LControlKey", App.OnUi(() => diagnostics.connectedClientList[0].getKey1()));
            }
            // Disposing the client closes its connection, and both pages must then drop it.
            Assert.True(App.WaitFor(() => App.Field<System.Collections.Generic.List<ClientCombinations2>>("clientcombusercontrols2").Count == 0));
            Assert.True(App.WaitFor(() => App.Form._diagnostics.connectedClientList.Count == 0));
        }

        [Fact]
        public void RegistrationRulesAndDelete()
        {
            using (var client = new ApiClient())
            {
                // A one-key combination must be a function key: A (65) is refused.
                Assert.Equal(new byte[] { 0x1E }, client.Request("1C 01 00 41"));
                Assert.Equal(new byte[] { 0x1D }, client.Request("1C 01 01 12"));
                // F7 is Hold already, so Answer cannot have it.
                Assert.Equal(new byte[] { 0x25 }, client.Request("22 01 01 12"));
                // After the delete, slot 3, the Hold slot, is empty, so the request Answer was
                // refused above now succeeds.
                Assert.Equal(new byte[] { 0x47 }, client.Request("46"));
                var slot = FormWithTreeControl.getClientList().Single().getMyButtonConfigurationArray()[3];
                Assert.Equal(-1, slot.GetKey1());
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 01 01 12"));
            }
        }

        [Fact]
        public void KeepAliveMonitoringAndAddress()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x01 }, client.Request("00"));
                // A server on a port another program holds reports the error in the log and the
                // program goes on.
                string log = System.IO.Path.GetTempFileName();
                // Logging goes to a temporary file so the test can look for the bind error
                // afterwards.
                SiAuto.Si.Connections = "file(filename=" + log + ")";
                SiAuto.Si.Enabled = true;
                using (var taken = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    // Port 0 gets a free port, and the listening socket keeps it taken while the
                    // second server tries it.
                    taken.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                    taken.Listen(1);
                    FormWithTreeControl.serverport = ((IPEndPoint)taken.LocalEndPoint).Port;
                    new Server().Run();
                    // The server needs time to try the bind and log the error.
                    System.Threading.Thread.Sleep(300);
                    // The port is put back while the socket still holds the old one, so later
                    // servers use the test port.
                    FormWithTreeControl.serverport = App.Port;
                }
                // Logging is switched off first so the log file is closed before it is read and
                // deleted.
                SiAuto.Si.Enabled = false;
                Assert.Contains("SocketException", System.IO.File.ReadAllText(log));
                System.IO.File.Delete(log);
                // The first client is still served after the failed server.
                Assert.Equal(new byte[] { 0x03 }, client.Request("02"));
                Assert.True(FormWithTreeControl.getClientList().Single().getHotKeyMonitor());
                Assert.Equal(new byte[] { 0x06 }, client.Request("05"));
                Assert.False(FormWithTreeControl.getClientList().Single().getHotKeyMonitor());
                // The payload is the ASCII text of the address checked on the next line.
                Assert.Equal(new byte[] { 0x56 }, client.Request("55 31 32 37 2E 30 2E 30 2E 31 3A 38 30"));
                Assert.True(App.WaitFor(() => Properties.Settings.Default.NextGenIpAddress == "127.0.0.1:80"));
            }
        }
    }
}
