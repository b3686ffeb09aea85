/*
 * View model that holds the list of device states shown by a slave-list grid. Writes go through
 * SetProperty using the name constant from PropertyNames.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.DiagonosisInteractionModel;
using System.Collections.Generic;

namespace CydaVel.Controls.SESlaveListDataGridView
{
    public class SESlaveListDataGridViewViewModel : ControlViewModel
    {
        #region Private Fields

        /// <summary>
        /// Starts as an empty list. Adding to or removing from this list in place bypasses the
        /// setter, so only assigning a new list goes through SetProperty.
        /// </summary>
        private List<DeviceStateInformation> _dataSource = new List<DeviceStateInformation>();

        #endregion

        #region Public Properties/Indexers/Events

        public List<DeviceStateInformation> DataSource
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
