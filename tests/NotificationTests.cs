/*
 * Drives a running UICtrl through UiHost by calling IUpdateUI.UpdateUI with a reason code and a
 * details string, as a DTM would. It then checks the view model, the WinForms controls and the
 * DTM's request counts. Some reasons carry their data in the details. Others pass null, and the
 * control is expected to fetch the data from the DTM's files, which the tests replace beforehand
 * through UiHost.Write. Polling checks pump messages, take a request count, pump again and
 * compare, so a stopped timer shows as an unchanged count.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace CydaVel.Tests
{
    /// <summary>
    /// The test acts as the DTM, calling UpdateUI on a running control.
    /// </summary>
    public class NotificationTests
    {
        private static void UpdateUI(UiHost host, int reason, object details)
        {
            ((IUpdateUI)host.Control).UpdateUI(reason, details);
        }

        /// <summary>
        /// The cycle time control is the first TextBox named Value.
        /// </summary>
        private static string CycleTime(UiHost host)
        {
            return host.Find<TextBox>("Value").Text;
        }

        /// <summary>
        /// Reads a named entry of the diagnosis tree through the property grid's selected object;
        /// returns null when the tree has no entry of that name.
        /// </summary>
        private static string TreeValue(UiHost host, string name)
        {
            var tree = (ICustomTypeDescriptor)host.Find<PropertyGrid>().SelectedObject;
            var property = tree.GetProperties()[name];
            return property != null ? property.GetValue(tree).ToString() : null;
        }

        [Fact]
        public void ADtmStatusSetsTheConnectionAndParameterStateAndConnectedPollsWhileConnectingOrFaultyDoNot()
        {
            CountingDtm dtm = null;
            // A 50 ms period and the factory, which keeps hold of the CountingDtm, make request
            // counts grow fast enough to test within a few hundred milliseconds.
            using (var host = new UiHost(null, 50, (folder, output) => dtm = new CountingDtm(folder, output)))
            {
                var status = host.Control.ViewModel.StatusArea;
                // The sample data starts in the Dataset state before any notification arrives.
                Assert.Equal(SE.FXM.UtilityLib.ParameterState.Dataset, status.ParameterState);

                // Reason 1 carries a DtmInfo document; GoingOnline with ValidModified maps to
                // Connecting and BufferNotEqualDevice.
                UpdateUI(host, 1, "<DtmInfo state=\"GoingOnline\" dataSetState=\"ValidModified\" />");
                Assert.Equal(ConnectionState.Connecting, status.ConnectionState);
                Assert.Equal("Connecting", host.Find<Label>("ConnectionState").Text);
                Assert.Equal(SE.FXM.UtilityLib.ParameterState.BufferNotEqualDevice, status.ParameterState);
                Assert.Equal("Value is not available.", status.ParameterStateText);
                // The first pump lets requests already sent settle before the count is taken. An
                // unchanged count after the second pump shows there is no polling while
                // connecting.
                host.Pump(300);
                var requests = dtm.LedRequests;
                host.Pump(300);
                Assert.Equal(requests, dtm.LedRequests);

                UpdateUI(host, 1, "<DtmInfo state=\"Online\" dataSetState=\"AllDataLoaded\" />");
                // More than one new request shows that polling restarted, not merely that one late
                // answer arrived.
                host.WaitFor(() => dtm.LedRequests > requests + 1);

                // Aborted is shown as Disturbed, and polling stops again, as it did for
                // Connecting.
                UpdateUI(host, 1, "<DtmInfo state=\"Aborted\" dataSetState=\"AllDataLoaded\" />");
                Assert.Equal("Disturbed", status.ConnectionStateText);
                host.Pump(300);
                requests = dtm.LedRequests;
                host.Pump(300);
                Assert.Equal(requests, dtm.LedRequests);
            }
        }

        [Fact]
        public void ViewDataInTheDetailsReachesTheControlWithItsTag()
        {
            using (var host = new UiHost())
            {
                // Reason 100 carries view data in its details, and the CycleTime tag selects the
                // control to fill.
                UpdateUI(host, 100, "<ViewData><ControlData tag=\"CycleTime\" value=\"250\" /></ViewData>");

                Assert.Equal("250", CycleTime(host));
            }
        }

        [Theory]
        [InlineData(101)]
        [InlineData(117)]
        public void CommonDataReachesTheDiagnosisTree(int reason)
        {
            using (var host = new UiHost())
            {
                // The Reason parameter repeats the reason number, so the tree value shows that
                // this document was used rather than the sample one.
                host.Write("diagnosis.xml", ViewTests.ViewData("ExpertDiagnosis", "<Diagnosis updateType=\"All\"><Parameter name=\"Reason\" value=\"" + reason + "\" /></Diagnosis>"));

                // Reason 101 passes the document in the details. 117 passes null, so the tree can
                // get the value only by reading diagnosis.xml from the DTM.
                UpdateUI(host, reason, reason == 101 ? File.ReadAllText(Path.Combine(host.Folder, "diagnosis.xml")) : null);

                Assert.Equal(reason.ToString(), TreeValue(host, "Reason"));
            }
        }

        [Fact]
        public void ModifiedLedAndSlaveListAnswersAreReadAndShown()
        {
            using (var host = new UiHost())
            {
                host.Write("leds.xml", ViewTests.ViewData("LedView", "<Leds><Led no=\"4\" state=\"3\" label=\"BS\" /></Leds>"));
                host.Write("slaves.xml", ViewTests.ViewData("SlaveList", "<Slaves><Slave id=\"4\" state=\"1\" tooltip=\"\" /></Slaves>"));

                // Both reasons pass null details, so the LED and slave list data must be read from
                // the replaced files.
                UpdateUI(host, 104, null);
                UpdateUI(host, 106, null);

                // picLEDD shows LED 4's state from the new leds.xml, and the grid's first row
                // holds slave 4 from the new slaves.xml.
                Assert.Equal(ViewTests.White, ViewTests.Colour(host.Find<PictureBox>("picLEDD")));
                Assert.Equal(4, host.Find<DataGridView>().Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void TheInstanceDataSetIsDisabledAndEnabledWithTheTextGiven()
        {
            using (var host = new UiHost())
            {
                var status = host.Control.ViewModel.StatusArea;

                // Reasons 118 and 119 disable and enable the instance data set, and the detail
                // string is shown unchanged as its text.
                UpdateUI(host, 118, "Instance data set disabled");
                Assert.Equal(InstanceDataSetState.Disabled, status.InstanceDataSetState);
                Assert.Equal("Instance data set disabled", host.Find<Label>("InstanceDataSetState").Text);

                UpdateUI(host, 119, "Instance data set enabled");
                Assert.Equal(InstanceDataSetState.Enabled, status.InstanceDataSetState);
                Assert.Equal("Instance data set enabled", status.InstanceDataSetStateText);
            }
        }

        [Fact]
        public void AViewChangeReadsAndShowsAllThreeDataSets()
        {
            using (var host = new UiHost())
            {
                host.Write("leds.xml", ViewTests.ViewData("LedView", "<Leds><Led no=\"4\" state=\"3\" label=\"BS\" /></Leds>"));
                host.Write("slaves.xml", ViewTests.ViewData("SlaveList", "<Slaves><Slave id=\"4\" state=\"1\" tooltip=\"\" /></Slaves>"));
                host.Write("diagnosis.xml", ViewTests.ViewData("ExpertDiagnosis", "<Diagnosis updateType=\"All\"><Parameter name=\"Only\" value=\"1\" /></Diagnosis>"));

                // A single reason with null details is expected to refresh the LEDs, the slave
                // list and the diagnosis tree together.
                UpdateUI(host, 120, null);

                Assert.Equal(ViewTests.White, ViewTests.Colour(host.Find<PictureBox>("picLEDD")));
                // Exactly one row shows that the grid was filled from the replaced file, which
                // holds a single slave.
                Assert.Equal(1, host.Find<DataGridView>().Rows.Count);
                Assert.Equal("1", TreeValue(host, "Only"));
            }
        }

        [Fact]
        public void ALayoutReloadShowsTheSameViewAgainWithWorkingTabsOrTheFirstNavigationElementWhenItIsGone()
        {
            using (var host = new UiHost())
            {
                // The sample layout is read once and changed twice: first the Status label is
                // renamed, then Diagnosis becomes Overview.
                var layout = File.ReadAllText(Path.Combine(host.Folder, "layout.xml"));
                host.Write("layout.xml", layout.Replace("label=\"Status\"", "label=\"LED status\""));
                // Selecting the expert diagnostic tab makes Diagnosis the current view, and the
                // reload has to keep it.
                host.SelectTab("CXM_Expert_Diagnostic");

                UpdateUI(host, 130, null);
                Assert.Equal("Diagnosis", host.Control.ViewModel.ApplicationArea.CurrentViewId);
                Assert.Equal("LED status", host.Tabs.TabPages[0].Text);
                // After the reload the tabs must get their image indexes back, and selecting the
                // slave list tab must still poll until the sample's three rows arrive.
                Assert.Equal(new[] { 0, 1, 2 }, host.Tabs.TabPages.Cast<TabPage>().Select(page => page.ImageIndex));
                host.SelectTab("FXM_Slave_LiveList");
                host.WaitFor(() => host.Find<DataGridView>().Rows.Count == 3);

                // With Diagnosis no longer in the layout, the test expects the current view to
                // become Overview and all three tabs to remain.
                host.Write("layout.xml", layout.Replace("\"Diagnosis\"", "\"Overview\""));
                UpdateUI(host, 130, null);
                Assert.Equal("Overview", host.Control.ViewModel.ApplicationArea.CurrentViewId);
                Assert.Equal(3, host.Tabs.TabCount);
            }
        }

        [Fact]
        public void TheDtmsTextsReplaceTheDefaultsWhereItHasThem()
        {
            // The texts file is written before the DTM is created, so the control has these texts
            // from the start.
            using (var host = new UiHost(folder => File.WriteAllText(Path.Combine(folder, "texts.txt"), "UI_TEXT_55=Close window\nUI_TEXT_0=Online\n")))
            {
                // The button is looked up by its new text, as the test expects the button's name
                // to follow the text shown.
                Assert.Equal("Close window", host.Find<Button>("Close window").Text);
                Assert.Equal("Online", host.Find<Label>("ConnectionState").Text);
                // DirectMode has no entry in the file, so it keeps its default text.
                Assert.Equal("Direct mode", host.Find<Label>("DirectMode").Text);
            }
        }

        [Fact]
        public void MalformedLayoutOrViewDataIsLoggedAsAWarningAndTheControlKeepsRunning()
        {
            var errors = new StringWriter();
            var standardError = Console.Error;
            Console.SetError(errors);
            try
            {
                using (var host = new UiHost())
                {
                    // The view data is cut off and the layout is left unclosed, so both parses
                    // fail.
                    UpdateUI(host, 100, "<ViewData><ControlData");
                    host.Write("layout.xml", "<UiLayoutDescription>");
                    UpdateUI(host, 130, null);

                    // Each failure is expected as a warning line that names the method which
                    // failed.
                    Assert.Contains("Warning DtmController.UpdateViewData", errors.ToString());
                    Assert.Contains("Warning DtmController.GetLayoutFromDtm", errors.ToString());
                    // Later valid view data must still arrive, and the failed reload leaves the
                    // current view as it was.
                    UpdateUI(host, 100, "<ViewData><ControlData tag=\"CycleTime\" value=\"300\" /></ViewData>");
                    Assert.Equal("300", CycleTime(host));
                    Assert.Equal("Diagnosis", host.Control.ViewModel.ApplicationArea.CurrentViewId);
                }
            }
            finally
            {
                // Restored even when an assertion fails, so later tests write to the real stream.
                Console.SetError(standardError);
            }
        }
    }
}
