/*
 * Drives the diagnosis UI of a DTM that exposes IFxmDiagnosisDataAccess. It takes the layout from
 * that interface and reacts to numbered update reasons delivered through UpdateUi. A timer polls
 * the diagnosis data for the active view: each tick marks that view's polling state Pending and
 * sends a request. The DTM's matching response reason sets the state back to Ready, and the
 * controller then fetches the data and maps it. Status info updates start or stop the timer
 * according to the connection state. Apply, cancel and OK send the corresponding item to the DTM;
 * cancel and OK also close the request identified by InvokeId.
 */
using System;
using System.Collections.Generic;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using CydaVel.DtmIntegration;
using CydaVel.DtmIntegration.Mapping;
using CydaVel.Exceptions;
using CydaVel.FdtActiveX;
using System.Threading;
using Interop.dtmMANAGERSatellite_01;
using SEFXMInterfacesLib;
using IDTMBaseServices = Interop.dtmMANAGERSatellite_01.IDTMBaseServices;

namespace CydaVel
{
    internal class MyDtmController : DtmController
    {
        /// <summary>
        /// Update reasons that OnUpdateUi matches against UpdateUiArgs.Reason. Only the load layout
        /// reason is visible outside this class.
        /// </summary>
        internal const int UpdateReasonLoadLayout = 130;      
        private const int UpdateReasonUpdateViewData = 100;
        private const int UpdateReasonDtmStatusInfoUpdateRequest = 1;
        private const int UpdateReasonCommonDataResponseReceived = 101;
        private const int UpdateReasonCommonDataResponseModified = 102;
        private const int UpdateReasonLedResponseReceived = 103;
        private const int UpdateReasonLedResponseModified = 104;
        private const int UpdateReasonFxmSlaveListResponseReceived = 105;
        private const int UpdateReasonFxmSlaveListResponseModified = 106;
        private const int UpdateReasonCommonDataResponseUpdated = 107;
        private const int UpdateReasonCommonDataResponseRefreshed = 117;
        private const int UpdateReasonDisableUpdateView = 118;
        private const int UpdateReasonEnableUpdateView = 119;
        private const int UpdateReasonChangeViewForUpdateView = 120;
        private const string ItemKeySetValue = "SetValue::";

        private IFxmDiagnosisDataAccess _fxmDiagnosisDataAccess;
        /// <summary>
        /// Created by StartTimer and disposed by KillTimer. Null means polling is stopped.
        /// </summary>
        private Timer _pollingTimer;
        private Dictionary<string, PollingState> _currentPollingStates;

        /// <summary>
        /// Selects what PollingData requests. It must match a key of the polling state dictionary
        /// for anything to be polled.
        /// </summary>
        public string CurrentActiveViewId { get; set; }

        public Dictionary<string, PollingState> CurrentPollingStates
        {
            get
            {
                return _currentPollingStates;
            }
            set
            {
                _currentPollingStates = value;
            }
        }
        /// <summary>
        /// _fxmDiagnosisDataAccess is null when the DTM does not implement IFxmDiagnosisDataAccess.
        /// </summary>
        public MyDtmController(
            IDtm dtm, 
            DtmUiViewModel viewModel, 
            ViewModelMapper viewModelMapper, 
            TextResources textResources, 
            string invokeId) : base(dtm, viewModel, viewModelMapper, textResources)
        {
            InvokeId = invokeId;
            _fxmDiagnosisDataAccess = Dtm as IFxmDiagnosisDataAccess;
            // One entry per pollable view id. PollingData looks CurrentActiveViewId up here and
            // polls nothing while the active view is unset or not one of these keys.
            _currentPollingStates = new Dictionary<string, PollingState>()
            {
                {"CXM_Status", PollingState.Ready},
                {"FXM_Slave_LiveList",PollingState.Ready},
                {"CXM_Expert_Diagnostic",PollingState.Ready}
            };
        }

        public string InvokeId { get; private set; }

