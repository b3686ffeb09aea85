using System.IO;
using System.Threading;
using SEFXMInterfacesLib;
using StubDtm;

namespace CydaVel.Tests
{
    /// <summary>
    /// The stand-in DTM, counting the data requests it is given.
    /// </summary>
    internal class CountingDtm : FolderDtm, IFxmDiagnosisDataAccess
    {
        public int LedRequests;
        public int SlaveListRequests;
        public int CommonRequests;

        public CountingDtm(string folder, TextWriter output) : base(folder, output)
        {
        }

        void IFxmDiagnosisDataAccess.RequestLedViewData()
        {
            Interlocked.Increment(ref LedRequests);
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
