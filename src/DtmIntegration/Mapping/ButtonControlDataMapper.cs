/*
 * Creates button view models from layout info and refreshes their tooltip from control data.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class ButtonControlDataMapper :
    ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        #region Public Methods and Operators

        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            var viewModel = new ButtonControlViewModel();
            MapLayoutAttributes(viewModel, fdtButtonControlInfo);

            viewModel.ActionId = fdtButtonControlInfo.ActionId;
            // ReadOnly is read after MapLayoutAttributes has run, so this line must stay below
            // that call; a read-only button starts disabled. This class does not recompute Enabled
            // in MapControlData.
            viewModel.Enabled = !viewModel.ReadOnly;
            viewModel.Tooltip = fdtButtonControlInfo.Tooltip;

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // A null tooltip in the data keeps the current one, while an empty string still
            // replaces it.
            if (!ReferenceEquals(null, controlDataInfo.Tooltip))
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
        }

        #endregion
    }
}
