/*
 * Checks the controller's polling without a screen. One test runs the timer against a CountingDtm
 * and counts requests for each active view. The other sets every polled view to Pending and checks
 * which views an UpdateUi reason marks Ready.
 */
using System.IO;
using System.Threading;
using CydaVel.DtmIntegration;
using CydaVel.FdtActiveX;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using StubDtm;
using Xunit;

namespace CydaVel.Tests
{
    public class PollingStateTests
    {
        private static readonly string[] Views = { "CXM_Status", "FXM_Slave_LiveList", "CXM_Expert_Diagnostic" };

        /// <summary>
        /// The controller as UICtrl joins it, over the sample data, without the screen.
        /// </summary>
        internal static MyDtmController CreateController(FolderDtm dtm)
        {
            // The view model's log service is shared with the text resources, and the layout is
            // loaded before the controller is returned.
            var viewModel = new DtmUiViewModel { LogService = new LogService() };
            var textResources = new TextResources(dtm, viewModel.LogService);
            var controller = new MyDtmController(dtm, viewModel, new MyViewModelMapper(viewModel, textResources), textResources, "1");
            controller.InitializeLayoutFromDtm();
            return controller;
        }

        [Fact]
        public void NothingIsPolledWhileTheActiveViewIsUnsetOrNotAPolledOne()
        {
            // A 20 ms period gives several timer ticks within each 150 ms wait.
            var dtm = new CountingDtm(Path.Combine(Path.GetDirectoryName(typeof(UiHost).Assembly.Location), "dtm"), TextWriter.Null) { PeriodTime = 20 };
            var controller = CreateController(dtm);
            controller.StartTimer();
            Thread.Sleep(150);
            controller.CurrentActiveViewId = "Other_View";
            Thread.Sleep(150);
            // Neither an unset view nor an unpolled view causes any request.
            Assert.Equal(0, dtm.LedRequests + dtm.SlaveListRequests + dtm.CommonRequests);

            controller.CurrentActiveViewId = "FXM_Slave_LiveList";
            Thread.Sleep(150);
            controller.KillTimer();
            // Exactly one slave list request arrives despite the short period: the poll stays
            // pending with no answer, so it is not sent again.
            Assert.Equal(1, dtm.SlaveListRequests);
        }

        [Theory]
        [InlineData(101, "CXM_Expert_Diagnostic")]
        [InlineData(102, "CXM_Expert_Diagnostic")]
        [InlineData(107, null)]
        [InlineData(103, "CXM_Status")]
        [InlineData(105, "FXM_Slave_LiveList")]
        [InlineData(120, "CXM_Status FXM_Slave_LiveList CXM_Expert_Diagnostic")]
        public void OnlyTheAnswerForAViewEndsItsPendingPoll(int reason, string readyViews)
        {
            var dtm = new FolderDtm(Path.Combine(Path.GetDirectoryName(typeof(UiHost).Assembly.Location), "dtm"), TextWriter.Null);
            var controller = CreateController(dtm);
            foreach (var view in Views)
            {
                controller.CurrentPollingStates[view] = PollingState.Pending;
            }

            // The same common diagnosis data is passed for every reason, so only the reason
            // decides which views become Ready.
            controller.UpdateUi(new UpdateUiArgs(reason, dtm.GetCommonDiagnosisData()));

            foreach (var view in Views)
            {
                Assert.Equal(readyViews != null && readyViews.Contains(view) ? PollingState.Ready : PollingState.Pending, controller.CurrentPollingStates[view]);
            }
        }
    }
}
