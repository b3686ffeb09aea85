/*
 * Base for mappers that turn a parsed view layout into an application-view view model. The
 * non-generic interface method casts the layout to the typed form and hands it to the subclass's
 * CreateViewModel. Subclasses then call MapFdtControls, which sends each control description
 * through MapFdtControl. MapFdtControl finds a control mapper in the shared ViewModelMapper by the
 * description's runtime type.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    internal abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // A layout that is not a TLayoutInfo throws InvalidCastException here.
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        /// <summary>
        /// Controls with no mapper are dropped and the rest keep their source order. A null
        /// FdtControls still calls SetControls, with an empty list.
        /// </summary>
        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var mappedControls = new List<ControlViewModel>();
            if (viewLayoutInfo.FdtControls != null)
            {
                foreach (FdtControlInfo fdtControlInfo in viewLayoutInfo.FdtControls)
                {
                    var mappedControl = MapFdtControl(fdtControlInfo);
                    if (mappedControl != null)
                    {
                        var parameterControl = mappedControl as ParameterControlViewModel;
                        if (parameterControl != null)
                        {
                            // Only parameter controls take the area's icon-tooltip setting; other
                            // control kinds ignore it.
                            parameterControl.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                        }

                        mappedControls.Add(mappedControl);
                    }
                }
            }

            applicationViewViewModel.SetControls(mappedControls);
        }

        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel viewModel = null;
            // The lookup key is the concrete type of the description. When no mapper is
            // registered, the method returns null.
            IViewModelControlMapper controlMapper = ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (controlMapper != null)
            {
                viewModel = controlMapper.CreateViewModel(fdtControlInfo);
            }

            return viewModel;
        }
    }
}
