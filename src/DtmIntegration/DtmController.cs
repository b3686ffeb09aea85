/*
 * Connects a DTM object to a DtmUiViewModel. It reads the UI layout and the complete data set from
 * the DTM as XML items, deserializes them and passes the results to a ViewModelMapper.
 * InitializeLayoutFromDtm runs first: it resets the view model areas and loads the layout and
 * data. After that, the DTM pushes changes through UpdateUi, and user edits are reported to
 * overridable hooks. The controller watches the view model's PropertyChanging and PropertyChanged
 * events and moves its control and navigation handlers from the outgoing area to the new one. The
 * UpdatingFromDtm flag is raised while DTM data is being applied, so value changes made by the
 * mapper are not reported as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using CydaVel.DtmIntegration.Mapping;
using CydaVel.Exceptions;
using CydaVel.FdtActiveX;
using Interop.dtmMANAGERSatellite_01;
using IDTMBaseServices = Interop.dtmMANAGERSatellite_01.IDTMBaseServices;

namespace CydaVel.DtmIntegration{
    internal class DtmController
    {
        /// <summary>
        /// Item keys for the DTM's GetItem and SetItem. They are protected so derived controllers
        /// can send apply, cancel and data set requests.
        /// </summary>
        protected const string ItemkeyApply = "ApplyChanges";
        protected const string ItemkeyCancel = "CancelChanges";
        protected const string ItemkeyDataSet = "CompleteDataSet";
        protected const string ItemKeyLayoutDesc = "LayoutDescription";
        /// <summary>
        /// Text resource id for the status text shown while InitializeLayoutFromDtm waits for the
        /// connection.
        /// </summary>
        private const int TextIdConnecting = 1;
        private readonly TextResources _textResources;

        /// <summary>
        /// The fields are set before subscribing because both handlers read ViewModel. Subscribing
        /// here means the handlers also fire for any area assigned later, including those set by
        /// InitializeLayoutFromDtm.
        /// </summary>
        public DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources)
        {
            Dtm = dtm;
            _textResources = textResources;
            ViewModel = viewModel;
            ViewModelMapper = viewModelMapper;
           
            ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        public IDtm Dtm { get; private set; }

        public DtmUiViewModel ViewModel { get; private set; }
        protected ViewModelMapper ViewModelMapper { get; private set; }
        /// <summary>
        /// A plain flag, not a count. A nested call that sets and clears it, such as
        /// GetLayoutFromDtm running inside UpdateUi, leaves it false for the rest of the outer
        /// call.
        /// </summary>
        protected bool UpdatingFromDtm { get; set; }

        /// <summary>
        /// Does nothing when the DTM lacks IDTMBaseServices. Any exception from fetching or parsing
        /// the info XML is logged as a warning, and the status info is then left unmapped.
        /// </summary>
        public void UpdateDtmInfo()
        {
            var dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices == null) { return; }
            DtmInfo newDtmInfo;
            try
            {
                var xmlString = dtmServices.GetDTMInfo();
                var reader = new XmlEntityDeserializer();
                newDtmInfo = reader.ReadDtmStatusInfo(xmlString);
            }catch(Exception exception){
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.UpdateDtmInfo", exception.ToString());
                }
                return;
            }

            ViewModelMapper.MapDtmStatusInfo(newDtmInfo);
        }

        /// <summary>
        /// Replaces the identification, status and action areas with fresh view models before
        /// loading the layout, so the status shows Connecting until status info arrives.
        /// </summary>
        public void InitializeLayoutFromDtm()
        {
            ViewModel.IdentificationArea = new IdentificationAreaViewModel();
            ViewModel.StatusArea = new StatusAreaViewModel{ConnectionState = ConnectionState.Connecting, ConnectionStateText = _textResources.TranslateText(TextIdConnecting)};
            ViewModel.ActionArea = new ActionAreaViewModel();
            
            // This is a virtual call, so a derived override decides what is loaded here, for
            // example whether the data set is fetched as well.
            GetLayoutFromDtm();
        }

        public virtual string TranslateText(int textId)
        {
            return _textResources.TranslateText(textId);
        }

        /// <summary>
        /// OnUpdateUi runs with UpdatingFromDtm raised, so controls changed while applying DTM data
        /// do not call OnControlValueChanged. The finally block clears the flag even when the
        /// handler throws.
        /// </summary>
        public void UpdateUi(UpdateUiArgs args)
        {
            try
            {
                UpdatingFromDtm = true;
                OnUpdateUi(args);
            }
            finally
            {
                UpdatingFromDtm=false;
            }
        }

        /// <summary>
        /// Deserialization errors are logged and rethrown as InvalidControlDataXmlException.
        /// Callers other than GetAllViewDataFromDtm have to handle that exception themselves.
        /// </summary>
        public virtual void UpdateViewData(string viewDataXml)
        {
            var reader = new XmlEntityDeserializer();
            ViewDataInfo loadedViewDataInfo;
            try
            {
                loadedViewDataInfo = reader.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException exception){
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.UpdateViewData", exception.ToString());
                }
                throw new InvalidControlDataXmlException(exception);
            }

            // An empty or control-less document is accepted silently.
            if (loadedViewDataInfo == null || loadedViewDataInfo.ControlData == null) { return; }
            
            // Data that arrives before an application area exists is dropped, not queued.
            if ((ViewModel.ApplicationArea) != null) { ViewModelMapper.MapControlData(loadedViewDataInfo.ControlData); }
        }

        /// <summary>
        /// Returns null in three cases: there are no base services, the call failed or returned
        /// null, or the result is not a TExpectedResultType. For example,
        /// GetItemFromDtm&lt;string&gt; receiving an int logs an error, and the as-cast then yields
        /// null.
        /// </summary>
        protected TExpectedResultType GetItemFromDtm<TExpectedResultType>(string itemKey)
            where TExpectedResultType : class
        {
            var result = GetItemFromDtm(itemKey);
            if (result == null)
            {
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(
                            LogLevel.Error,
                            "DtmController.GetItemFromDtm",
                            "The DTM did not respond to a GetItem request with the key " + itemKey);
                    }

                    return null;
            }
            
            // A type mismatch is only logged when a log service exists, but the null result below
            // does not depend on logging.
            if (!typeof(TExpectedResultType).IsAssignableFrom(result.GetType()) && ViewModel != null && ViewModel.LogService != null)
            {
                var message = "The DTM responded to a GetItem request with the key " + itemKey + " but the result has an unexpected data type.";
                ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetItemFromDtm", message);
            }

            return result as TExpectedResultType;
        }

        /// <summary>
        /// Maps the navigation area before the application area, then loads the complete data set.
        /// The data set is loaded last because UpdateViewData ignores data while no application
        /// area exists.
        /// </summary>
        protected virtual void GetLayoutFromDtm()
        {
            try
            {
                UpdatingFromDtm = true;
                var uiLayoutXml = GetItemFromDtm<string>(ItemKeyLayoutDesc);
                // Returns early on a missing layout, but the finally block still clears
                // UpdatingFromDtm.
                if (string.IsNullOrEmpty(uiLayoutXml)) { return; }
                var reader = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo uiLayoutDescriptionInfo;
                try
                {
                    uiLayoutDescriptionInfo = reader.ReadUiLayoutDescriptionInfo(uiLayoutXml);
                }catch (InvalidOperationException exception){
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetLayoutFromDtm", exception.ToString());
                    }
                    // Malformed layout XML is not swallowed here; callers receive
                    // InvalidLayoutXmlException.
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

                GetAllViewDataFromDtm();
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Invalid data set XML is logged and swallowed, so a layout that loaded still counts as
        /// loaded. A missing or empty data set item is skipped.
        /// </summary>
        private void GetAllViewDataFromDtm()
        {
            var viewDataXml = GetItemFromDtm<string>(ItemkeyDataSet);
            try
            {
                if (!string.IsNullOrEmpty(viewDataXml)) { UpdateViewData(viewDataXml); }
            }
            catch (InvalidControlDataXmlException exception)
            {
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "MyDtmController.GetAllViewDataFromDtm", exception.ToString());
                }
            }
        }

        protected virtual void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
        }

        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
        }

        protected virtual bool OnUpdateUi(UpdateUiArgs args)
        {
            return false;
        }

        /// <summary>
        /// The value must be non-null, so callers with nothing to send pass string.Empty. Failures
        /// from the DTM are logged as errors and not rethrown.
        /// </summary>
        protected void SetItemToDtm(string itemKey, object value)
        {
            if (string.IsNullOrEmpty(itemKey)){ throw new ArgumentNullException("itemKey"); }
            if (value == null) { throw new ArgumentNullException("value"); }

            var dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices == null) { return; }

            try
            {
                dtmServices.SetItem(itemKey, value);
            }
            catch (Exception exception){
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.SetItemToDtm", exception.ToString());
                }
            }
        }

        /// <summary>
        /// Requires ViewModel.ApplicationArea to be non-null; the property handlers check this
        /// before calling.
        /// </summary>
        private void ConnectToValueChangedEvents(bool connect)
        {
            ConnectToValueChangedEvents(ViewModel.ApplicationArea.ApplicationViews, connect);
        }

        /// <summary>
        /// Walks the view tree. Plain views get their controls wired directly, and tabbed views are
        /// recursed into, so controls nested at any depth are covered. Other view kinds are
        /// skipped.
        /// </summary>
        private void ConnectToValueChangedEvents(IEnumerable<ApplicationViewBaseViewModel> applicationViews, bool connect)
        {
            foreach (var applicationView in applicationViews)
            {
                if (applicationView is ApplicationViewViewModel)
                {
                    var currentApplicationView = (ApplicationViewViewModel)applicationView;
                    foreach (var control in currentApplicationView.Controls)
                    {
                        if (connect)
                        {
                            control.PropertyChanged += HandleControlPropertyChanged;
                        }
                        else
                        {
                            control.PropertyChanged -= HandleControlPropertyChanged;
                        }
                    }
                }
                else if (applicationView is TabbedApplicationViewViewModel)
                {
                    var tabbedApplicationView = (TabbedApplicationViewViewModel)applicationView;
                    ConnectToValueChangedEvents(tabbedApplicationView.ApplicationViews, connect);
                }
            }
        }

        /// <summary>
        /// Any exception from GetItem is logged and turned into a null result, the same as a
        /// missing DTM service.
        /// </summary>
        private object GetItemFromDtm(string itemKey)
        {
            var dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices == null) { return null; }

            try
            {
                return dtmServices.GetItem(itemKey);
            }
            catch (Exception exception){
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetItemFromDtm", exception.ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// Only Value changes on parameter controls count as edits. Changes made while
        /// UpdatingFromDtm is set come from the DTM and are ignored, so they are not written back.
        /// </summary>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (UpdatingFromDtm) { return; }

            if (args.PropertyName == "Value" && sender is ParameterControlViewModel)
            {
                var parameterControl = (ParameterControlViewModel)sender;
                OnControlValueChanged(parameterControl);
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            OnNavigationElementActivated(e);
        }

        /// <summary>
        /// An empty or null property name means every property changed, so both areas are rewired.
        /// This pairs with HandleViewModelPropertyChanging, which unhooks the old objects before
        /// they are replaced; that keeps each control from collecting duplicate handlers.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var isGlobal = string.IsNullOrEmpty(e.PropertyName);
            if ((isGlobal) || (e.PropertyName == "ApplicationArea"))
            {
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(true);
                }
            }

            if ((isGlobal) || (e.PropertyName == "Navigation"))
            {
                if (ViewModel.Navigation != null)
                {
                    ViewModel.Navigation.NavigationElementActivated += HandleNavigationElementActivated;
                }
            }
        }

        /// <summary>
        /// Raised before the property is replaced, while ViewModel still holds the outgoing area
        /// and navigation, so their handlers can be detached.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            var isGlobal = string.IsNullOrEmpty(e.PropertyName);
            if ((isGlobal) || (e.PropertyName == "ApplicationArea"))
            {
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(false);
                }
            }

            if ((isGlobal) || (e.PropertyName == "Navigation"))
            {
                if (ViewModel.Navigation != null)
                {
                    ViewModel.Navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                }
            }
        }
    }
}
