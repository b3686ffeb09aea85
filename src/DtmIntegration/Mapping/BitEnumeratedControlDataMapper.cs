/*
 * Builds and updates the view model for a bit-enumerated parameter control. CreateViewModel takes
 * the layout attributes, any label-line override, the validator and the list of bit enumerators
 * from the layout info. MapControlData then applies later control data, replacing the semantic
 * error flag and the validator only when the data carries them.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using System.Collections.Generic;
using LogLevel = MmSoftware.DtmManager.DtmUi.ViewModel.LogLevel;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class BitEnumeratedControlDataMapper : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var viewModel = new BitEnumeratedControlViewModel();
            MapLayoutAttributes(viewModel, fdtBitEnumeratedControlInfo);

            // Label lines are replaced only when the layout supplies an override; otherwise the
            // value set by MapLayoutAttributes or the view model default stays.
            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
                viewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;

            viewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // Capacity is preset to the enumerator count. Each entry copies label, tooltip and
            // value in the layout's order, and the whole list is handed over in one
            // SetBitEnumerators call.
            var bitEnumerators = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Count);

            foreach (var enumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                var bitEnumeratorViewModel = new BitEnumeratorViewModel
                {
                    Label = enumeratorInfo.Label,
                    Tooltip = enumeratorInfo.Tooltip,
                    Value = enumeratorInfo.Value
                };
                bitEnumerators.Add(bitEnumeratorViewModel);
            }

            viewModel.SetBitEnumerators(bitEnumerators);

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // A null flag means the data says nothing about consistency, so the previous
            // SemanticError is kept.
            if (!ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            var controlDataInfoValidator = CreateValidator(controlDataInfo.Validator);
            // A null result from CreateValidator keeps the validator set at creation or by an
            // earlier update.
            if (!ReferenceEquals(null, controlDataInfoValidator))
            {
                viewModel.Validator = controlDataInfoValidator;
            }
        }
    }
}
