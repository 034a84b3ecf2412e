using System.Collections.Generic;
using System.Linq;
using DesktopDialing.Gui_Forms;
using DesktopDialing.Properties;
using Xunit;

namespace DesktopDialing.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void HookSettingsCheckboxIsSavedAndReadBack()
        {
            var page = App.Field<ClientsConfigurationControl>("_clientsConfiguration");
            try
            {
                App.OnUi(() => page.checkBoxInterceptAlt.Checked = true);
                Settings.Default.Reload();
                Assert.True(Settings.Default.InterceptAlt);
            }
            finally
            {
                App.OnUi(() => page.checkBoxInterceptAlt.Checked = false);
            }
            Settings.Default.Reload();
            Assert.False(Settings.Default.InterceptAlt);
        }

        [Fact]
        public void RemoveOnTheClientsPageEmptiesTheSlot()
        {
            using (var client = new ApiClient())
            {
                Assert.Equal(new byte[] { 0x1D }, client.Request("1C 01 01 12"));
                Assert.True(App.WaitFor(() => App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Count == 1));
                var combinations = App.Field<List<ClientCombinations2>>("clientcombusercontrols2").Single();
                App.OnUi(() => combinations.removeAction((int)ActionIdentifier.HOLD_CALL));
                var slot = FormWithTreeControl.getClientList().Single().getMyButtonConfigurationArray()[3];
                Assert.Equal(new ButtonConfiguration(-1, -1, -1, -1, 0), slot);
                Assert.Equal(new byte[] { 0x23 }, client.Request("22 01 01 12"));
            }
        }
    }
}
