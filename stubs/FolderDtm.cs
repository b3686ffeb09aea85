// Stand-in for the device DTM, another program: it answers the control from the files in one folder,
// read afresh on every call, and prints each call that would change the device or the frame.
using System;
using System.IO;
using System.Threading;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SEFXMInterfacesLib;

namespace StubDtm
{
    /// <summary>
    /// Files: layout.xml, dtminfo.xml, dataset.xml (the complete data set), leds.xml, slaves.xml,
    /// diagnosis.xml (the common diagnosis data) and, optionally, texts.txt with lines such as
    /// "UI_TEXT_55=Close".
    /// </summary>
    public class FolderDtm : IDtm, IDTMBaseServices, IFxmDiagnosisDataAccess, IOnlineHelp
    {
        private readonly string _folder;
        private readonly TextWriter _output;
        private IUpdateUI _control;

        public FolderDtm(string folder, TextWriter output)
        {
            _folder = folder;
            _output = TextWriter.Synchronized(output);
            PeriodTime = 1000;
        }

        /// <summary>
        /// Raised by CloseRequest, so that the frame closes the window.
        /// </summary>
        public event EventHandler CloseRequested;

        public int PeriodTime { get; set; }

        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool notify)
        {
            _control = control as IUpdateUI;
            Print("RegisterActiveXControl({0}, {1})", progId, invokeId);
            return false;
        }

        public void UnregisterActiveXControl(string invokeId, bool notify)
        {
            _control = null;
            Print("UnregisterActiveXControl({0})", invokeId);
        }

        public string GetDTMInfo()
        {
            return Read("dtminfo.xml");
        }

        public void SetItem(string itemKey, object value)
        {
            Print("SetItem({0}, {1})", itemKey, value);
        }

        public object GetItem(string itemKey)
        {
            return itemKey == "CompleteDataSet" ? Read("dataset.xml") : null;
        }

        public void CloseRequest(string invokeId)
        {
            Print("CloseRequest({0})", invokeId);
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        public string GetNLSString(string key)
        {
            foreach (var line in Read("texts.txt").Split('\n'))
            {
                var parts = line.Trim().Split(new[] { '=' }, 2);
                if (parts.Length == 2 && parts[0] == key)
                {
                    return parts[1];
                }
            }

            return "##" + key;
        }

        public void DisplayHelp(uint helpContextId)
        {
            Print("DisplayHelp({0})", helpContextId);
        }

        public void TriggerDiagnosisAction(string sourceId, string targetId, string actionId)
        {
            Print("TriggerDiagnosisAction({0}, {1}, {2})", sourceId, targetId, actionId);
        }

        public string GetDiagnosisLayoutDescription()
        {
            return Read("layout.xml");
        }

        public string GetCommonDiagnosisData()
        {
            return Read("diagnosis.xml");
        }

        public string GetLedViewData()
        {
            return Read("leds.xml");
        }

        public string GetFxmSlaveListData()
        {
            return Read("slaves.xml");
        }

        public int GetPeriodTime()
        {
            return PeriodTime;
        }

        public void RequestCommonDiagnosisData()
        {
            Answer(101, GetCommonDiagnosisData);
        }

        public void RequestLedViewData()
        {
            Answer(103, () => null);
        }

        public void RequestFxmSlaveListData()
        {
            Answer(105, () => null);
        }

        /// <summary>
        /// Answers from another thread a little later, as a device would, so the request call has
        /// returned before the answer arrives.
        /// </summary>
        private void Answer(int reason, Func<string> details)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                Thread.Sleep(100);
                var control = _control;
                try
                {
                    if (control != null)
                    {
                        control.UpdateUI(reason, details());
                    }
                }
                catch (Exception exception)
                {
                    // The control may be gone with its window; a device does not crash with it.
                    Print("UpdateUI({0}) failed: {1}", reason, exception.Message);
                }
            });
        }

        private string Read(string fileName)
        {
            var path = Path.Combine(_folder, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        private void Print(string format, params object[] args)
        {
            _output.WriteLine(format, args);
        }
    }
}
