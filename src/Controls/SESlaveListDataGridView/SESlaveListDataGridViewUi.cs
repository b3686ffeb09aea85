/*
 * Lists the view model's slaves in a read-only DataGridView with Id and State columns, no row
 * headers and no new-row line. Attaching detaches any earlier view model, subscribes to
 * PropertyChanged and runs a full update. After that, each change reports the control's location,
 * and a DataSource change or an unnamed change refills every row.
 */
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;

namespace CydaVel.Controls.SESlaveListDataGridView
{
    /// <summary>
    /// Shows one row per slave with its id and state; the device's text on the slave is the row's
    /// tooltip.
    /// </summary>
    public class SESlaveListDataGridViewUi : FdtControl, IDtmUiArea<SESlaveListDataGridViewViewModel>
    {
        private readonly DataGridView _grid = new DataGridView();
        private SESlaveListDataGridViewViewModel _viewModel;

        public SESlaveListDataGridViewUi()
        {
            Size = new Size(400, 250);
            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.RowHeadersVisible = false;
            // Column order matters because Rows.Add below fills cells by position: the id goes
            // first and the state second.
            _grid.Columns.Add("Id", "Id");
            _grid.Columns.Add("State", "State");
            Controls.Add(_grid);
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        public void AttachViewModelElement(SESlaveListDataGridViewViewModel viewModelElement)
        {
            // Releasing first means that attaching again never leaves a handler on the previous
            // view model.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            UpdateProperty(null);
        }

        public SESlaveListDataGridViewViewModel ViewModelElement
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

            if (string.IsNullOrEmpty(propertyName) || propertyName == SESlaveListDataGridViewViewModel.PropertyNames.DataSource)
            {
                // Each update replaces all rows.
                _grid.Rows.Clear();
                // An empty DataSource leaves the grid with no rows.
                foreach (var slave in _viewModel.DataSource)
                {
                    // Rows.Add returns the index of the new row, and that index fetches the row so
                    // its cells can be given the tooltip.
                    var row = _grid.Rows[_grid.Rows.Add(slave.Id, slave.DeviceState)];
                    // Each cell gets the same text, so the tooltip shows wherever on the row the
                    // pointer rests.
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.ToolTipText = slave.DeviceTooptip;
                    }
                }
            }
        }
    }
}
