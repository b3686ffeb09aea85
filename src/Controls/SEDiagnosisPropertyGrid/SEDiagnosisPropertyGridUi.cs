/*
 * Hosts a PropertyGrid that has no toolbar or help pane and keeps the properties in their given
 * order, and shows the attached view model's DataSource in it. AttachViewModelElement detaches any
 * earlier view model, subscribes to the new one's PropertyChanged and runs a full update. After
 * that, every change reports the control's location again, and a DataSource change or an unnamed
 * change also rebinds the grid.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid
{
    /// <summary>
    /// Shows the expert diagnosis tree in a property grid.
    /// </summary>
    public class SEDiagnosisPropertyGridUi : FdtControl, IDtmUiArea<SEDiagnosisPropertyGridViewModel>
    {
        private readonly PropertyGrid _propertyGrid = new PropertyGrid();
        private SEDiagnosisPropertyGridViewModel _viewModel;

        public SEDiagnosisPropertyGridUi()
        {
            Size = new Size(600, 300);
            _propertyGrid.Dock = DockStyle.Fill;
            _propertyGrid.ToolbarVisible = false;
            _propertyGrid.HelpVisible = false;
            _propertyGrid.PropertySort = PropertySort.NoSort;
            Controls.Add(_propertyGrid);
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        public void AttachViewModelElement(SEDiagnosisPropertyGridViewModel viewModelElement)
        {
            // Releasing first keeps a handler from staying on the previous view model, so a second
            // attach never leaves two sources driving the grid.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // A null name counts as a change of everything, so the grid is filled at once.
            UpdateProperty(null);
        }

        public SEDiagnosisPropertyGridViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            // The location is reported on every change, whichever property changed.
            OnControlPropertyChanged(_viewModel, "LocationX");
            OnControlPropertyChanged(_viewModel, "LocationY");

            // Example: a change named DataSource, or one with an empty name, rebinds the grid; a
            // change of any other name only reports the location.
            if (string.IsNullOrEmpty(propertyName) || propertyName == SEDiagnosisPropertyGridViewModel.PropertyNames.DataSource)
            {
                // The groups the user expanded stay expanded when new data replaces the shown one.
                var expandedLabels = new HashSet<string>(_propertyGrid.EnumerateAllItems()
                    .Where(item => item.Expanded).Select(item => item.Label));
                // Assigning SelectedObject rebuilds the grid items collapsed, which is why the
                // expanded labels are collected before it and restored after it.
                _propertyGrid.SelectedObject = _viewModel.DataSource;
                // Matching is by label alone, so two groups with the same label are both expanded
                // if either one was. ToList materializes the items before any of them is expanded.
                foreach (var item in _propertyGrid.EnumerateAllItems().ToList())
                {
                    if (expandedLabels.Contains(item.Label))
                    {
                        item.Expanded = true;
                    }
                }
            }
        }
    }
}
