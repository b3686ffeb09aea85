/*
 * Acts as the user and as the frame on a hosted control, then checks the DTM calls printed to
 * UiHost's output or the state of the view model. Edits go through TypeCycleTime, buttons through
 * PerformClick or the action area, and frame requests through the ICetDtmActiveX methods, whose
 * integer results the tests compare.
 */
using System.Reflection;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using SchneiderElectric.Cet.FrameDtm;
using Xunit;

namespace CydaVel.Tests
{
    public class UserActionTests
    {
        /// <summary>
        /// Empty; it only gives Subscribe an object to register.
        /// </summary>
        private class Subscriber : ICetEventable
        {
        }

        /// <summary>
        /// Types into the cycle time box and presses Enter.
        /// </summary>
        private static TextBox TypeCycleTime(UiHost host, string text)
        {
            var box = host.Find<TextBox>("Value");
            box.Text = text;
            // OnKeyDown is protected, so it is invoked by reflection to deliver Enter as a real
            // key press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            return box;
        }

        [Fact]
        public void AValidEditIsWrittenAndTheDataSetReadAgainWhileAnInvalidOneAndTheDtmsOwnValuesAreNotSent()
        {
            // The DTM's data set holds 175, so the box showing 175 after a write proves the data
            // set was read again instead of keeping the typed value.
            using (var host = new UiHost(folder => System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "dataset.xml"),
                "<ViewData><ControlData tag=\"CycleTime\" value=\"175\" /></ViewData>")))
            {
                ((IUpdateUI)host.Control).UpdateUI(100, "<ViewData><ControlData tag=\"CycleTime\" value=\"120\" /></ViewData>");
                // Values pushed by the DTM are shown but not written back.
                Assert.DoesNotContain("SetValue", host.Printed);

                // 5000 is rejected: nothing is sent, and the box is coloured differently from the
                // normal window colour.
                var box = TypeCycleTime(host, "5000");
                Assert.DoesNotContain("SetValue", host.Printed);
                Assert.NotEqual(System.Drawing.SystemColors.Window, box.BackColor);

                TypeCycleTime(host, "150");
                // A valid value is sent as SetItem, and then the data set is read again.
                Assert.Contains("SetItem(SetValue::CycleTime, 150)", host.Printed);
                Assert.Equal("175", box.Text);

                var viewModel = host.Control.ViewModel;
                ApplicationAreaViewModel applicationArea = viewModel.ApplicationArea;
                NavigationViewModel navigation = viewModel.Navigation;
                // Removing and restoring the areas checks that edits still reach the DTM once the
                // view model's areas are set again.
                viewModel.ApplicationArea = null;
                viewModel.Navigation = null;
                viewModel.ApplicationArea = applicationArea;
                viewModel.Navigation = navigation;
                TypeCycleTime(host, "160");
                Assert.Contains("SetItem(SetValue::CycleTime, 160)", host.Printed);
            }
        }

        [Fact]
        public void CloseCancelsAndAsksTheDtmToCloseAndReleasingStopsPollingAndUnregisters()
        {
            CountingDtm dtm = null;
            // A short period and a captured CountingDtm, as in the notification tests, let stopped
            // polling show in the counts.
            using (var host = new UiHost(null, 50, (folder, output) => dtm = new CountingDtm(folder, output)))
            {
                var closeRequested = false;
                dtm.CloseRequested += (sender, e) => closeRequested = true;

                // Close cancels pending changes, then asks the DTM to close with the control's id.
                host.Find<Button>("Close").PerformClick();
                Assert.Contains("SetItem(CancelChanges, )", host.Printed);
                Assert.Contains("CloseRequest(7)", host.Printed);
                Assert.True(closeRequested);

                // Releasing unregisters the control and clears its view model; the pump, count,
                // pump sequence shows the timer has stopped.
                host.Release();
                Assert.Contains("UnregisterActiveXControl(7)", host.Printed);
                Assert.Null(host.Control.ViewModel);
                host.Pump(200);
                var requests = dtm.LedRequests;
                host.Pump(200);
                Assert.Equal(requests, dtm.LedRequests);
            }
        }

        [Fact]
        public void OkAppliesAndAsksToCloseWhileApplyAppliesAndReadsTheDataSetAgain()
        {
            using (var host = new UiHost())
            {
                var actionArea = host.Control.ViewModel.ActionArea;

                // Apply writes the changes and reads the data set again, which shows as the sample
                // value 100, without asking to close.
                actionArea.ActivateStandardButton(StandardActionButtonId.Apply);
                Assert.Contains("SetItem(ApplyChanges, )", host.Printed);
                Assert.DoesNotContain("CloseRequest", host.Printed);
                Assert.Equal("100", host.Find<TextBox>("Value").Text);

                // Ok also applies the changes and then asks to close.
                actionArea.ActivateStandardButton(StandardActionButtonId.Ok);
                Assert.Contains("CloseRequest(7)", host.Printed);
            }
        }

        [Fact]
        public void HelpAsksTheDtmForHelpOnTheActiveTab()
        {
            using (var host = new UiHost())
            {
                // Help on the start tab and then on the slave list tab asks for each tab's own
                // help id.
                host.Find<Button>("Help").PerformClick();
                host.SelectTab("FXM_Slave_LiveList");
                host.Find<Button>("Help").PerformClick();

                Assert.Contains("DisplayHelp(1001)", host.Printed);
                Assert.Contains("DisplayHelp(1002)", host.Printed);
            }
        }

        [Fact]
        public void AClickOnAnActionControlTriggersItsActionOnTheDtm()
        {
            using (var host = new UiHost())
            {
                ((Button)host.Find<FdtButtonControl>().Controls[0]).PerformClick();

                // The action control's inner Button was clicked; the printed call carries the
                // action name after two empty arguments.
                Assert.Contains("TriggerDiagnosisAction(, , ResetCounters)", host.Printed);
            }
        }

        [Fact]
        public void TheFrameSwitchesAreasAsksTheDirtyStateAndSubscribes()
        {
            using (var host = new UiHost())
            {
                ICetDtmActiveX frameInterface = host.Control;
                string dirty;

                // Three visibility events return 0 and hide their areas; NavigationVisible returns
                // 1.
                Assert.Equal(0, frameInterface.Event("frame", "ActionAreaVisible", "false"));
                Assert.Equal(0, frameInterface.Event("frame", "IdentificationVisible", "false"));
                Assert.Equal(0, frameInterface.Event("frame", "StatusBarVisible", "false"));
                Assert.Equal(1, frameInterface.Event("frame", "NavigationVisible", "false"));
                Assert.False(host.Find<Control>("_actionArea").Visible || host.Find<Control>("_identificationArea").Visible || host.Find<Control>("_statusArea").Visible);
                // The status bar can be shown again directly on the control.
                host.Control.SetStatusBarVisibleState(true);
                Assert.True(host.Find<Control>("_statusArea").Visible);

                // Dirty is read as text; it becomes True once the DTM reports ValidModified.
                Assert.Equal(0, frameInterface.GetProperty("Dirty", out dirty));
                Assert.Equal("False", dirty);
                ((IUpdateUI)host.Control).UpdateUI(1, "<DtmInfo state=\"Online\" dataSetState=\"ValidModified\" />");
                frameInterface.GetProperty("Dirty", out dirty);
                Assert.Equal("True", dirty);
                Assert.True(host.Control.IsDirty());

                // Unsubscribing succeeds once for a subscribed item; a second try, or an item
                // never subscribed, returns 1.
                Assert.Equal(0, frameInterface.Subscribe("frame", "Dirty", new Subscriber()));
                Assert.Equal(1, frameInterface.Unsubscribe("frame", "Visible"));
                Assert.Equal(0, frameInterface.Unsubscribe("frame", "Dirty"));
                Assert.Equal(1, frameInterface.Unsubscribe("frame", "Dirty"));
            }
        }
    }
}
