/*
 * Maps text field controls in two steps. CreateViewModel copies the static layout, including
 * optional size and label line overrides, and MapControlData applies the values that arrive with
 * control data on top of it.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // StringLength is overwritten only when the data marks it as specified; otherwise the
            // layout value set in CreateViewModel remains.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            IValidator validator = CreateValidator(controlDataInfo.Validator);
            // A null validator from the data leaves the existing one in place, whereas
            // CreateViewModel assigns its result even when it is null.
            if (!object.ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            var newModel = new TextControlViewModel();

            MapLayoutAttributes(newModel, layoutInfo);

            newModel.AutoSize = layoutInfo.AutoSize;
            newModel.StringLength = layoutInfo.StringLength;

            if (null != layoutInfo.OverwriteSize)
            {
                newModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                newModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (null !=layoutInfo.OverwriteLabelLines)
            {
                newModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            newModel.Validator = CreateValidator(layoutInfo.Validator);

            return newModel;
        }
    }
}
