/*
 * Opens the control through UiHost on the sample data and checks the first screen. It expects the
 * status tab to be selected with its LED view, the Close and Help buttons present, the Connected
 * state, a hidden navigation area and one tab image per tab.
 */
using System.Linq;
using System.Windows.Forms;
using CydaVel.Controls.SELedView;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using Xunit;

namespace CydaVel.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpenShowsTheStatusTabWithItsLedViewTheActionAreaAndTheStatusTexts()
        {
            using (var host = new UiHost())
            {
                Assert.Equal("CXM_Status", host.Tabs.SelectedTab.Name);
                Assert.Single(host.Tabs.SelectedTab.Controls.Find("SELedViewUi", true).OfType<SELedViewUi>());
                Assert.NotNull(host.Find<Button>("Close"));
                Assert.NotNull(host.Find<Button>("Help"));
                Assert.Equal("Connected", host.Find<Label>("ConnectionState").Text);
                Assert.Equal(ConnectionState.Connected, host.Control.ViewModel.StatusArea.ConnectionState);
                Assert.False(host.Find<Control>("_advancedApplicationArea").Controls.OfType<NavigationArea>().Single().Visible);
                // Tab images follow tab order, one per page.
                Assert.Equal(new[] { 0, 1, 2 }, host.Tabs.TabPages.Cast<TabPage>().Select(page => page.ImageIndex));
                Assert.Equal(3, host.Tabs.ImageList.Images.Count);
            }
        }
    }
}
