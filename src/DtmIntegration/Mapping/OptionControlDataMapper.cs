/*
 * Maps an option control description to an OptionControlViewModel. Common layout attributes come
 * first, then an optional label-line override, then the choice list. Each choice copies its
 * caption and tag in source order.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class OptionControlDataMapper : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            var viewModel = new OptionControlViewModel();
            MapLayoutAttributes(viewModel, fdtOptionControlInfo);

            // Without an override, LabelLines keeps whatever the view model or MapLayoutAttributes
            // set.
            if (fdtOptionControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }

            var mappedChoices = CreateChoices(fdtOptionControlInfo.ChoiceCollection);
            // A missing choice collection skips SetChoices completely. An empty collection still
            // calls it, with an empty list.
            if (!ReferenceEquals(null, mappedChoices))
            {
                viewModel.SetChoices(mappedChoices);
            }

            return viewModel;
        }

        /// <summary>
        /// Returns null rather than an empty list, so the caller can tell an absent collection from
        /// an empty one.
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            var mappedChoices = new List<ChoiceViewModel>();
            foreach (var choice in choiceCollectionInfo.Choices)
            {
                var mappedChoice = new ChoiceViewModel
                {
                    Caption = choice.Caption,
                    Tag = choice.Tag
                };

                mappedChoices.Add(mappedChoice);
            }

            return mappedChoices;
        }
    }
}
