using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    /// <summary>
    /// Base for control mappers: the typed methods are exposed through the untyped interface by
    /// casting, as ApplicationViewDataMapper does for views.
    /// </summary>
    internal abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// The attributes every control shares come only from the layout, so there is nothing to map
        /// here; derived mappers map their own data.
        /// </summary>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
        }

        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            return CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            // The tag is the key under which control data later finds this control.
            controlViewModel.Tag = fdtControlInfo.Tag;
            controlViewModel.Label = fdtControlInfo.Label;
            controlViewModel.LocationX = fdtControlInfo.LocationX;
            controlViewModel.LocationY = fdtControlInfo.LocationY;
            controlViewModel.ReadOnly = fdtControlInfo.ReadOnly;
        }

        /// <summary>
        /// Returns null when no validator is described, so callers can keep the one they have.
        /// </summary>
        protected static IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            if (validatorInfo == null)
            {
                return null;
            }

            return new RangeValidator(
                validatorInfo.MinSpecified ? validatorInfo.Min : (double?)null,
                validatorInfo.MaxSpecified ? validatorInfo.Max : (double?)null);
        }
    }
}
