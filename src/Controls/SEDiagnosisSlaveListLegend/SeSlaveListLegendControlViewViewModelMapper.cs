using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using SE.FXM.UtilityLib.XmlEntities.SeControls;
using CydaVel.DtmIntegration.Mapping;

namespace CydaVel.Controls.SEDiagnosisSlaveListLegend
{
    /// <summary>
    /// The legend takes only its place from the layout; its entries are the view model's own.
    /// </summary>
    internal class SeSlaveListLegendControlViewViewModelMapper : ViewModelControlMapper<SESlaveListLegendXmlEntity, ControlDataInfo, SeSlaveListLegendControlViewViewModel>
    {
        public override SeSlaveListLegendControlViewViewModel CreateViewModel(SESlaveListLegendXmlEntity layoutInfo)
        {
            var viewModel = new SeSlaveListLegendControlViewViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);
            return viewModel;
        }
    }
}
