/*
 * Turns the slave-list grid layout entity into its view model, then fills that model with device
 * data. When the layout names a data source, CreateViewModel starts with an empty list of device
 * state entries, so the grid has a bound collection before any data arrives.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using SE.FXM.UtilityLib.XmlEntities.SeControls;
using CydaVel.DtmIntegration.Mapping;
using CydaVel.Utilities;

namespace CydaVel.Controls.SESlaveListDataGridView
{
    class SESlaveListDataGridViewViewModelMapper : ViewModelControlMapper<SESlaveListDataGridViewXmlEntity, ControlDataInfo, SESlaveListDataGridViewViewModel>
    {
        public override SESlaveListDataGridViewViewModel CreateViewModel(SESlaveListDataGridViewXmlEntity layoutInfo)
        {
            var slaveListModel = new SESlaveListDataGridViewViewModel();
            MapLayoutAttributes(slaveListModel, layoutInfo);
            if (!string.IsNullOrEmpty(layoutInfo.DataSource))
            {
                slaveListModel.DataSource = new List<SE.FXM.UtilityLib.DiagonosisInteractionModel.DeviceStateInformation>();
            }
            return slaveListModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, SESlaveListDataGridViewViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);
            // Runs after the base mapping. It replaces any earlier list, including the empty one
            // from CreateViewModel, with entries parsed from the control data XML.
            controlViewModel.DataSource = SlaveLivelistXmlParser.GetSlaveLivelistInformationFromXml(controlDataInfo.DataSource);
        }
    }
}
