// Stand-in for the FDT and DTM interfaces that the frame application and the device DTM hand to a UI
// plug-in (Jigfdt.Fdt100, Interop.dtmMANAGERSatellite_01, SEFXMInterfacesLib): only the members the
// control calls.
namespace Jigfdt.Fdt100
{
    public interface IDtm
    {
    }

    public interface IDtmActiveXControl
    {
        bool Init(string invokeId, string functionCall, IDtm dtm);

        bool PrepareToRelease();
    }

    public interface IUpdateUI
    {
        void UpdateUI(int reason, object details);
    }

    public interface IOnlineHelp
    {
        void DisplayHelp(uint helpContextId);
    }
}

namespace Interop.dtmMANAGERSatellite_01
{
    public interface IDTMBaseServices
    {
        bool RegisterActiveXControl(string progId, string invokeId, object control, bool notify);

        void UnregisterActiveXControl(string invokeId, bool notify);

        string GetDTMInfo();

        void SetItem(string itemKey, object value);

        object GetItem(string itemKey);

        void CloseRequest(string invokeId);

        string GetNLSString(string key);
    }

    public interface IPrivateActiveXCommunication
    {
        string GetNLSString(string key);
    }
}

namespace SEFXMInterfacesLib
{
    public interface IFxmDiagnosisDataAccess
    {
        void RequestCommonDiagnosisData();

        void RequestLedViewData();

        void RequestFxmSlaveListData();

        string GetDiagnosisLayoutDescription();

        string GetCommonDiagnosisData();

        string GetLedViewData();

        string GetFxmSlaveListData();

        int GetPeriodTime();

        void TriggerDiagnosisAction(string sourceId, string targetId, string actionId);
    }
}
