/*
 * Builds a tabbed application view model whose tabs are themselves application views. Each tab is
 * created by whatever mapper the shared registry holds for that child layout's runtime type.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace CydaVel.DtmIntegration.Mapping
{
    class TabbedApplicationViewMapper : ApplicationViewDataMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>
    {
        public TabbedApplicationViewMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {
        }

        public override GenericTabbedApplicationViewViewModel CreateViewModel(TabbedViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var viewModel = new GenericTabbedApplicationViewViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                DisplayTabImage = layoutInfo.DisplayTabImage

            };

            var applicationViews = new List<ApplicationViewBaseViewModel>();

            foreach (var childLayout in layoutInfo.TabbedViews)
            {
                // The lookup uses the child's concrete type, not its declared type, so each layout
                // subclass needs its own registered mapper.
                var mapper = ViewModelMapper.ApplicationViewMappers.GetByLayoutType(childLayout.GetType());

                // Children without a mapper are skipped silently, so the model can hold fewer tabs
                // than layoutInfo.TabbedViews, with the rest kept in their original order.
                if (null != mapper)
                {
                    var childViewModel = mapper.CreateViewModel(childLayout, applicationAreaInfo);
                    applicationViews.Add(childViewModel);
                }
            }

            viewModel.SetApplicationViews(applicationViews);
            return viewModel;
        }
    }
}
