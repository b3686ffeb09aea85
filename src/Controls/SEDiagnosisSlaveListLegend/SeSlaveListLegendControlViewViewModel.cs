/*
 * View model that holds the slave life-list legend a legend view binds to. Writes go through the
 * base SetProperty using the name constant from PropertyNames.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.DiagnosisModel.Model;

namespace CydaVel.Controls.SEDiagnosisSlaveListLegend
{
    public class SeSlaveListLegendControlViewViewModel : ControlViewModel
    {
        #region Private Fields

        /// <summary>
        /// Initialised to an empty legend, so DataSource is not null unless a caller assigns null.
        /// </summary>
        private SlaveLifeListLegend _dataSource = new SlaveLifeListLegend();

        #endregion

        #region Public Properties/Indexers/Events

        public SlaveLifeListLegend DataSource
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
