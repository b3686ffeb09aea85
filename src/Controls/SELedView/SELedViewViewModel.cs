using System.Collections.Generic;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using CydaVel.Controls.SELedView.Model;

namespace CydaVel.Controls.SELedView
{
    /// <summary>
    /// View model for the LED view; DataSource starts as an empty list so the view never sees null.
    /// </summary>
    public class SELedViewViewModel : ControlViewModel
    {
        #region Private Fields

        private List<LedInformation> _dataSource = new List<LedInformation>();

        #endregion

        #region Public Properties/Indexers/Events

        public List<LedInformation> DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                SetProperty(ref _dataSource, value, PropertyNames.DataSource);
            }
        }

        #endregion

        #region Public Static Classes

        public static class PropertyNames
        {
            #region Constants and Read-Only Fields

            public const string DataSource = "DataSource";

            #endregion
        }

        #endregion
    }
}
