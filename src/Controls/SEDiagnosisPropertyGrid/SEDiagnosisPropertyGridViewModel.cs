/*
 * View model that exposes one SEDiagnosisXmlPropertyType as the data source of a diagnosis
 * property grid. Writes go through the base SetProperty using the name from PropertyNames, so the
 * property-name string is defined in one place.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using CydaVel.Controls.SEDiagnosisPropertyGrid.Model;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid
{
    public class SEDiagnosisPropertyGridViewModel : ControlViewModel
    {
        #region Private Fields

        /// <summary>
        /// Starts null, so readers must cope with no source having been assigned.
        /// </summary>
        private Model.SEDiagnosisXmlPropertyType _dataSource;

        #endregion

        #region Public Properties/Indexers/Events

        public Model.SEDiagnosisXmlPropertyType DataSource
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
