/*
 * Drives the hosted UI through UiHost: each test finds controls, waits for them to fill, then
 * writes XML view data into files and checks that the LED lamps, the slave grid and the property
 * grid show it. The helpers wrap a data source in the ViewData envelope, read a lamp's colour from
 * one pixel, look up a property grid item by label, and add an extra tab to layout.xml. The last
 * two tests build a CountingDtm through the UiHost factory, so they can count requests per view
 * and check that polling follows the active tab.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CydaVel.Controls.SEDiagnosisPropertyGrid;
using CydaVel.Controls.SEDiagnosisSlaveListLegend;
using Xunit;

namespace CydaVel.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Lamp pixels are compared for exact equality, so the lamp images must use these same ARGB
        /// values.
        /// </summary>
        internal static readonly Color Green = Color.FromArgb(0, 170, 0);
        private static readonly Color Red = Color.FromArgb(210, 0, 0);
        private static readonly Color Yellow = Color.FromArgb(240, 210, 0);
        internal static readonly Color White = Color.FromArgb(255, 255, 255);

        internal static string ViewData(string tag, string dataSource)
        {
            // Tag and data source are joined in unescaped; the CDATA section lets the inner XML go
            // in as is, provided it never contains "]]>".
            return "<ViewData><ControlData tag=\"" + tag + "\"><DataSource><![CDATA[" + dataSource + "]]></DataSource></ControlData></ViewData>";
        }

        internal static Color Colour(PictureBox lamp)
        {
            // Samples pixel (8, 8), so a lamp image must be at least 9×9 and have its colour
            // there; a non-Bitmap image makes the cast throw.
            return ((Bitmap)lamp.Image).GetPixel(8, 8);
        }

        private static GridItem Item(PropertyGrid grid, string label)
        {
            // Single throws when no item, or more than one item, in the whole grid carries the
            // label, so the labels the tests use must be unique.
            return grid.EnumerateAllItems().Single(item => item.Label == label);
        }

        private static void AddOtherTab(string folder)
        {
            var layout = Path.Combine(folder, "layout.xml");
            // Used as the layout callback in the tab-switch test; it adds a view labelled Other,
            // with id Other_View, before each closing TabbedView tag.
            File.WriteAllText(layout, File.ReadAllText(layout).Replace("</TabbedView>", "<GenericView viewId=\"Other_View\" label=\"Other\" /></TabbedView>"));
        }

        [Fact]
        public void LampsDEAndGShowTheLedStatesAndFollowTheLedFile()
        {
            using (var host = new UiHost())
            {
                PictureBox lampD = host.Find<PictureBox>("picLEDD"), lampE = host.Find<PictureBox>("picLEDE"), lampG = host.Find<PictureBox>("picLEDG");
                host.WaitFor(() => lampD.Image != null && lampE.Image != null && lampG.Image != null);
                Assert.Equal(new[] { Green, Red, Yellow }, new[] { Colour(lampD), Colour(lampE), Colour(lampG) });

                // The test waits on lamp D turning white because that is the first visible sign
                // that the new file was read; E and G are checked only afterwards.
                host.Write("leds.xml", ViewData("LedView", "<Leds><Led no=\"4\" state=\"3\" label=\"BS\" /><Led no=\"7\" state=\"0\" label=\"X\" /></Leds>"));
                host.WaitFor(() => Colour(lampD) == White);
                Assert.Equal(new[] { Red, Green }, new[] { Colour(lampE), Colour(lampG) });
            }
        }

        [Fact]
        public void SlaveListShowsARowPerSlaveWithItsStateAndTooltipAndTheLegend()
        {
            using (var host = new UiHost())
            {
                host.SelectTab("FXM_Slave_LiveList");
                var grid = host.Find<DataGridView>();
                host.WaitFor(() => grid.Rows.Count == 3);
                // The third row is checked, and its first cell is compared with a boxed int 5, so
                // the cell must hold an int rather than a string.
                Assert.Equal(new object[] { 5, "Faulty" }, new[] { grid.Rows[2].Cells[0].Value, grid.Rows[2].Cells[1].Value.ToString() });
                Assert.Equal("I/O island 5: no answer", grid.Rows[2].Cells[1].ToolTipText);
                Assert.Contains("Active: Slave exchanges data", host.Find<SeSlaveListLegendControlUi>().Controls[0].Text);

                host.Write("slaves.xml", ViewData("SlaveList", "<Slaves><Slave id=\"9\" state=\"1\" tooltip=\"new\" /></Slaves>"));
                // Waiting for exactly one row shows that a new slave file replaces the rows
                // instead of adding to them.
                host.WaitFor(() => grid.Rows.Count == 1);
                Assert.Equal(9, grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void ExpertDiagnosisShowsTheTreeAndAPartialDocumentChangesOnlyTheNamedValueKeepingGroupsExpanded()
        {
            using (var host = new UiHost())
            {
                host.SelectTab("CXM_Expert_Diagnostic");
                var grid = host.Find<PropertyGrid>();
                host.WaitFor(() => grid.SelectedObject != null);
                var bus = Item(grid, "Bus");
                Assert.Equal("Running", bus.PropertyDescriptor.Converter.ConvertToString(bus.Value));
                Assert.Equal("3", Item(grid, "ErrorCounter").Value.ToString());
                // Bus is expanded before the update so the last assertion can show that the update
                // keeps groups expanded.
                bus.Expanded = true;

                host.Write("diagnosis.xml", ViewData("ExpertDiagnosis", "<Diagnosis updateType=\"Partial\"><Parameter name=\"ErrorCounter\" value=\"5\" state=\"1\" /></Diagnosis>"));
                host.WaitFor(() => Item(grid, "ErrorCounter").Value.ToString() == "5");
                // Firmware was not named in the partial document, so it must keep its earlier
                // value.
                Assert.Equal("2.1.0", Item(grid, "Firmware").Value.ToString());
                Assert.True(Item(grid, "Bus").Expanded);
            }
        }

        [Fact]
        public void ATabSwitchAsksForTheNewViewAtOnceThenOnlyTheActiveViewIsPolledAndAPendingOneIsNotAskedAgain()
        {
            CountingDtm dtm = null;
            // The factory lambda captures the CountingDtm that UiHost creates, so the test can
            // read its counters.
            using (var host = new UiHost(AddOtherTab, 300, (folder, output) => dtm = new CountingDtm(folder, output)))
            {
                host.SelectTab("FXM_Slave_LiveList");
                Assert.Equal(1, dtm.SlaveListRequests);
                host.SelectTab("CXM_Status");
                host.SelectTab("FXM_Slave_LiveList");
                // Switching away and back while the first request is still pending must not send a
                // second one.
                Assert.Equal(1, dtm.SlaveListRequests);

                host.Pump(200);
                var ledRequests = dtm.LedRequests;
                host.WaitFor(() => dtm.SlaveListRequests >= 4);
                // Over the same period the LED count stays the same, so only the active slave list
                // view is polled.
                Assert.Equal(ledRequests, dtm.LedRequests);
                Assert.Equal(0, dtm.CommonRequests);

                // A view that is not polled asks for nothing; the status view is polled again after it.
                host.SelectTab("Other_View");
                var requests = dtm.LedRequests + dtm.SlaveListRequests;
                host.Pump(700);
                Assert.Equal(requests, dtm.LedRequests + dtm.SlaveListRequests);
                host.SelectTab("CXM_Status");
                host.WaitFor(() => dtm.LedRequests > ledRequests);
            }
        }

        [Fact]
        public void AnLedAnswerGivenBeforeTheRequestReturnsStillLetsTheNextPollAsk()
        {
            CountingDtm dtm = null;
            // AnswerLedAtOnce delivers the answer before the request call returns; reaching three
            // LED requests shows the poll still goes on.
            using (var host = new UiHost(null, 50, (folder, output) => dtm = new CountingDtm(folder, output) { AnswerLedAtOnce = true }))
            {
                host.WaitFor(() => dtm.LedRequests >= 3);
            }
        }
    }
}
