/*
 * Maps SELedView layout entities, and later control data, onto an SELedViewViewModel. The XML held
 * in each DataSource string is turned into LED information by LedXmlParser.
 */
using CydaVel.DtmIntegration.Mapping;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using SE.FXM.UtilityLib.XmlEntities.SeControls;
using CydaVel.Utilities;

namespace CydaVel.Controls.SELedView
{
    internal class SELedViewViewModelMapper : ViewModelControlMapper<SELedViewXmlEntity, ControlDataInfo, SELedViewViewModel>
    {
        #region Public Methods and Operators

        public override SELedViewViewModel CreateViewModel(SELedViewXmlEntity layoutInfo)
        {
            var controlViewModel = new SELedViewViewModel();

            MapLayoutAttributes(controlViewModel, layoutInfo);

            // A layout without DataSource leaves the view model's default value untouched instead
            // of parsing an empty string.
            if (!string.IsNullOrEmpty(layoutInfo.DataSource))
            {
                controlViewModel.DataSource = LedXmlParser.GetLedInformationFromXml(layoutInfo.DataSource);
            }

            return controlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, SELedViewViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Each data update replaces DataSource with a fresh parse after the base mapping has
            // run. No emptiness check is made here.
            controlViewModel.DataSource = LedXmlParser.GetLedInformationFromXml(controlDataInfo.DataSource);
        }

        #endregion
    }
}
