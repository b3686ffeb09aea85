/*
 * Non-generic contract for control mappers: create a view model from layout info, then apply
 * control data to an existing one.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal interface IViewModelControlMapper
    {
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);

        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
    }
}
