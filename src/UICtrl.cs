/*
 * Hosts the diagnosis UI as a COM-visible ActiveX control that an FDT frame loads for a device
 * DTM. OnInitialize builds everything in a fixed order: a log service, the view model, the
 * controller, the UiManager, registration on the DTM, the layout, status and action setup,
 * attachment to the designer's area controls, templates, tab handlers and images, and finally the
 * polling timer. Frame calls to UpdateUI are marshalled onto the UI thread and passed to the
 * controller. Tab switches mark a view Pending and request its data. OnPrepareToRelease stops the
 * timer, detaches everything and unregisters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using SEFXMInterfacesLib;
using SchneiderElectric.Cet.FrameDtm;
using SE.Cet.InterfacesHandler;
using SE.FXM.UtilityLib;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using CydaVel.Controls.SEDiagnosisPropertyGrid;
using CydaVel.Controls.SEDiagnosisSlaveListLegend;
using CydaVel.Controls.SELedView;
using CydaVel.Controls.SESlaveListDataGridView;
using CydaVel.DtmIntegration;
using CydaVel.FdtActiveX;

namespace CydaVel
{
    /// <summary>
    /// The diagnosis screen that the frame loads as a UI plug-in
    /// </summary>
    [Guid(MyGuid), ProgId(MyProgId), ComVisible(true)]
    public partial class UICtrl :
        FdtActiveXImpl,
        IUpdateUI,
        ICetDtmActiveX,
        IUiServiceForCetInterfaces
    {
        /// <summary>
        /// COM identity used by the class attributes; MyProgId is also passed to the base
        /// constructor and names the log service.
        /// </summary>
        private const string MyGuid = "aa1210e2-cf07-4a55-9ff7-8583ffcc04b8";
        private const string MyProgId = "CydaVel.UICtrl";

        /// <summary>
        /// Created as the very last step of OnInitialize, so the four ICetDtmActiveX forwarding
        /// methods can only be used once initialization has run to its end.
        /// </summary>
        private CetDtmActiveXHandler _cetDtmActiveXHandler;

        /// <summary>
        /// Set from the return value of RegisterDtm and read by ConfigureStatusArea, so RegisterDtm
        /// must run first; it stays false if registration throws or Dtm lacks IDTMBaseServices.
        /// </summary>
        private bool _dataSetLocked = false;
        /// <summary>
        /// Built in CreateDtmController and set back to null in OnPrepareToRelease; the UpdateUI
        /// and tab-switch handlers check it for null before use.
        /// </summary>
        private MyDtmController _dtmController = null;
        /// <summary>
        /// Holds the view and control templates registered during OnInitialize; disposed and
        /// cleared on release.
        /// </summary>
        private UiManager _uiManager = null;

        /// <summary>
        /// Constructor, deriving from base class FdtActiveXImpl
        /// </summary>
        public UICtrl()
            : base(MyProgId)
        {
            // Only creates and docks the area controls; no view model is attached until
            // OnInitialize runs.
            InitializeComponent();
        }

        /// <summary>
        /// The DtmUiViewModel instance
        /// </summary>
        public DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Static, so a single lock object is shared by every instance of this control in the
        /// process; it guards the read-check-write of the controller's polling states in the tab
        /// handler.
        /// </summary>
        private static object _lockObject = new object();

        #region "IUpdateUI Members"

        // Called from device DTM via IDtmActiveXControl interface.
        // The FDT container calls this method when underlying data, which also
        // is represented in this UI on the UI plugin, is changed in some way.
        // This function is also called just before the associated device DTM is closed
        // (before OnPrepareToRelease() is called).
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            // Send blocks the calling thread until SynchronizedUpdateUi has finished on the
            // control's synchronization context, so the update is complete before the frame's call
            // returns.
            SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
        }

        #endregion

        #region "ICetDtmActiveX Members"

        /// <summary>
        /// Each of these four methods forwards its arguments and result unchanged to the handler
        /// created at the end of OnInitialize.
        /// </summary>
        public int Event(string sourceId, string eventId, string value)
        {
            return _cetDtmActiveXHandler.Event(sourceId, eventId, value);
        }

        public int GetProperty(string propId, out string value)
        {
            return _cetDtmActiveXHandler.GetProperty(propId, out value);
        }

        public int Subscribe(string targetId, string propId, ICetEventable target)
        {
            return _cetDtmActiveXHandler.Subscribe(targetId, propId, target);
        }

        public int Unsubscribe(string targetId, string propId)
        {
            return _cetDtmActiveXHandler.Unsubscribe(targetId, propId);
        }

        /// <summary>
        /// These setters only change visibility; the areas stay docked, so the fill-docked
        /// application area takes over the freed space.
        /// </summary>
        public void SetActionAreaVisibleState(bool isVisible)
        {
            this._actionArea.Visible = isVisible;
        }

        public void SetIdentificationVisibleState(bool isVisible)
        {
            this._identificationArea.Visible = isVisible;
        }

        public void SetStatusBarVisibleState(bool isVisible)
        {
            this._statusArea.Visible = isVisible;
        }

        /// <summary>
        /// Dirty means the status area reports buffered parameters that differ from the device;
        /// every other ParameterState counts as not dirty.
        /// </summary>
        public bool IsDirty()
        {
            return _dtmController.ViewModel.StatusArea.ParameterState == ParameterState.BufferNotEqualDevice;
        }

        #endregion

        /// <summary>
        /// Initialize the control (called after the activeX's Parent is set)
        /// </summary>
        protected override void OnInitialize()
        {
            // Any exception stops the remaining steps and is only logged, so a failed start can
            // leave the control without later pieces such as the timer or the CET handler.
            try
            {
                // Created first so that errors in every later step can be logged through
                // ViewModel.LogService.
                LogService logService = CreateLogService();

                CreateViewModel(logService);

                // The controller takes ViewModel and its log service, so it must follow
                // CreateViewModel.
                CreateDtmController();

                // The UiManager is given the folder of this assembly, the same folder
                // SetImagesForTabControlsBar loads its tab pictures from.
                _uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                // Registration must come before any step that requests data from the DTM, and it
                // sets _dataSetLocked before ConfigureStatusArea reads it.
                RegisterDtm();

                // The layout comes from the DTM before the status and action areas are configured
                // and attached.
                _dtmController.InitializeLayoutFromDtm();

                ConfigureStatusArea();
                ConfigureActionArea();

                // Attached after configuration, so the area controls bind to view models that
                // already hold their settings.
                AttachViewModel();

                // Templates map each view-model type to the WinForms view or control that renders
                // it.
                RegisterViews();
                RegisterViewControls();

                _dtmController.UpdateDtmInfo();

                // Must follow the layout load, because it walks the application views that exist
                // at this moment; after a layout reload SynchronizedUpdateUi calls it again.
                AddTabbedApplicationViewModelPropertyChangedHandler();

                SelectFirstNode();
                // Works only on TabControls already present in the application area's Controls at
                // this point.
                SetImagesForTabControlsBar();

                // Polling starts only after every view and handler is in place.
                _dtmController.StartTimer();

                _cetDtmActiveXHandler = new CetDtmActiveXHandler(this);
            }
            catch (Exception ex)
            {
                // Using the log service if already initialized.
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    // An error thrown before CreateViewModel has finished is swallowed without a
                    // log entry, since no log service is reachable yet.
                    ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.OnInitialize", ex.ToString());
                }
            }
        }

        private void SetImagesForTabControlsBar()
        {
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Image.FromFile throws if either file is missing; both callers catch and log the
            // exception.
            Image pressSelected = Image.FromFile(Path.Combine(assemblyPath, "images", "tabpic1.png"));
            Image press = Image.FromFile(Path.Combine(assemblyPath, "images", "tabpic2.png"));

            // Add images to image list
            tabImageList.Images.Add(pressSelected);
            // The list ends up with three entries: index 0 is the selected picture, and indexes 1
            // and 2 both hold the second picture.
            tabImageList.Images.Add(press);
            tabImageList.Images.Add(press);

            // Only direct children of the application area are examined; a TabControl nested
            // deeper gets no images.
            foreach (Control control in _advancedApplicationArea.ApplicationArea.Controls)
            {
                if (control is TabControl)
                {
                    TabControl tabControl = control as TabControl;
                    tabControl.ImageList = tabImageList;

                    for (int i = 0; i < tabControl.TabCount; i++)
                    {
                        // Tab i gets image i, so tab 0 shows tabpic1 and tabs 1 and 2 show
                        // tabpic2.
                        tabControl.TabPages[i].ImageIndex = i;
                    }
                }
            }
        }

        private void AddTabbedApplicationViewModelPropertyChangedHandler()
        {
            // The "CXM_Status" view is default and will trigger data updating if polling is activated
            _dtmController.CurrentActiveViewId = "CXM_Status";
            
            // Only generic tabbed views get the handler, which then runs on every property change
            // of those views, not only on a tab switch.
            foreach (ApplicationViewBaseViewModel applicationViewModel in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (applicationViewModel is GenericTabbedApplicationViewViewModel)
                {
                    applicationViewModel.PropertyChanged +=
                        HandleTabbedApplicationViewPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Triggers when user switches between tabs of a tabbed application view
        /// </summary>
        private void HandleTabbedApplicationViewPropertyChanged(object sender,
                                                                System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Senders that are not a TabbedApplicationViewViewModel are ignored.
            TabbedApplicationViewViewModel viewModel = sender as TabbedApplicationViewViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Null after OnPrepareToRelease, so events arriving during or after teardown do
            // nothing.
            if (_dtmController == null)
            {
                return;
            }

            lock (_lockObject)
            {
                // Get active view identifier
                var currentViewId = viewModel.ActiveViewId;
                // The active view is recorded even when the request below is skipped, so the
                // controller always knows which tab is showing.
                _dtmController.CurrentActiveViewId = currentViewId;

                // Check if view is currently already updating, if so return
                PollingState state;
                // A view whose request is still Pending is not requested again; for example, if
                // two changes arrive for "FXM_Slave_LiveList", only the first sends
                // RequestFxmSlaveListData. Nothing in this class moves a view out of Pending.
                if (_dtmController.CurrentPollingStates.TryGetValue(currentViewId, out state) && state == PollingState.Pending)
                {
                    return;
                }

                // Marked Pending before the request is sent, so a second event that reaches the
                // lock afterwards returns early.
                _dtmController.CurrentPollingStates[currentViewId] = PollingState.Pending;

                // Any other view id is still marked Pending but triggers no request.
                switch (currentViewId)
                {
                    case "CXM_Status":
                        _dtmController.RequestLedViewData();
                        break;

                    case "FXM_Slave_LiveList":
                        _dtmController.RequestFxmSlaveListData();
                        break;

                    case "CXM_Expert_Diagnostic":
                        _dtmController.RequestCommonDiagnosisData();
                        break;
                }
            }
        }

        /// <summary>
        /// Clean-up UI. Minor release actions that should not be within the Release method
        /// of the base class.
        /// </summary>
        protected override void OnPrepareToRelease()
        {
            // The timer is stopped first so no poll callback runs against the view model or
            // controller while they are being torn down.
            // After a failed initialization the controller, the UiManager or both may be missing.
            if (_dtmController != null) { _dtmController.KillTimer(); }

            // Release ViewModels and event handlers.
            if (ViewModel != null && _uiManager != null)
            {
                // Views are detached from their view models before the handlers are removed and
                // the UiManager is disposed.
                ReleaseViewModel();
                ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
                ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;
                ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;

                _uiManager.Dispose();
                _uiManager = null;
                // Clearing the controller turns later UpdateUI calls and tab events into no-ops
                // through their null checks.
                _dtmController = null;

                ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;
                ViewModel = null;
            }

            // Unregistration runs even after a failed start, as long as Dtm provides
            // IDTMBaseServices.
            UnregisterDtm();
            // Dispose(true) also disposes components, which owns tabImageList.
            Dispose(true);
        }

        /// <summary>
        /// Creates the instance of the application ViewModel base class. Initializes the view model instance.
        /// </summary>
        /// <param name="logService">The log service which is passed into the view model.</param>
        private void CreateViewModel(LogService logService)
        {
            ViewModel = new DtmUiViewModel();
            ViewModel.LogService = logService;
            // This subscription and the one to ActionControlClicked are both removed in
            // OnPrepareToRelease.
            ViewModel.HelpProvider.HelpRequest += HandleHelpRequest;
            ViewModel.AutoNavigate = true;
            ViewModel.AutoSetNavigationElementStates = true;
            ViewModel.ActionControlClicked += HandleViewModelActionControlClicked;
        }

        private void CreateDtmController()
        {
            // Create FDT device and interact with the FDT framework.
            TextResources textResources = new TextResources(Dtm, ViewModel.LogService);

            MyViewModelMapper viewModelMapper = new MyViewModelMapper(ViewModel, textResources);
            // Dtm and InvokeId come from the base class; the same text resources feed both the
            // mapper and the controller.
            _dtmController = new MyDtmController(Dtm, ViewModel, viewModelMapper, textResources, InvokeId);
        }

        private LogService CreateLogService()
        {
            LogService logService = new LogService();
            // The log service is named after the control's ProgId and set to the Trace level.
            logService.Initialize(LogLevel.Trace, MyProgId);
            return logService;
        }

        private void _cmdEnableDisableIdentification_Click(object sender, EventArgs e)
        {
            // The button's Checked state decides visibility; a sender that is not a
            // ToolStripButton is ignored.
            ToolStripButton cmdEnableDisableIdentification = sender as ToolStripButton;
            if (cmdEnableDisableIdentification != null)
            {
                SetIdentificationAreaEnabledState(cmdEnableDisableIdentification.Checked);
            }
        }

        private void _cmdEnableDisableNavigation_Click(object sender, EventArgs e)
        {
            ToolStripButton cmdEnableDisableNavigation = sender as ToolStripButton;
            if (cmdEnableDisableNavigation != null)
            {
                // Besides the navigation area, this toggle also hides or shows the status bar.
                SetNavigationEnabledState(cmdEnableDisableNavigation.Checked);
            }
        }

        private void AttachViewModel()
        {
            // Makes the required order explicit: CreateViewModel must have run before this.
            if (ViewModel == null)
            {
                throw new InvalidOperationException("The ViewModel property has not been initialized before the call to AttachViewModel().");
            }
            // Attach the application area view mode by setting the application area
            if (ViewModel.ApplicationArea != null)
            {
                // Each area is attached only if the view model provides it; a null area leaves
                // that control without a view model.
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }
            // Attach the navigation view mode
            if (ViewModel.Navigation != null)
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }
            // Attach the action area view model
            if (ViewModel.ActionArea != null)
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }
            // Attach the status area view model
            if (ViewModel.StatusArea != null)
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
            // Attach the identification area view model
            if (ViewModel.IdentificationArea != null)
            {
                _identificationArea.AttachViewModelElement(ViewModel.IdentificationArea);
            }

            // View model should change all sub view models, handling property changes
            // of ApplicationArea, Nav, ActionArea, IdentificationArea, DtmInfoFooter,
            // and StatusArea
            ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // Subscribed after the first attach, so from now on a replaced sub view model is
            // released by the changing handler and then re-attached by the changed handler.
            ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        private void ReleaseViewModel()
        {
            // Release the view model
            ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            // Unsubscribing comes first so no re-attach can happen while the areas are being
            // released.
            ViewModel.PropertyChanging -= HandleViewModelPropertyChanging;

            // This will detach all view models in the application from their views.
            _identificationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
        }

        private void ConfigureActionArea()
        {
            // add buttons to action area
            List<ActionAreaStandardButtonViewModel> commandButtons = new List<ActionAreaStandardButtonViewModel>();
            // Only a Cancel button, labelled with the translated close text, is added, so Cancel
            // is the standard button this control shows alongside help; Ok and Apply would need
            // buttons added here.
            ActionAreaStandardButtonViewModel closeButton =
                new ActionAreaStandardButtonViewModel
                {
                    Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_CLOSE),
                    ButtonId = StandardActionButtonId.Cancel
                };

            commandButtons.Add(closeButton);

            ViewModel.ActionArea.ShowHelpButton = true;
            ViewModel.ActionArea.SetStandardButtons(commandButtons);
            // Removed again in OnPrepareToRelease.
            ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
        }

        private void ConfigureStatusArea()
        {
            // Depends on _dataSetLocked from RegisterDtm; the data source and its text are both
            // set per branch.
            if (_dataSetLocked)
            {
                ViewModel.StatusArea.DataSource = DataSource.OfflineFile;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DEVICE);
            }
            else
            {
                ViewModel.StatusArea.DataSource = DataSource.Offline;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DEVICE_LOCKED);
            }
            // Diagnosis state starts hidden and Unknown, with the deactivated tooltip.
            ViewModel.StatusArea.DeviceDiagnosisStateVisible = false;
            ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Unknown;
            ViewModel.StatusArea.DeviceDiagnosisStateText =
                _dtmController.TranslateText(DefaultStrings.SB_TIPTEXT_DIAGNOSIS_DEACTIVATED);
            ViewModel.StatusArea.DirectMode = true;
            ViewModel.StatusArea.DirectModeText = _dtmController.TranslateText(DefaultStrings.SB_TIPTEXT_DIRECT_MODE);
            ViewModel.AutoSetStatusAreaState = true;
            ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;
            // Sets the tooltip once for the current state; the handler subscribed just above keeps
            // it in step from then on.
            SetParameterStateTooltiptext();
            ViewModel.StatusArea.UserInfoVisible = false;
            // The instance data set state is cleared to no state with empty text.
            ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState._NoState;
            ViewModel.StatusArea.InstanceDataSetStateText = "";
        }

        // Registrate this ActiveX control on the DTM and get the locked status.
        // It must be called before control's initialization
        // steps that will call GetDataRequest methods.
        private void RegisterDtm()
        {
            // Get the base interface to allow registering to the FDT framework.
            IDTMBaseServices dtmBaseServices = Dtm as IDTMBaseServices;
            if (dtmBaseServices != null)
            {
                // A failing registration is logged and leaves _dataSetLocked false, so
                // initialization carries on.
                try
                {
                    // Register this ActiveX control on the DTM and get the locked status.
                    // It must be called before control's initialization
                    // steps that will call GetDataRequest methods.
                    _dataSetLocked = dtmBaseServices.RegisterActiveXControl(ProgId, InvokeId, this, true);
                }
                catch (Exception ex)
                {
                    // Using the log service if already initialized.
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.RegisterDtm", ex.ToString());
                    }
                }
            }
        }

        private void RegisterViewControls()
        {
            // Each registration pairs a view-model type with the WinForms control that renders it;
            // the last four bind this project's own slave list, diagnosis grid, LED view and
            // legend controls.
            _uiManager.RegisterControlTemplate<TextControlViewModel, FdtTextControl>(
                new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());

            _uiManager.RegisterControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>(
                new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());

            _uiManager.RegisterControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>(
                new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());

            _uiManager.RegisterControlTemplate<CaptionControlViewModel, FdtCaptionControl>(
                new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());

            _uiManager.RegisterControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>(
                new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());

            _uiManager.RegisterControlTemplate<ImageControlViewModel, FdtImageControl>(
                new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());

            _uiManager.RegisterControlTemplate<OptionControlViewModel, FdtOptionControl>(
                new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());

            _uiManager.RegisterControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>(
                new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());

            _uiManager.RegisterControlTemplate<ButtonControlViewModel, FdtButtonControl>(
                new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());

            _uiManager.RegisterControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>(
                new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());

            _uiManager.RegisterControlTemplate<SESlaveListDataGridViewViewModel, SESlaveListDataGridViewUi>(
                new WinFormsControlTemplate<SESlaveListDataGridViewViewModel, SESlaveListDataGridViewUi>());

            _uiManager.RegisterControlTemplate<SEDiagnosisPropertyGridViewModel, SEDiagnosisPropertyGridUi>(
                new WinFormsControlTemplate<SEDiagnosisPropertyGridViewModel, SEDiagnosisPropertyGridUi>());

            _uiManager.RegisterControlTemplate<SELedViewViewModel, SELedViewUi>(
                new WinFormsControlTemplate<SELedViewViewModel, SELedViewUi>());

            _uiManager.RegisterControlTemplate<SeSlaveListLegendControlViewViewModel, SeSlaveListLegendControlUi>(
                new WinFormsControlTemplate<SeSlaveListLegendControlViewViewModel, SeSlaveListLegendControlUi>());
        }

        private void RegisterViews()
        {
            // Register the Generic Application View and Tabbed Application View
            _uiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(
                new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());

            _uiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(
                new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }

        private void SetIdentificationAreaEnabledState(bool enabled)
        {
            _identificationArea.Visible = enabled;
        }

        private void SetNavigationEnabledState(bool enabled)
        {
            _advancedApplicationArea.NavigationAreaVisible = enabled;
            _statusArea.Visible = enabled;
        }

        /// <summary>
        /// Select first navigation element with application view or, if not possible, the first
        /// root element and hides the navigation area
        /// </summary>
        private void SelectFirstNode()
        {
            NavigationElementViewModel firstNode = null;
            NavigationElementViewModel firstRootNode = null;

            // Example: if the first root has no view anywhere below it and a child of the second
            // root has one, that child is activated; if no node has a view, the first root is
            // activated.
            if (ViewModel.Navigation != null && ViewModel.Navigation.RootElements.Count > 0)
            {
                foreach (var node in ViewModel.Navigation.RootElements)
                {
                    // Initialize, if not already done
                    if (firstRootNode == null)
                    {
                        firstRootNode = node;
                    }

                    firstNode = GetFirstNodeWithView(node);
                    if (firstNode != null)
                    {
                        break;
                    }
                }
            }

            if (firstNode != null)
            {
                firstNode.Activate();
            }
            else if (firstRootNode != null)
            {
                firstRootNode.Activate();
            }

            // The navigation area is focused and then hidden, so the control starts with only the
            // application view showing.
            _advancedApplicationArea.NavigationArea.Focus();
            _advancedApplicationArea.NavigationAreaVisible = false;
        }

        /// <summary>
        /// Depth-first search in tree order: a node with a non-empty ApplicationViewId wins over
        /// its children, and children are tried in order, so the first match found is returned.
        /// </summary>
        private NavigationElementViewModel GetFirstNodeWithView(
            NavigationElementViewModel navigationElement)
        {
            if (navigationElement == null)
            {
                return null;
            }

            // If this navigation element has an application view attached to it return it.
            if (!string.IsNullOrEmpty(navigationElement.ApplicationViewId))
            {
                return navigationElement;
            }

            // otherwise, this navigation element doesn't have an application view attached to it,
            // search all children for the first one which has an application view attached.
            foreach (NavigationElementViewModel viewModel in navigationElement.ChildItems)
            {
                NavigationElementViewModel childNodeWithView = GetFirstNodeWithView(viewModel);
                if (childNodeWithView != null)
                    return childNodeWithView;
            }

            // If no child has an application view return null
            return null;
        }

        // Synchronize UI
        // This function is for synchronization with thread messages,
        // such as IUpdateUI.UpdateUI, etc.
        // New status is retrieved and the UI is updated with this data (if necessary).
        // Assumption here is that function is called from a thread different from
        // main thread.
        // This method is designed to execute in a context such as:
        //  myUiImpl.SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
        private void SynchronizedUpdateUi(object args)
        {
            UpdateUiArgs updateUiArgs = (UpdateUiArgs)args;
            // Updates arriving after OnPrepareToRelease has cleared the controller are dropped.
            if (_dtmController != null)
            {
                try
                {
                    _dtmController.UpdateUi(updateUiArgs);

                    // A layout reload builds a new tabbed view, which needs the tab handler and
                    // pictures again.
                    if (updateUiArgs.Reason == MyDtmController.UpdateReasonLoadLayout)
                    {
                        // A layout reload builds new tabbed views, so the handler and pictures are
                        // applied again.
                        AddTabbedApplicationViewModelPropertyChangedHandler();
                        SetImagesForTabControlsBar();
                    }
                }
                catch (System.Exception ex)
                {
                    // Using the log service if already initialized.
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.SynchronizedUpdateUi", ex.ToString());
                    }
                }
            }
        }

        // Deregistrate this ActiveX control on the DTM.
        private void UnregisterDtm()
        {
            IDTMBaseServices dtmBaseServices = Dtm as IDTMBaseServices;
            if (dtmBaseServices != null)
            {
                // Counterpart of RegisterDtm, using the same InvokeId.
                dtmBaseServices.UnregisterActiveXControl(InvokeId, true);
            }
        }

        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            // Ok, Cancel and Apply map to controller calls; any other id, such as the help button,
            // falls through with no action.
            switch (e.Id)
            {
                case StandardActionButtonId.Ok:
                    _dtmController.OnOk();
                    break;

                case StandardActionButtonId.Cancel:
                    _dtmController.CancelChanges();
                    break;

                case StandardActionButtonId.Apply:
                    _dtmController.ApplyChanges();
                    break;
            }
        }

        private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
        {
            IOnlineHelp onlineHelp = Dtm as IOnlineHelp;
            if (onlineHelp != null)
            {
                // Convert.ToUInt32 throws if the context id is negative or too large for an
                // unsigned 32-bit value; if the DTM lacks IOnlineHelp, nothing is shown.
                onlineHelp.DisplayHelp(Convert.ToUInt32(e.HelpContextId));
            }
        }

        private void HandleStatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ParameterState changes refresh the tooltip text.
            if (e.PropertyName == "ParameterState")
            {
                SetParameterStateTooltiptext();
            }
        }

        private void SetParameterStateTooltiptext()
        {
            // Maps each parameter state to a translated tooltip; any other state clears the text
            // to empty.
            switch (ViewModel.StatusArea.ParameterState)
            {
                case ParameterState.BufferNotEqualDevice:
                    ViewModel.StatusArea.ParameterStateText =
                        _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_INSECUREVALUE);
                    break;
                case ParameterState.BufferOnly:
                    ViewModel.StatusArea.ParameterStateText =
                       _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE);
                    break;
                case ParameterState.DeviceOnly:
                    ViewModel.StatusArea.ParameterStateText =
                       _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED);
                    break;
                case ParameterState.Dataset:
                    ViewModel.StatusArea.ParameterStateText =
                       _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_PARAMSTATE_DYNAMICVALUE);
                    break;
                default:
                    ViewModel.StatusArea.ParameterStateText = string.Empty;
                    break;
            }
        }

        private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
        {
            // Actions go straight to the DTM rather than through the controller; if the DTM does
            // not implement IFxmDiagnosisDataAccess, the click is ignored.
            IFxmDiagnosisDataAccess dtm = Dtm as IFxmDiagnosisDataAccess;

            if (dtm != null)
            {
                dtm.TriggerDiagnosisAction("", "", e.ActionId);
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty PropertyName means every property changed, so all four areas are
            // re-attached; the identification area keeps its first attachment.
            bool all = string.IsNullOrEmpty(e.PropertyName);
            if (all || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(this.ViewModel.ApplicationArea);
            }

            if (all || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(this.ViewModel.Navigation);
            }

            if (all || e.PropertyName == "ActionArea")
            {
                _actionArea.AttachViewModelElement(this.ViewModel.ActionArea);
            }

            if (all || e.PropertyName == "StatusArea")
            {
                _statusArea.AttachViewModelElement(this.ViewModel.StatusArea);
            }
        }

        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            // Mirror of the changed handler: the old element is released here before the new one
            // is attached.
            bool all = string.IsNullOrEmpty(e.PropertyName);
            if (all || e.PropertyName == "ApplicationArea")
            {
                _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
            }

            if (all || e.PropertyName == "Navigation")
            {
                _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            }

            if (all || e.PropertyName == "ActionArea")
            {
                _actionArea.ReleaseViewModelElement();
            }

            if (all || e.PropertyName == "StatusArea")
            {
                _statusArea.ReleaseViewModelElement();
            }
        }

        #region "Key handling"

        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessTabKey(bool forward)
        {
            // Moves to the next tab-stop control, descending into nested containers and wrapping
            // at the end; if that finds nothing, it starts from the first control without
            // wrapping. Returning true tells WinForms the Tab key was handled.
            return SelectNextControl(ActiveControl, forward, true, true, true)
                || this.SelectNextControl(null, forward, true, true, false);
        }

        #endregion
    }
}