        /// <summary>
        /// Sends the apply request, then reloads the complete data set, so the view shows the
        /// values the DTM accepted.
        /// </summary>
        public void ApplyChanges()
        {
            SetItemToDtm(ItemkeyApply, string.Empty);
            UpdateUi(new UpdateUiArgs(UpdateReasonUpdateViewData, GetItemFromDtm<string>(ItemkeyDataSet)));
        }

        /// <summary>
        /// Unlike ApplyChanges, this does not refresh the view. It discards pending edits and asks
        /// the DTM to close this request; a close failure is logged as fatal.
        /// </summary>
        public void CancelChanges()
        {
            SetItemToDtm(ItemkeyCancel, string.Empty);

            var dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                try
                {
                    dtmServices.CloseRequest(InvokeId);
                }
                catch (Exception exception)
                {
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Fatal, "MyDtmController.CancelChanges", exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Applies pending edits and closes the request, without refreshing the view first.
        /// </summary>
        public void OnOk()
        {
            SetItemToDtm(ItemkeyApply, string.Empty);

            var dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                try
                {
                    dtmServices.CloseRequest(InvokeId);
                }
                catch (Exception exception)
                {
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Fatal, "MyDtmController.OnOk", exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// These only send requests. Each answer comes back later as an update reason in
        /// OnUpdateUi, which then fetches the data.
        /// </summary>
        public void RequestCommonDiagnosisData()
        {
            _fxmDiagnosisDataAccess.RequestCommonDiagnosisData();
        }

        public void RequestLedViewData()
        {
            _fxmDiagnosisDataAccess.RequestLedViewData();
        }

        public void RequestFxmSlaveListData()
        {
            _fxmDiagnosisDataAccess.RequestFxmSlaveListData();
        }

        /// <summary>
        /// Invalid values are not sent. A valid edit is written under a key built from the control
        /// tag; for example, a tag of P1 gives SetValue::P1. The full data set is then re-read
        /// under UpdatingFromDtm, so refreshed values do not trigger this method again.
        /// </summary>
        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            if (parameterControlViewModel.Valid)
            {
                var itemKey = string.Format("{0}{1}", ItemKeySetValue, parameterControlViewModel.Tag);
              
                SetItemToDtm(itemKey,parameterControlViewModel.ConvertValueToString());
                UpdateUi(new UpdateUiArgs(UpdateReasonUpdateViewData, GetItemFromDtm<string>(ItemkeyDataSet)));
            }
        }

        /// <summary>
        /// Reads the layout from the diagnosis interface instead of the LayoutDescription item.
        /// Unlike the base version, it does not fetch the complete data set. The layout is loaded
        /// only when the DTM also offers IDTMBaseServices.
        /// </summary>
        protected override void GetLayoutFromDtm()
        {
            try
            {
                UpdatingFromDtm = true;
                var dtmServices = Dtm as IDTMBaseServices;
                if (dtmServices == null) { return; }
                var uiLayoutXml = _fxmDiagnosisDataAccess.GetDiagnosisLayoutDescription();
                if (string.IsNullOrEmpty(uiLayoutXml)) { return; }
                var reader = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo uiLayoutDescriptionInfo;
                try
                {
                    uiLayoutDescriptionInfo = reader.ReadUiLayoutDescriptionInfo(uiLayoutXml);
                }
                catch (InvalidOperationException exception)
                {
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetLayoutFromDtm", exception.ToString());
                    }
                    throw new InvalidLayoutXmlException(exception);
                }

                if (uiLayoutDescriptionInfo.NavigationArea != null)
                {
                    ViewModelMapper.CreateNavigationViewModel(uiLayoutDescriptionInfo.NavigationArea);
                }

                if (uiLayoutDescriptionInfo.ApplicationArea != null)
                {
                    ViewModelMapper.CreateApplicationAreaViewModel(uiLayoutDescriptionInfo.ApplicationArea);
                }
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// The base handler returns false here, so every reason is checked below. Only view data,
        /// status info and load layout return true. The checks are separate ifs, so a common data
        /// reason can match both the mapping block and the polling reset block.
        /// </summary>
        protected override bool OnUpdateUi(UpdateUiArgs args)
        {
            if (base.OnUpdateUi(args)) { return true; }

            if (args.Reason == UpdateReasonUpdateViewData)
            {
                // The view data reason carries its XML in Details. A non-string value is ignored,
                // but the reason still counts as handled.
                if (args.Details != null && args.Details is string) { UpdateViewData(args.Details.ToString()); }
                return true;
            }
            if (args.Reason == UpdateReasonDtmStatusInfoUpdateRequest)
            {
                var reader = new XmlEntityDeserializer();

                if (args.Details != null &&
                    args.Details is string)
                {
                    DtmInfo newDtmInfo = reader.ReadDtmStatusInfo(args.Details.ToString());
                    ViewModelMapper.MapDtmStatusInfo(newDtmInfo);
                    // The status info is mapped before the timer is updated, because
                    // UpdateTimerState reads the connection state the mapping just set.
                    UpdateTimerState();
                }

                return true;
            }

            if (args.Reason == UpdateReasonCommonDataResponseReceived)
            {
                // A received response carries its XML in Details. The modified, updated and
                // refreshed reasons fetch the data from the DTM instead.
                UpdateViewData(args.Details.ToString());
            }

            if (args.Reason == UpdateReasonCommonDataResponseModified
                               ||args.Reason == UpdateReasonCommonDataResponseUpdated 
                               ||args.Reason == UpdateReasonCommonDataResponseRefreshed)
            {
                var response = _fxmDiagnosisDataAccess.GetCommonDiagnosisData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
                           
            }
            // A received, modified or refreshed common data response ends the pending expert
            // diagnostic poll, so the next timer tick may request again.
            if (args.Reason == UpdateReasonCommonDataResponseReceived
                ||args.Reason == UpdateReasonCommonDataResponseModified
                ||args.Reason == UpdateReasonCommonDataResponseRefreshed)
            {
                _currentPollingStates["CXM_Expert_Diagnostic"] = PollingState.Ready;
            }
   
            if (args.Reason == UpdateReasonLedResponseReceived 
                ||args.Reason == UpdateReasonLedResponseModified)
            {
                // The LED response unblocks status polling, then the latest LED data is fetched
                // and mapped if it is non-empty.
                _currentPollingStates["CXM_Status"] = PollingState.Ready;
                var response = _fxmDiagnosisDataAccess.GetLedViewData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
            }
            if (args.Reason == UpdateReasonFxmSlaveListResponseReceived 
                || args.Reason==UpdateReasonFxmSlaveListResponseModified )
            {
                // The slave list response unblocks live list polling the same way.
                _currentPollingStates["FXM_Slave_LiveList"] = PollingState.Ready;
                var response = _fxmDiagnosisDataAccess.GetFxmSlaveListData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
                
            }
            // Details holds the status text shown next to the instance data set state.
            if (args.Reason == UpdateReasonDisableUpdateView)
            {
                ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.Disabled;
                ViewModel.StatusArea.InstanceDataSetStateText = args.Details.ToString();
            }
            if (args.Reason == UpdateReasonEnableUpdateView)
            {
                ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.Enabled;
                ViewModel.StatusArea.InstanceDataSetStateText = args.Details.ToString();
            }
            // After a view change, all polling states are reset so the next tick can poll at once.
            // LED, slave list and common data are then reloaded in that order, each only when
            // non-empty.
            if (args.Reason == UpdateReasonChangeViewForUpdateView)
            {
                _currentPollingStates["CXM_Status"] = PollingState.Ready;
                _currentPollingStates["FXM_Slave_LiveList"] = PollingState.Ready;
                _currentPollingStates["CXM_Expert_Diagnostic"] = PollingState.Ready;
                var response = _fxmDiagnosisDataAccess.GetLedViewData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
                response = _fxmDiagnosisDataAccess.GetFxmSlaveListData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
                response = _fxmDiagnosisDataAccess.GetCommonDiagnosisData();
                if (response.Length != 0)
                {
                    UpdateViewData(response);
                }
               
            }
            // The current view id is saved before reloading, because rebuilding the layout
            // replaces the application area; the saved view is selected again afterwards.
            if (args.Reason == UpdateReasonLoadLayout)
            {
                var currentViewId = ViewModel.ApplicationArea.CurrentViewId;
                GetLayoutFromDtm();
                RestoreView(currentViewId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calling this while a timer exists does nothing. The due time is 0, so the first poll
        /// runs immediately, and after that once per period; for example, a period of 1000 polls
        /// every 1000 ms.
        /// </summary>
        public void StartTimer()
        {
            if (_pollingTimer != null) { return; }
            var interval = Convert.ToInt32(_fxmDiagnosisDataAccess.GetPeriodTime());
            _pollingTimer = new Timer(PollingData, null, 0,interval);
        }

        /// <summary>
        /// Safe to call repeatedly. The field is cleared so StartTimer can create a new timer
        /// later.
        /// </summary>
        public void KillTimer()
        {
            if (_pollingTimer == null) { return; }
            _pollingTimer.Dispose();
            _pollingTimer = null;
        }
        /// <summary>
        /// Connected starts polling, Connecting or Faulty stops it, and any other state leaves the
        /// timer as it is.
        /// </summary>
        private void UpdateTimerState()
        {
            switch (ViewModel.StatusArea.ConnectionState)
            {
                case ConnectionState.Connected:   
                    StartTimer();
                    break;
                case ConnectionState.Connecting:   
                case ConnectionState.Faulty:
                    KillTimer();
                    break;
            }
        }

        /// <summary>
        /// Static, so the ticks of every controller instance in the process share one lock and
        /// never poll concurrently.
        /// </summary>
        private static Object _lockObject = new Object();

        /// <summary>
        /// Runs on timer threads. At most one request per view is outstanding: a Pending view is
        /// skipped until its response reason in OnUpdateUi sets it back to Ready.
        /// </summary>
        private void PollingData(object o)
        {
            lock (_lockObject)
            {
                // No view is active yet, or the active view is not one of the pollable ones.
                PollingState state;
                if (CurrentActiveViewId == null || !_currentPollingStates.TryGetValue(CurrentActiveViewId, out state)
                    || state == PollingState.Pending)
                {
                    return;
                }
                // Marked Pending before the request, so an answer that arrives before the request
                // call returns is not overwritten.
                switch (CurrentActiveViewId)
                {
                    case "CXM_Status":
                        _currentPollingStates["CXM_Status"] = PollingState.Pending;
                        RequestLedViewData();
                        break;
                    case "FXM_Slave_LiveList":
                        _currentPollingStates["FXM_Slave_LiveList"] = PollingState.Pending;
                        RequestFxmSlaveListData();
                        break;
                    case "CXM_Expert_Diagnostic":
                        _currentPollingStates["CXM_Expert_Diagnostic"] = PollingState.Pending;
                        RequestCommonDiagnosisData();
                        break;
                }
            }
           
        }

        /// <summary>
        /// Searches only the top-level application views. When the saved id is not found there, the
        /// first navigation root is activated instead, provided one exists.
        /// </summary>
        private void RestoreView(string currentViewId)
        {
            var viewFound = false;
            foreach (var view in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (view.ApplicationViewId == currentViewId)
                {
                    ViewModel.ApplicationArea.CurrentViewId = currentViewId;
                    viewFound = true;
                    break;
                }
            }

            if (!viewFound && ViewModel.Navigation.RootElements.Count > 0)
            {
                var rootNavigation = ViewModel.Navigation.RootElements[0];
                if (rootNavigation != null)
                {
                    rootNavigation.Activate();
                }
            }
        }
    }
}
