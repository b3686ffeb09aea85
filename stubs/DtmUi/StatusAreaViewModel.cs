// Stand-in for the DTM UI framework's status area view model (MmSoftware.DtmManager.DtmUi.ViewModel)
// and, in SE.FXM.UtilityLib, the parameter state it shows.
namespace SE.FXM.UtilityLib
{
    public enum ParameterState
    {
        None,
        BufferNotEqualDevice,
        BufferOnly,
        DeviceOnly,
        Dataset
    }
}

namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        Faulty
    }

    public enum DataSource
    {
        Offline,
        OfflineFile
    }

    public enum DeviceDiagnosisState
    {
        Unknown
    }

    public enum InstanceDataSetState
    {
        _NoState,
        Disabled,
        Enabled
    }

    public class StatusAreaViewModel : ViewModelElement
    {
        private ConnectionState _connectionState;
        private string _connectionStateText;
        private SE.FXM.UtilityLib.ParameterState _parameterState;
        private string _parameterStateText;
        private DataSource _dataSource;
        private string _dataSourceText;
        private bool _deviceDiagnosisStateVisible;
        private DeviceDiagnosisState _deviceDiagnosisState;
        private string _deviceDiagnosisStateText;
        private bool _directMode;
        private string _directModeText;
        private bool _userInfoVisible;
        private InstanceDataSetState _instanceDataSetState;
        private string _instanceDataSetStateText;

        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
            set { SetProperty(ref _connectionState, value, "ConnectionState"); }
        }

        public string ConnectionStateText
        {
            get { return _connectionStateText; }
            set { SetProperty(ref _connectionStateText, value, "ConnectionStateText"); }
        }

        public SE.FXM.UtilityLib.ParameterState ParameterState
        {
            get { return _parameterState; }
            set { SetProperty(ref _parameterState, value, "ParameterState"); }
        }

        public string ParameterStateText
        {
            get { return _parameterStateText; }
            set { SetProperty(ref _parameterStateText, value, "ParameterStateText"); }
        }

        public DataSource DataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value, "DataSource"); }
        }

        public string DataSourceText
        {
            get { return _dataSourceText; }
            set { SetProperty(ref _dataSourceText, value, "DataSourceText"); }
        }

        public bool DeviceDiagnosisStateVisible
        {
            get { return _deviceDiagnosisStateVisible; }
            set { SetProperty(ref _deviceDiagnosisStateVisible, value, "DeviceDiagnosisStateVisible"); }
        }

        public DeviceDiagnosisState DeviceDiagnosisState
        {
            get { return _deviceDiagnosisState; }
            set { SetProperty(ref _deviceDiagnosisState, value, "DeviceDiagnosisState"); }
        }

        public string DeviceDiagnosisStateText
        {
            get { return _deviceDiagnosisStateText; }
            set { SetProperty(ref _deviceDiagnosisStateText, value, "DeviceDiagnosisStateText"); }
        }

        public bool DirectMode
        {
            get { return _directMode; }
            set { SetProperty(ref _directMode, value, "DirectMode"); }
        }

        public string DirectModeText
        {
            get { return _directModeText; }
            set { SetProperty(ref _directModeText, value, "DirectModeText"); }
        }

        public bool UserInfoVisible
        {
            get { return _userInfoVisible; }
            set { SetProperty(ref _userInfoVisible, value, "UserInfoVisible"); }
        }

        public InstanceDataSetState InstanceDataSetState
        {
            get { return _instanceDataSetState; }
            set { SetProperty(ref _instanceDataSetState, value, "InstanceDataSetState"); }
        }

        public string InstanceDataSetStateText
        {
            get { return _instanceDataSetStateText; }
            set { SetProperty(ref _instanceDataSetStateText, value, "InstanceDataSetStateText"); }
        }
    }
}
