using System.IO;
using System.Threading;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SEFXMInterfacesLib;
using StubDtm;

namespace CydaVel.Tests
{
    /// <summary>
    /// The stand-in DTM, counting the data requests it is given. With AnswerLedAtOnce it answers
    /// an LED request before the request call returns, as a DTM may.
    /// </summary>
    internal class CountingDtm : FolderDtm, IFxmDiagnosisDataAccess, IDTMBaseServices
    {
        public int LedRequests;
        public int SlaveListRequests;
        public int CommonRequests;
        public bool AnswerLedAtOnce;
        private IUpdateUI _control;

        public CountingDtm(string folder, TextWriter output) : base(folder, output)
        {
        }

        bool IDTMBaseServices.RegisterActiveXControl(string progId, string invokeId, object control, bool notify)
        {
            _control = (IUpdateUI)control;
            return RegisterActiveXControl(progId, invokeId, control, notify);
        }

        void IFxmDiagnosisDataAccess.RequestLedViewData()
        {
            Interlocked.Increment(ref LedRequests);
            if (AnswerLedAtOnce)
            {
                try
                {
                    _control.UpdateUI(103, null);
                }
                catch (System.Exception)
                {
                    // The control may be gone with its window.
                }

                return;
            }

            RequestLedViewData();
        }

        void IFxmDiagnosisDataAccess.RequestFxmSlaveListData()
        {
            Interlocked.Increment(ref SlaveListRequests);
            RequestFxmSlaveListData();
        }

        void IFxmDiagnosisDataAccess.RequestCommonDiagnosisData()
        {
            Interlocked.Increment(ref CommonRequests);
            RequestCommonDiagnosisData();
        }
    }
}
