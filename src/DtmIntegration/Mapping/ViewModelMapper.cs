/*
 * Builds and updates the DTM UI view model from layout, data and status descriptions. The
 * constructor registers the standard control mappers and the generic and tabbed view mappers, and
 * a derived class can add more to ControlMappers once the base constructor has run.
 * CreateNavigationViewModel and CreateApplicationAreaViewModel each build a new part from layout
 * and replace the old one. MapControlData then finds its targets by tag among the controls held by
 * the current application area. MapDtmStatusInfo translates the DTM and data set state strings
 * into the status area's connection state, its text and the parameter state.
 */
using System;
using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    /// <summary>
    /// Maps the DTM's layout, control data and status into the view model through the registered
    /// control and view mappers.
    /// </summary>
    internal class ViewModelMapper
    {
        private readonly TextResources _textResources;

        public ViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
        {
            ViewModel = viewModel;
            _textResources = textResources;

            ControlMappers = new ControlMappersLookup();
            ControlMappers.AddControlMapper(new TextControlDataMapper());
            ControlMappers.AddControlMapper(new ComboBoxControlDataMapper());
            ControlMappers.AddControlMapper(new StaticTextControlDataMapper());
            ControlMappers.AddControlMapper(new BitEnumeratedControlDataMapper());
            ControlMappers.AddControlMapper(new ImageControlDataMapper());
            ControlMappers.AddControlMapper(new OptionControlDataMapper());
            ControlMappers.AddControlMapper(new PackedAsciiControlDataMapper());
            ControlMappers.AddControlMapper(new ButtonControlDataMapper());
            ControlMappers.AddControlMapper(new IpAddressControlDataMapper());

            ApplicationViewMappers = new ApplicationViewMappersLookup();
            ApplicationViewMappers.AddApplicationViewMapper(new GenericApplicationViewMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper(new TabbedApplicationViewMapper(this));
        }

        public DtmUiViewModel ViewModel { get; private set; }

        public ControlMappersLookup ControlMappers { get; private set; }

        public ApplicationViewMappersLookup ApplicationViewMappers { get; private set; }

        public void CreateNavigationViewModel(NavigationAreaInfo navigationAreaInfo)
        {
            var navigation = new NavigationViewModel();
            // Elements are built recursively, and every element at every depth is created with the
            // same navigation view model.
            navigation.RootElements.AddRange(CreateNavigationElements(navigation, navigationAreaInfo));
            // The navigation replaces the earlier one only after it is fully built.
            ViewModel.Navigation = navigation;
        }

        /// <summary>
        /// Views whose layout type has no registered mapper are left out.
        /// </summary>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            var applicationViews = new List<ApplicationViewBaseViewModel>();
            // Views keep the layout's order. Example: layouts of a generic, an unregistered and a
            // tabbed type give two view models, generic first and then tabbed.
            foreach (var viewLayoutInfo in applicationAreaInfo.ApplicationViews)
            {
                // The lookup uses the runtime type of each layout entry.
                var mapper = ApplicationViewMappers.GetByLayoutType(viewLayoutInfo.GetType());
                if (mapper != null)
                {
                    applicationViews.Add(mapper.CreateViewModel(viewLayoutInfo, applicationAreaInfo));
                }
            }

            var applicationArea = new ApplicationAreaViewModel();
            applicationArea.SetApplicationViews(applicationViews);
            ViewModel.ApplicationArea = applicationArea;
        }

        /// <summary>
        /// Sets the connection state and its text from the DTM state, and the parameter state from
        /// the data set state. A state that is missing or unknown counts as the first of its enum.
        /// </summary>
        public void MapDtmStatusInfo(DtmInfo dtmInfo)
        {
            Constants.DtmState dtmState;
            Constants.DataSetState dataSetState;
            // TryParse leaves the value 0 when parsing fails, including for null. Names must match
            // case exactly, but a numeric string such as "7" parses even without a member of that
            // value. In that case it reaches the default branch below unless 7 is one of the
            // listed states.
            Enum.TryParse(dtmInfo.State, out dtmState);
            Enum.TryParse(dtmInfo.DataSetState, out dataSetState);

            var statusArea = ViewModel.StatusArea;
            // Example: "Aborted" and "Zombie" both give Faulty with the disturbed text. Any state
            // not listed here gives Disconnected.
            switch (dtmState)
            {
                case Constants.DtmState.Online:
                    statusArea.ConnectionState = ConnectionState.Connected;
                    statusArea.ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTED);
                    break;
                case Constants.DtmState.GoingOnline:
                    statusArea.ConnectionState = ConnectionState.Connecting;
                    statusArea.ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTING);
                    break;
                case Constants.DtmState.GoingOffline:
                    statusArea.ConnectionState = ConnectionState.Disconnecting;
                    statusArea.ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTING);
                    break;
                case Constants.DtmState.Aborted:
                case Constants.DtmState.Zombie:
                    statusArea.ConnectionState = ConnectionState.Faulty;
                    statusArea.ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_DISTURBED);
                    break;
                default:
                    statusArea.ConnectionState = ConnectionState.Disconnected;
                    statusArea.ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED);
                    break;
            }

            // Any data set state other than the three listed gives ParameterState.None.
            switch (dataSetState)
            {
                case Constants.DataSetState.ValidModified:
                    statusArea.ParameterState = SE.FXM.UtilityLib.ParameterState.BufferNotEqualDevice;
                    break;
                case Constants.DataSetState.InvalidModified:
                    statusArea.ParameterState = SE.FXM.UtilityLib.ParameterState.BufferOnly;
                    break;
                case Constants.DataSetState.AllDataLoaded:
                    statusArea.ParameterState = SE.FXM.UtilityLib.ParameterState.Dataset;
                    break;
                default:
                    statusArea.ParameterState = SE.FXM.UtilityLib.ParameterState.None;
                    break;
            }
        }

        /// <summary>
        /// Each entry goes to the control with its tag, in whichever view or tab that control is;
        /// data for a tag that no control has is left out.
        /// </summary>
        public void MapControlData(List<ControlDataInfo> controlData)
        {
            // Controls are gathered once, before the loop, from plain views and from tabbed views
            // nested to any depth.
            var controls = new List<ControlViewModel>();
            CollectControls(ViewModel.ApplicationArea.ApplicationViews, controls);
            foreach (var controlDataInfo in controlData)
            {
                // Tags are compared with ordinal string equality. When two controls share a tag
                // only the first one collected gets the data, and several entries for one tag are
                // applied to that control in list order.
                var controlViewModel = controls.Find(control => control.Tag == controlDataInfo.Tag);
                if (controlViewModel == null)
                {
                    continue;
                }

                // The mapper is chosen by the control view model's runtime type; a control whose
                // type has no registered mapper keeps its current state.
                var mapper = ControlMappers.GetByViewModelType(controlViewModel.GetType());
                if (mapper != null)
                {
                    mapper.MapControlData(controlDataInfo, controlViewModel);
                }
            }
        }

        private static void CollectControls(IEnumerable<ApplicationViewBaseViewModel> applicationViews, List<ControlViewModel> controls)
        {
            foreach (var applicationView in applicationViews)
            {
                if (applicationView is ApplicationViewViewModel)
                {
                    // Views of any other type contribute no controls.
                    controls.AddRange(((ApplicationViewViewModel)applicationView).Controls);
                }
                else if (applicationView is TabbedApplicationViewViewModel)
                {
                    CollectControls(((TabbedApplicationViewViewModel)applicationView).ApplicationViews, controls);
                }
            }
        }

        private static List<NavigationElementViewModel> CreateNavigationElements(NavigationViewModel navigation, NavigationAreaInfo parentInfo)
        {
            var elements = new List<NavigationElementViewModel>();
            foreach (var elementInfo in parentInfo.NavigationElements)
            {
                var element = new NavigationElementViewModel(navigation)
                {
                    Label = elementInfo.Label,
                    ApplicationViewId = elementInfo.ApplicationViewId
                };
                // The children come from the element's own NavigationElements, to any depth; an
                // element with none ends the recursion.
                element.ChildItems.AddRange(CreateNavigationElements(navigation, elementInfo));
                elements.Add(element);
            }

            return elements;
        }
    }
}
