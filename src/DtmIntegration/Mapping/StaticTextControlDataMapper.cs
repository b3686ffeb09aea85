/*
 * Builds a StaticTextControlViewModel from its layout description. Common layout attributes are
 * applied first, then optional size and label-line overrides, each only when present.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            var viewModel = new StaticTextControlViewModel();
            MapLayoutAttributes(viewModel, fdtStaticTextControlInfo);
            // Height and width come from one override element, so either both change or neither
            // does.
            if (fdtStaticTextControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }

            if (fdtStaticTextControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return viewModel;
        }
    }
}
