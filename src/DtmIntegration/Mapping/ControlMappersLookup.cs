/*
 * Registry of control mappers that can be reached two ways: by the layout info type a mapper
 * reads, and by the view model type it produces. Both indexes point to the same mapper instance,
 * so either lookup leads to one object that can both create and refresh a control.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using System;
using System.Collections.Generic;

namespace CydaVel.DtmIntegration.Mapping
{
    internal class ControlMappersLookup
    {
        #region Private Fields

        private readonly Dictionary<System.Type, IViewModelControlMapper> _indexedByLayoutModelType = new Dictionary<System.Type, IViewModelControlMapper>();
        private readonly Dictionary<System.Type, IViewModelControlMapper> _indexedByViewModelType = new Dictionary<System.Type, IViewModelControlMapper>();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// For example, registering ButtonControlDataMapper stores it under
        /// typeof(FdtButtonControlInfo) and typeof(ButtonControlViewModel). The keys come from the
        /// generic arguments inferred from the mapper's base type, not from any runtime instance.
        /// </summary>
        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> controlMapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            _indexedByLayoutModelType.Add(typeof(TLayoutInfo), controlMapper);
            // Both types must be new, because Add throws ArgumentException on a duplicate. A throw
            // on this line comes after the layout entry above has already been stored.
            _indexedByViewModelType.Add(typeof(TViewModel), controlMapper);
        }

        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            // Both lookups return null for unregistered types and match exact types only. A null
            // Type argument makes ContainsKey throw.
            if (_indexedByLayoutModelType.ContainsKey(layoutType))
            {
                return _indexedByLayoutModelType[layoutType];
            }

            return null;
        }

        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            if (_indexedByViewModelType.ContainsKey(viewModelType))
            {
                return _indexedByViewModelType[viewModelType];
            }

            return null;
        }

        #endregion
    }
}
