// Stand-in for the DTM UI framework's WinForms controls (MmSoftware.DtmManager.DtmUi.WinFormsControls):
// plain controls, no styling, that show their view models and pass the user's clicks and edits on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public interface IDtmUiArea<T>
    {
        T ViewModelElement { get; }

        void ReleaseViewModelElement();

        void AttachViewModelElement(T viewModelElement);
    }

    public class FdtControl : UserControl
    {
        protected void OnControlPropertyChanged(ControlViewModel viewModel, string propertyName)
        {
            if (propertyName == "LocationX")
            {
                Left = viewModel.LocationX;
            }
            else if (propertyName == "LocationY")
            {
                Top = viewModel.LocationY;
            }
        }
    }

    /// <summary>
    /// Base of the controls here: keeps the view model and shows it again on every change.
    /// </summary>
    public class ViewModelControl<T> : FdtControl, IDtmUiArea<T> where T : ViewModelElement
    {
        public T ViewModelElement { get; private set; }

        public void AttachViewModelElement(T viewModelElement)
        {
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            if (viewModelElement == null)
            {
                return;
            }

            var control = viewModelElement as ControlViewModel;
            if (control != null)
            {
                OnControlPropertyChanged(control, "LocationX");
                OnControlPropertyChanged(control, "LocationY");
            }

            viewModelElement.PropertyChanged += HandlePropertyChanged;
            ShowViewModel(null);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandlePropertyChanged;
                ViewModelElement = null;
            }
        }

        /// <summary>
        /// A null property name means every property.
        /// </summary>
        protected virtual void ShowViewModel(string propertyName)
        {
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ShowViewModel(e.PropertyName);
        }
    }

    internal interface IWinFormsTemplate
    {
        Control Create(object viewModel, Control parent);
    }

    public class WinFormsTemplate<TViewModel, TControl> : IWinFormsTemplate
        where TControl : Control, IDtmUiArea<TViewModel>, new()
    {
        Control IWinFormsTemplate.Create(object viewModel, Control parent)
        {
            var control = new TControl();
            parent.Controls.Add(control);
            control.AttachViewModelElement((TViewModel)viewModel);
            return control;
        }
    }

    public class WinFormsControlTemplate<TViewModel, TControl> : WinFormsTemplate<TViewModel, TControl>
        where TViewModel : ControlViewModel
        where TControl : FdtControl, IDtmUiArea<TViewModel>, new()
    {
    }

    public class WinFormsApplicationViewTemplate<TViewModel, TView> : WinFormsTemplate<TViewModel, TView>
        where TViewModel : ApplicationViewBaseViewModel
        where TView : Control, IDtmUiArea<TViewModel>, new()
    {
    }

    /// <summary>
    /// Creates views and controls for view models through the registered templates. The controls
    /// inside its owner find it through their parents.
    /// </summary>
    public class UiManager : IDisposable
    {
        private static readonly Dictionary<Control, UiManager> Managers = new Dictionary<Control, UiManager>();
        private readonly Dictionary<Type, IWinFormsTemplate> _templates = new Dictionary<Type, IWinFormsTemplate>();
        private readonly Control _owner;
        private readonly ILogService _logService;

        public UiManager(Control owner, OnlineHelpProvider helpProvider, ILogService logService, string assemblyDirectory)
        {
            _owner = owner;
            _logService = logService;
            HelpProvider = helpProvider;
            lock (Managers)
            {
                Managers[owner] = this;
            }
        }

        public OnlineHelpProvider HelpProvider { get; private set; }

        internal ApplicationViewBaseViewModel CurrentView { get; set; }

        public void RegisterControlTemplate<TViewModel, TControl>(WinFormsControlTemplate<TViewModel, TControl> template)
            where TViewModel : ControlViewModel
            where TControl : FdtControl, IDtmUiArea<TViewModel>, new()
        {
            _templates[typeof(TViewModel)] = template;
        }

        public void RegisterApplicationViewTemplate<TViewModel, TView>(WinFormsApplicationViewTemplate<TViewModel, TView> template)
            where TViewModel : ApplicationViewBaseViewModel
            where TView : Control, IDtmUiArea<TViewModel>, new()
        {
            _templates[typeof(TViewModel)] = template;
        }

        public void Dispose()
        {
            lock (Managers)
            {
                Managers.Remove(_owner);
            }
        }

        internal static UiManager Find(Control control)
        {
            lock (Managers)
            {
                UiManager manager;
                for (; control != null; control = control.Parent)
                {
                    if (Managers.TryGetValue(control, out manager))
                    {
                        return manager;
                    }
                }
            }

            return null;
        }

        internal Control CreateControl(object viewModel, Control parent)
        {
            IWinFormsTemplate template;
            if (_templates.TryGetValue(viewModel.GetType(), out template))
            {
                return template.Create(viewModel, parent);
            }

            _logService.LogMessage(LogLevel.Warning, "UiManager.CreateControl", "No template for " + viewModel.GetType().Name);
            return null;
        }
    }

    public class ApplicationArea : ViewModelControl<ApplicationAreaViewModel>
    {
        protected override void ShowViewModel(string propertyName)
        {
            if (propertyName != null && propertyName != "CurrentViewId")
            {
                return;
            }

            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }

            var manager = UiManager.Find(this);
            var view = ViewModelElement.ApplicationViews.FirstOrDefault(v => v.ApplicationViewId == ViewModelElement.CurrentViewId);
            if (manager != null && view != null)
            {
                manager.CurrentView = view;
                var control = manager.CreateControl(view, this);
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                }
            }
        }
    }

    public class NavigationArea : ViewModelControl<NavigationViewModel>
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill };

        public NavigationArea()
        {
            Controls.Add(_tree);
            _tree.AfterSelect += (sender, e) => ((NavigationElementViewModel)e.Node.Tag).Activate();
        }

        protected override void ShowViewModel(string propertyName)
        {
            _tree.Nodes.Clear();
            AddNodes(_tree.Nodes, ViewModelElement.RootElements);
        }

        private static void AddNodes(TreeNodeCollection nodes, IEnumerable<NavigationElementViewModel> elements)
        {
            foreach (var element in elements)
            {
                var node = nodes.Add(element.Label);
                node.Tag = element;
                AddNodes(node.Nodes, element.ChildItems);
            }
        }
    }

    public class AdvancedApplicationArea : UserControl
    {
        public AdvancedApplicationArea()
        {
            ApplicationArea = new ApplicationArea { Dock = DockStyle.Fill };
            NavigationArea = new NavigationArea { Dock = DockStyle.Left, Width = 200 };
            Controls.Add(ApplicationArea);
            Controls.Add(NavigationArea);
        }

        public ApplicationArea ApplicationArea { get; private set; }

        public NavigationArea NavigationArea { get; private set; }

        public bool NavigationAreaVisible
        {
            get { return NavigationArea.Visible; }
            set { NavigationArea.Visible = value; }
        }
    }

    /// <summary>
    /// One button per standard button, and with ShowHelpButton a Help button that asks for help on
    /// the view shown.
    /// </summary>
    public class ActionArea : ViewModelControl<ActionAreaViewModel>
    {
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };

        public ActionArea()
        {
            Controls.Add(_buttons);
        }

        protected override void ShowViewModel(string propertyName)
        {
            _buttons.Controls.Clear();
            if (ViewModelElement.ShowHelpButton)
            {
                AddButton("Help", (sender, e) =>
                {
                    var manager = UiManager.Find(this);
                    manager.HelpProvider.RequestHelp(manager.CurrentView != null ? manager.CurrentView.HelpContextId : 0);
                });
            }

            foreach (var standardButton in ViewModelElement.StandardButtons)
            {
                var id = standardButton.ButtonId;
                AddButton(standardButton.Text, (sender, e) => ViewModelElement.ActivateStandardButton(id));
            }
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Name = text, AutoSize = true };
            button.Click += click;
            _buttons.Controls.Add(button);
        }
    }

    /// <summary>
    /// Shows the status texts in a row; the parameter state carries its text as tooltip.
    /// </summary>
    public class StatusArea : ViewModelControl<StatusAreaViewModel>
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly ToolTip _toolTip = new ToolTip();

        public StatusArea()
        {
            Controls.Add(_panel);
        }

        protected override void ShowViewModel(string propertyName)
        {
            var status = ViewModelElement;
            _panel.Controls.Clear();
            AddText("ConnectionState", status.ConnectionStateText);
            AddText("DataSource", status.DataSourceText);
            var parameterState = AddText("ParameterState", status.ParameterState.ToString());
            _toolTip.SetToolTip(parameterState, status.ParameterStateText);
            AddText("DeviceDiagnosisState", status.DeviceDiagnosisStateVisible ? status.DeviceDiagnosisStateText : null);
            AddText("DirectMode", status.DirectMode ? status.DirectModeText : null);
            AddText("InstanceDataSetState", status.InstanceDataSetStateText);
        }

        private Label AddText(string name, string text)
        {
            var label = new Label { Name = name, Text = text, AutoSize = true, Visible = !string.IsNullOrEmpty(text) };
            _panel.Controls.Add(label);
            return label;
        }
    }

    public class IdentificationArea : ViewModelControl<IdentificationAreaViewModel>
    {
        private readonly PictureBox _companyLogo = new PictureBox { Dock = DockStyle.Left, Width = 150 };
        private readonly PictureBox _devicePicture = new PictureBox { Dock = DockStyle.Right, Width = 150 };

        public IdentificationArea()
        {
            Controls.Add(_companyLogo);
            Controls.Add(_devicePicture);
        }

        public Image CompanyLogo
        {
            get { return _companyLogo.Image; }
            set { _companyLogo.Image = value; }
        }

        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return _companyLogo.SizeMode; }
            set { _companyLogo.SizeMode = value; }
        }

        public Image DevicePicture
        {
            get { return _devicePicture.Image; }
            set { _devicePicture.Image = value; }
        }

        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return _devicePicture.SizeMode; }
            set { _devicePicture.SizeMode = value; }
        }

        public Control DtmSpecificArea { get; set; }

        public Color TextColor { get; set; }
    }

    /// <summary>
    /// One control per control view model, each made through its registered template.
    /// </summary>
    public class GenericApplicationView : ViewModelControl<GenericApplicationViewViewModel>
    {
        public GenericApplicationView()
        {
            AutoScroll = true;
        }

        protected override void ShowViewModel(string propertyName)
        {
            Controls.Clear();
            var manager = UiManager.Find(this);
            foreach (var control in ViewModelElement.Controls)
            {
                manager.CreateControl(control, this);
            }
        }
    }

    /// <summary>
    /// A tab per child view; selecting a tab sets the view model's ActiveViewId.
    /// </summary>
    public class GenericTabbedApplicationView : TabControl, IDtmUiArea<GenericTabbedApplicationViewViewModel>
    {
        public GenericTabbedApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericTabbedApplicationViewViewModel viewModelElement)
        {
            ReleaseViewModelElement();
            TabPages.Clear();
            ViewModelElement = viewModelElement;
            var manager = UiManager.Find(this);
            foreach (var view in viewModelElement.ApplicationViews)
            {
                var page = new TabPage(view.Label ?? view.ApplicationViewId) { Name = view.ApplicationViewId };
                TabPages.Add(page);
                var control = manager.CreateControl(view, page);
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                }
            }

            SelectedIndexChanged += HandleSelectedIndexChanged;
            HandleSelectedIndexChanged(this, EventArgs.Empty);
        }

        public void ReleaseViewModelElement()
        {
            SelectedIndexChanged -= HandleSelectedIndexChanged;
            ViewModelElement = null;
        }

        private void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedTab != null)
            {
                ViewModelElement.ActiveViewId = SelectedTab.Name;
            }
        }
    }

    /// <summary>
    /// Shows label and value; an edit is handed to the view model when the user presses Enter or
    /// leaves the box.
    /// </summary>
    public class FdtParameterControl<T> : ViewModelControl<T> where T : ParameterControlViewModel
    {
        private readonly Label _label = new Label { Dock = DockStyle.Left, Width = 120 };
        private readonly TextBox _value = new TextBox { Dock = DockStyle.Fill, Name = "Value" };

        public FdtParameterControl()
        {
            Size = new Size(300, 24);
            Controls.Add(_value);
            Controls.Add(_label);
            _value.Leave += (sender, e) => ApplyValue();
            _value.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    ApplyValue();
                }
            };
        }

        protected override void ShowViewModel(string propertyName)
        {
            _label.Text = ViewModelElement.Label;
            _value.Text = ViewModelElement.Value;
            _value.ReadOnly = ViewModelElement.ReadOnly;
            _value.BackColor = ViewModelElement.Valid ? SystemColors.Window : Color.MistyRose;
        }

        private void ApplyValue()
        {
            if (ViewModelElement != null && _value.Text != ViewModelElement.Value)
            {
                ViewModelElement.ApplyValueFromString(_value.Text);
            }
        }
    }

    public class FdtTextControl : FdtParameterControl<TextControlViewModel>
    {
    }

    public class FdtPackedAsciiControl : FdtParameterControl<PackedAsciiControlViewModel>
    {
    }

    public class FdtIpAddressControl : FdtParameterControl<IpAddressControlViewModel>
    {
    }

    public class FdtComboBoxControl : FdtParameterControl<ComboBoxControlViewModel>
    {
    }

    public class FdtOptionControl : FdtParameterControl<OptionControlViewModel>
    {
    }

    public class FdtBitEnumeratedControl : FdtParameterControl<BitEnumeratedControlViewModel>
    {
    }

    public class FdtLabelControl<T> : ViewModelControl<T> where T : ControlViewModel
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public FdtLabelControl()
        {
            Size = new Size(300, 24);
            Controls.Add(_label);
        }

        protected override void ShowViewModel(string propertyName)
        {
            _label.Text = ViewModelElement.Label;
        }
    }

    public class FdtStaticTextControl : FdtLabelControl<StaticTextControlViewModel>
    {
    }

    public class FdtCaptionControl : FdtLabelControl<CaptionControlViewModel>
    {
    }

    public class FdtButtonControl : ViewModelControl<ButtonControlViewModel>
    {
        private readonly Button _button = new Button { Dock = DockStyle.Fill };

        public FdtButtonControl()
        {
            Size = new Size(150, 28);
            Controls.Add(_button);
            _button.Click += (sender, e) => ViewModelElement.Activate();
        }

        protected override void ShowViewModel(string propertyName)
        {
            _button.Text = ViewModelElement.Label;
            _button.Enabled = ViewModelElement.Enabled;
        }
    }

    public class FdtImageControl : ViewModelControl<ImageControlViewModel>
    {
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.StretchImage };

        public FdtImageControl()
        {
            Controls.Add(_picture);
            _picture.Click += (sender, e) => ViewModelElement.Activate();
        }

        protected override void ShowViewModel(string propertyName)
        {
            Size = new Size(ViewModelElement.Width, ViewModelElement.Height);
            _picture.ImageLocation = ViewModelElement.ImagePath;
        }
    }
}
