/*
 * Registry of application-view mappers keyed by the layout type each one handles. Mappers are
 * added once and later looked up by layout Type.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using System;
using System.Collections.Generic;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class ApplicationViewMappersLookup
    {
        private readonly Dictionary<System.Type, IApplicationViewDataMapper> _mappers;

        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            // The key is the generic argument TLayoutInfo. Registering a second mapper for the
            // same type throws ArgumentException.
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            // Only an exact type matches: a subclass of a registered layout type gets null.
            if (_mappers.ContainsKey(layoutType))
            {
                return _mappers[layoutType];
            }

            return null;
        }
    }
}
