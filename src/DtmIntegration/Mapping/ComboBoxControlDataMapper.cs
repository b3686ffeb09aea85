/*
 * Builds combo box view models from FDT layout info and refreshes their choice lists from later
 * control data. CreateViewModel applies the base layout attributes, then the optional width and
 * label-line overrides, then the initial choices. MapControlData runs the base parameter mapping
 * and then replaces the choices. Both paths use CreateChoices, which turns a choice collection
 * into caption and tag view models.
 */
using System.Collections.Generic;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            ComboBoxControlViewModel viewModel = new ComboBoxControlViewModel();
            MapLayoutAttributes(viewModel, fdtComboBoxControlInfo);

            // Each override applies only when its element is present. Otherwise the value from
            // MapLayoutAttributes or the view model default stays.
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                viewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }

            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }
            
            List<ChoiceViewModel> choiceList = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            // A null list means the source had no choice collection, so the existing choices are
            // kept. An empty collection still calls SetChoices with an empty list.
            if (!ReferenceEquals(null, choiceList))
            {
                viewModel.SetChoices(choiceList);
            }

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            List<ChoiceViewModel> choiceList = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choiceList))
            {
                viewModel.SetChoices(choiceList);
            }
        }

        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // Callers treat null, not an empty list, as the signal to skip SetChoices.
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choiceList = new List<ChoiceViewModel>();

            // Choices keep the order of the source collection.
            foreach (ChoiceInfo choiceInfo in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choice = new ChoiceViewModel { Caption = choiceInfo.Caption, Tag = choiceInfo.Tag };
                choiceList.Add(choice);
            }

            return choiceList;
        }
    }
}
