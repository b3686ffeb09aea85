/*
 * Builds a generic application-view view model from a GenericViewInfo by copying its id, label,
 * help id, label auto-sizing and divider. It then fills the view's controls through the base
 * class's MapFdtControls.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {
        }

        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // Enum.Parse matches the layout manager text against LayoutManager names with case
            // sensitivity. Unknown text throws ArgumentException and null throws
            // ArgumentNullException, before any control is mapped.
            var genericApplicationView = new GenericApplicationViewViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                LayoutManager = (LayoutManager)System.Enum.Parse(typeof(LayoutManager), layoutInfo.LayoutManager),
                VerticalDivider = layoutInfo.VerticalDivider
            };
            MapFdtControls(genericApplicationView, layoutInfo, applicationAreaInfo);
            return genericApplicationView;
        }
    }
}
