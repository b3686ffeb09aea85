/*
 * Contract for turning a view layout, together with its application area info, into an application
 * view model.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
