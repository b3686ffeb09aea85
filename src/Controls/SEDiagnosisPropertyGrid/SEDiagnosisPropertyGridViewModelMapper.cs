/*
 * Maps a diagnosis property grid's layout entity, and later its control data, onto the view model,
 * turning the XML data source into a dynamic object through DiagnosisXmlParser.
 */
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using SE.FXM.UtilityLib.XmlEntities.SeControls;
using CydaVel.DtmIntegration.Mapping;
using CydaVel.Utilities;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid
{
    internal class SEDiagnosisPropertyGridViewModelMapper : ViewModelControlMapper<SEDiagnosisPropertyGridXmlEntity, ControlDataInfo, SEDiagnosisPropertyGridViewModel>
    {

        public override SEDiagnosisPropertyGridViewModel CreateViewModel(SEDiagnosisPropertyGridXmlEntity layoutInfo)
        {
            SEDiagnosisPropertyGridViewModel viewModel = new SEDiagnosisPropertyGridViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            // A null or empty data source skips parsing and leaves DataSource at the view model's
            // default.
            if (!string.IsNullOrEmpty(layoutInfo.DataSource))
            {
                // The initial parse gets no existing object to update, so null is passed.
                viewModel.DataSource = DiagnosisXmlParser.GetDynamicObjectFromXml(layoutInfo.DataSource, null);
            }
            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, SEDiagnosisPropertyGridViewModel controlViewModel)
        {
            // Base mapping runs first. Unlike CreateViewModel, the parse below has no emptiness
            // check and is given the current DataSource.
            base.MapControlData(controlDataInfo, controlViewModel);

            // The XML parser builds the data source anew or updates the one shown.
            controlViewModel.DataSource = DiagnosisXmlParser.GetDynamicObjectFromXml(controlDataInfo.DataSource, controlViewModel.DataSource);
        }
    }
}
