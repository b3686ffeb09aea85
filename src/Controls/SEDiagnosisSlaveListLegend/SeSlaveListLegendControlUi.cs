/*
 * Displays the legend as the text of one label that fills the control, rebuilt from the entries of
 * the view model's DataSource. Attaching detaches any earlier view model, subscribes to
 * PropertyChanged and runs a full update. After that, every change reports the location, and a
 * DataSource change or an unnamed change rewrites the text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;

namespace CydaVel.Controls.SEDiagnosisSlaveListLegend
{
    /// <summary>
    /// Shows what each slave state in the live list means, one state a line.
    /// </summary>
    public class SeSlaveListLegendControlUi : FdtControl, IDtmUiArea<SeSlaveListLegendControlViewViewModel>
    {
        private readonly Label _legend = new Label();
        private SeSlaveListLegendControlViewViewModel _viewModel;

        public SeSlaveListLegendControlUi()
        {
            Size = new Size(300, 100);
            _legend.Dock = DockStyle.Fill;
            Controls.Add(_legend);
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        public void AttachViewModelElement(SeSlaveListLegendControlViewViewModel viewModelElement)
        {
            // Releasing first means that attaching again never leaves a handler on the previous
            // view model.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            UpdateProperty(null);
        }

        public SeSlaveListLegendControlViewViewModel ViewModelElement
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

            if (string.IsNullOrEmpty(propertyName) || propertyName == SeSlaveListLegendControlViewViewModel.PropertyNames.DataSource)
            {
                // Each entry becomes one line of key, colon and value, in the order Entries yields
                // them. Example: keys Ok and Missing with values Running and Absent give the lines
                // "Ok: Running" and "Missing: Absent". With no entries the label is empty.
                _legend.Text = string.Join(Environment.NewLine,
                    _viewModel.DataSource.Entries.Select(entry => entry.Key + ": " + entry.Value));
            }
        }
    }
}
