/*
 * Maps a packed-ASCII control in two stages. CreateViewModel builds it from the layout
 * description, and MapControlData later lays control data over it after the base mapping. String
 * length and validator are set in both stages, and control data replaces the layout values only
 * where it supplies them.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The Specified flag marks whether the optional length was present. Without it, the
            // length from the layout stays.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }            

            var mappedValidator = CreateValidator(controlDataInfo.Validator);
            // A null validator from control data keeps the validator set at creation.
            if (!ReferenceEquals(null, mappedValidator))
            {
                viewModel.Validator = mappedValidator;
            }
        }

        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            var viewModel = new PackedAsciiControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.AutoSize = layoutInfo.AutoSize;
            // This is the starting length; MapControlData may replace it.
            viewModel.StringLength = layoutInfo.StringLength;

            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }         

            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Whatever CreateValidator returns, null included, is assigned here. MapControlData
            // instead keeps the existing validator on null.
            viewModel.Validator = CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
