/*
 * Extends the standard mapper with the mappers for this screen's LED view, diagnosis property
 * grid, slave list grid and legend. They are registered after the base constructor has added the
 * standard control and view mappers. As a ViewModelMapper subclass it can be used wherever the
 * base is, and MapControlData then also finds mappers for these four view model types.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using CydaVel.Controls.SEDiagnosisPropertyGrid;
using CydaVel.Controls.SEDiagnosisSlaveListLegend;
using CydaVel.Controls.SELedView;
using CydaVel.Controls.SESlaveListDataGridView;
using CydaVel.DtmIntegration;
using CydaVel.DtmIntegration.Mapping;

namespace CydaVel
{
    /// <summary>
    /// Adds the mappers of this screen's own diagnosis controls to the standard ones.
    /// </summary>
    internal class MyViewModelMapper : ViewModelMapper
    {
        public MyViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
            : base(viewModel, textResources)
        {
            ControlMappers.AddControlMapper(new SELedViewViewModelMapper());
            ControlMappers.AddControlMapper(new SEDiagnosisPropertyGridViewModelMapper());
            ControlMappers.AddControlMapper(new SESlaveListDataGridViewViewModelMapper());
            ControlMappers.AddControlMapper(new SeSlaveListLegendControlViewViewModelMapper());
        }
    }
}
