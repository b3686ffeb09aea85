/*
 * Builds an IP address control view model from its layout info, taking tooltip and unit from the
 * shared parameter mapping and control data from the inherited MapControlData.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class IpAddressControlDataMapper :
        ParameterControlDataMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>
    {
        public override IpAddressControlViewModel CreateViewModel(FdtIpAddressControlInfo layoutInfo)
        {
            var result = new IpAddressControlViewModel();
            MapLayoutAttributes(result, layoutInfo);
            return result;
        }
    }
}
