// Stand-in for the DTM UI framework's view models (MmSoftware.DtmManager.DtmUi.ViewModel): plain
// classes that raise PropertyChanging/PropertyChanged with the property's name, only what the
// control uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Fatal
    }

    public interface ILogService
    {
        void LogMessage(LogLevel level, string source, string message);
    }

    /// <summary>
    /// Writes every message to standard error.
    /// </summary>
    public class LogService : ILogService
    {
        private string _name;

        public void Initialize(LogLevel level, string name)
        {
            _name = name;
        }

        public void LogMessage(LogLevel level, string source, string message)
        {
            Console.Error.WriteLine("{0} {1} {2}: {3}", _name, level, source, message);
        }
    }

    public class ViewModelElementPropertyChangingEventArgs : PropertyChangingEventArgs
    {
        public ViewModelElementPropertyChangingEventArgs(string propertyName) : base(propertyName)
        {
        }
    }

    public abstract class ViewModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ViewModelElementPropertyChangingEventArgs> PropertyChanging;

        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            PropertyChanging?.Invoke(this, new ViewModelElementPropertyChangingEventArgs(propertyName));
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class OnlineHelpRequestedEventArgs : EventArgs
    {
        public OnlineHelpRequestedEventArgs(int helpContextId)
        {
            HelpContextId = helpContextId;
        }

        public int HelpContextId { get; private set; }
    }

    public class OnlineHelpProvider
    {
        public event EventHandler<OnlineHelpRequestedEventArgs> HelpRequest;

        public void RequestHelp(int helpContextId)
        {
            HelpRequest?.Invoke(this, new OnlineHelpRequestedEventArgs(helpContextId));
        }
    }

    public class ActionControlClickedEventArgs : EventArgs
    {
        public ActionControlClickedEventArgs(string actionId)
        {
            ActionId = actionId;
        }

        public string ActionId { get; private set; }
    }

    /// <summary>
    /// The root view model. With AutoNavigate, activating a navigation element shows its view; a
    /// click on an action control of the application area raises ActionControlClicked.
    /// </summary>
    public class DtmUiViewModel : ViewModelElement
    {
        private ApplicationAreaViewModel _applicationArea;
        private NavigationViewModel _navigation;
        private ActionAreaViewModel _actionArea;
        private StatusAreaViewModel _statusArea;
        private IdentificationAreaViewModel _identificationArea;

        public DtmUiViewModel()
        {
            HelpProvider = new OnlineHelpProvider();
        }

        public event EventHandler<ActionControlClickedEventArgs> ActionControlClicked;

        public ILogService LogService { get; set; }

        public OnlineHelpProvider HelpProvider { get; private set; }

        public bool AutoNavigate { get; set; }

        public bool AutoSetNavigationElementStates { get; set; }

        public bool AutoSetStatusAreaState { get; set; }

        public ApplicationAreaViewModel ApplicationArea
        {
            get { return _applicationArea; }
            set
            {
                ConnectActionControls(_applicationArea, false);
                SetProperty(ref _applicationArea, value, "ApplicationArea");
                ConnectActionControls(_applicationArea, true);
            }
        }

        public NavigationViewModel Navigation
        {
            get { return _navigation; }
            set
            {
                if (_navigation != null)
                {
                    _navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                }

                SetProperty(ref _navigation, value, "Navigation");
                if (_navigation != null)
                {
                    _navigation.NavigationElementActivated += HandleNavigationElementActivated;
                }
            }
        }

        public ActionAreaViewModel ActionArea
        {
            get { return _actionArea; }
            set { SetProperty(ref _actionArea, value, "ActionArea"); }
        }

        public StatusAreaViewModel StatusArea
        {
            get { return _statusArea; }
            set { SetProperty(ref _statusArea, value, "StatusArea"); }
        }

        public IdentificationAreaViewModel IdentificationArea
        {
            get { return _identificationArea; }
            set { SetProperty(ref _identificationArea, value, "IdentificationArea"); }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            if (AutoNavigate && _applicationArea != null && !string.IsNullOrEmpty(e.Element.ApplicationViewId))
            {
                _applicationArea.CurrentViewId = e.Element.ApplicationViewId;
            }
        }

        private void ConnectActionControls(ApplicationAreaViewModel applicationArea, bool connect)
        {
            if (applicationArea == null)
            {
                return;
            }

            foreach (var control in ApplicationAreaViewModel.GetControls(applicationArea.ApplicationViews))
            {
                var actionControl = control as ActionControlViewModel;
                if (actionControl == null)
                {
                    continue;
                }

                if (connect)
                {
                    actionControl.Activated += HandleActionControlActivated;
                }
                else
                {
                    actionControl.Activated -= HandleActionControlActivated;
                }
            }
        }

        private void HandleActionControlActivated(object sender, EventArgs e)
        {
            var actionId = ((ActionControlViewModel)sender).ActionId;
            if (!string.IsNullOrEmpty(actionId))
            {
                ActionControlClicked?.Invoke(this, new ActionControlClickedEventArgs(actionId));
            }
        }
    }

    public class NavigationElementActivatedEventArgs : EventArgs
    {
        public NavigationElementActivatedEventArgs(NavigationElementViewModel element)
        {
            Element = element;
        }

        public NavigationElementViewModel Element { get; private set; }
    }

    public class NavigationViewModel : ViewModelElement
    {
        public NavigationViewModel()
        {
            RootElements = new List<NavigationElementViewModel>();
        }

        public event EventHandler<NavigationElementActivatedEventArgs> NavigationElementActivated;

        public List<NavigationElementViewModel> RootElements { get; private set; }

        internal void OnActivated(NavigationElementViewModel element)
        {
            NavigationElementActivated?.Invoke(this, new NavigationElementActivatedEventArgs(element));
        }
    }

    public class NavigationElementViewModel : ViewModelElement
    {
        private readonly NavigationViewModel _navigation;

        public NavigationElementViewModel(NavigationViewModel navigation)
        {
            _navigation = navigation;
            ChildItems = new List<NavigationElementViewModel>();
        }

        public string Label { get; set; }

        public string ApplicationViewId { get; set; }

        public List<NavigationElementViewModel> ChildItems { get; private set; }

        public void Activate()
        {
            _navigation.OnActivated(this);
        }
    }

    /// <summary>
    /// Holds the application views; the view whose id is CurrentViewId is the one shown.
    /// </summary>
    public class ApplicationAreaViewModel : ViewModelElement
    {
        private List<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>();
        private string _currentViewId;

        public IEnumerable<ApplicationViewBaseViewModel> ApplicationViews
        {
            get { return _applicationViews; }
        }

        public string CurrentViewId
        {
            get { return _currentViewId; }
            set { SetProperty(ref _currentViewId, value, "CurrentViewId"); }
        }

        public void SetApplicationViews(List<ApplicationViewBaseViewModel> applicationViews)
        {
            _applicationViews = applicationViews;
            OnPropertyChanged("ApplicationViews");
        }

        internal static IEnumerable<ControlViewModel> GetControls(IEnumerable<ApplicationViewBaseViewModel> applicationViews)
        {
            foreach (var applicationView in applicationViews)
            {
                var view = applicationView as ApplicationViewViewModel;
                var tabbedView = applicationView as TabbedApplicationViewViewModel;
                var controls = view != null ? view.Controls
                    : tabbedView != null ? GetControls(tabbedView.ApplicationViews) : new ControlViewModel[0];
                foreach (var control in controls)
                {
                    yield return control;
                }
            }
        }
    }

    public abstract class ApplicationViewBaseViewModel : ViewModelElement
    {
        public string ApplicationViewId { get; set; }

        public string Label { get; set; }

        public virtual int HelpContextId { get; set; }
    }

    public class ApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private List<ControlViewModel> _controls = new List<ControlViewModel>();

        public IEnumerable<ControlViewModel> Controls
        {
            get { return _controls; }
        }

        public void SetControls(List<ControlViewModel> controls)
        {
            _controls = controls;
            OnPropertyChanged("Controls");
        }
    }

    public enum LayoutManager
    {
        Absolute
    }

    public class GenericApplicationViewViewModel : ApplicationViewViewModel
    {
        public bool AutoSizeLabels { get; set; }

        public LayoutManager LayoutManager { get; set; }

        public int VerticalDivider { get; set; }
    }

    /// <summary>
    /// A view with one tab per child view; ActiveViewId names the selected tab, and the help
    /// context is the active child's.
    /// </summary>
    public class TabbedApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private List<ApplicationViewBaseViewModel> _applicationViews = new List<ApplicationViewBaseViewModel>();
        private string _activeViewId;

        public IEnumerable<ApplicationViewBaseViewModel> ApplicationViews
        {
            get { return _applicationViews; }
        }

        public string ActiveViewId
        {
            get { return _activeViewId; }
            set { SetProperty(ref _activeViewId, value, "ActiveViewId"); }
        }

        public override int HelpContextId
        {
            get
            {
                var activeView = _applicationViews.Find(view => view.ApplicationViewId == _activeViewId);
                return activeView != null ? activeView.HelpContextId : base.HelpContextId;
            }
            set { base.HelpContextId = value; }
        }

        public void SetApplicationViews(List<ApplicationViewBaseViewModel> applicationViews)
        {
            _applicationViews = applicationViews;
            OnPropertyChanged("ApplicationViews");
        }
    }

    public class GenericTabbedApplicationViewViewModel : TabbedApplicationViewViewModel
    {
        public bool DisplayTabImage { get; set; }
    }

    public enum StandardActionButtonId
    {
        Ok,
        Cancel,
        Apply
    }

    public class StandardButtonActivatedEventArgs : EventArgs
    {
        public StandardButtonActivatedEventArgs(StandardActionButtonId id)
        {
            Id = id;
        }

        public StandardActionButtonId Id { get; private set; }
    }

    public class ActionAreaStandardButtonViewModel
    {
        public string Text { get; set; }

        public StandardActionButtonId ButtonId { get; set; }
    }

    public class ActionAreaViewModel : ViewModelElement
    {
        private bool _showHelpButton;

        public ActionAreaViewModel()
        {
            StandardButtons = new List<ActionAreaStandardButtonViewModel>();
        }

        public event EventHandler<StandardButtonActivatedEventArgs> StandardButtonActivated;

        public bool ShowHelpButton
        {
            get { return _showHelpButton; }
            set { SetProperty(ref _showHelpButton, value, "ShowHelpButton"); }
        }

        public List<ActionAreaStandardButtonViewModel> StandardButtons { get; private set; }

        public void SetStandardButtons(List<ActionAreaStandardButtonViewModel> standardButtons)
        {
            StandardButtons = standardButtons;
            OnPropertyChanged("StandardButtons");
        }

        public void ActivateStandardButton(StandardActionButtonId id)
        {
            StandardButtonActivated?.Invoke(this, new StandardButtonActivatedEventArgs(id));
        }
    }

    public class IdentificationAreaViewModel : ViewModelElement
    {
    }
}
