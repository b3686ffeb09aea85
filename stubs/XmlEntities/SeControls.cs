// Stand-in for the XML entity library's own control layouts and diagnosis models
// (SE.FXM.UtilityLib.XmlEntities.SeControls, .DiagnosisSummary, SE.FXM.UtilityLib.DiagonosisInteractionModel,
// SE.FXM.DiagnosisModel.Model).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;

namespace SE.FXM.UtilityLib.XmlEntities.SeControls
{
    public class SELedViewXmlEntity : FdtControlInfo
    {
        public string DataSource { get; set; }
    }

    public class SEDiagnosisPropertyGridXmlEntity : FdtControlInfo
    {
        public string DataSource { get; set; }
    }

    public class SESlaveListDataGridViewXmlEntity : FdtControlInfo
    {
        public string DataSource { get; set; }
    }

    public class SESlaveListLegendXmlEntity : FdtControlInfo
    {
    }
}

namespace SE.FXM.UtilityLib.XmlEntities.DiagnosisSummary
{
    /// <summary>
    /// Paints a small mark in front of an insecure value.
    /// </summary>
    public class DiagnosisParameterEditor : UITypeEditor
    {
        private readonly bool _isInsecure;

        public DiagnosisParameterEditor(bool isInsecure)
        {
            _isInsecure = isInsecure;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return _isInsecure;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
        }
    }
}

namespace SE.FXM.UtilityLib.DiagonosisInteractionModel
{
    public class DeviceStateInformation
    {
        public enum DeviceStates
        {
            NotConfigured,
            Active,
            Inactive,
            Faulty
        }

        public int Id { get; set; }

        public DeviceStates DeviceState { get; set; }

        public string DeviceTooptip { get; set; }
    }
}

namespace SE.FXM.DiagnosisModel.Model
{
    using SE.FXM.UtilityLib.DiagonosisInteractionModel;

    /// <summary>
    /// What each slave state means.
    /// </summary>
    public class SlaveLifeListLegend
    {
        public SlaveLifeListLegend()
        {
            Entries = new Dictionary<DeviceStateInformation.DeviceStates, string>
            {
                { DeviceStateInformation.DeviceStates.NotConfigured, "Slave not configured" },
                { DeviceStateInformation.DeviceStates.Active, "Slave exchanges data" },
                { DeviceStateInformation.DeviceStates.Inactive, "Slave configured, no data exchange" },
                { DeviceStateInformation.DeviceStates.Faulty, "Slave reports a fault" }
            };
        }

        public Dictionary<DeviceStateInformation.DeviceStates, string> Entries { get; private set; }
    }
}
