/*
 * Creates image control view models from layout info and applies later control data as partial
 * updates.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class ImageControlDataMapper : ViewModelControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, ImageControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Height and Width are value types, so the XmlSerializer-style Specified flags tell
            // whether the data carried them. Values that were not specified keep their current
            // settings.
            if (controlDataInfo.HeightSpecified)
                viewModel.Height = controlDataInfo.Height;

            // Reference values change only when present: a null ImagePath or ResourceId leaves the
            // earlier value in place.
            if (!ReferenceEquals(null, controlDataInfo.ImagePath))
                viewModel.ImagePath = controlDataInfo.ImagePath;

            if (!ReferenceEquals(null, controlDataInfo.ResourceId))
                viewModel.ResourceId = controlDataInfo.ResourceId;

            if (controlDataInfo.WidthSpecified)
                viewModel.Width = controlDataInfo.Width;
        }

        public override ImageControlViewModel CreateViewModel(FdtImageControlInfo fdtImageControlInfo)
        {
            var viewModel = new ImageControlViewModel();
            MapLayoutAttributes(viewModel, fdtImageControlInfo);

            // At creation every field is copied unconditionally, including a null path or resource
            // id.
            viewModel.ActionId = fdtImageControlInfo.ActionId;
            viewModel.Height = fdtImageControlInfo.Height;
            viewModel.ImagePath = fdtImageControlInfo.ImagePath;
            viewModel.ResourceId = fdtImageControlInfo.ResourceId;
            viewModel.Width = fdtImageControlInfo.Width;

            return viewModel;
        }
    }
}
