// Stand-in for the XML entity library (SE.FXM.UtilityLib.XmlEntities.FdtControls): plain classes read
// with XmlSerializer. The files under stubs/dtm/ show the format.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SE.FXM.UtilityLib.XmlEntities.SeControls;

namespace SE.FXM.UtilityLib.XmlEntities.FdtControls
{
    /// <summary>
    /// Bad XML throws the serializer's InvalidOperationException.
    /// </summary>
    public class XmlEntityDeserializer
    {
        public DtmInfo ReadDtmStatusInfo(string xml)
        {
            return Read<DtmInfo>(xml);
        }

        public ViewDataInfo ReadViewDataInfo(string xml)
        {
            return Read<ViewDataInfo>(xml);
        }

        public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
        {
            return Read<UiLayoutDescriptionInfo>(xml);
        }

        private static T Read<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// The DTM's state and its data set's state, by their names (Online, AllDataLoaded, ...).
    /// </summary>
    [XmlRoot("DtmInfo")]
    public class DtmInfo
    {
        [XmlAttribute("state")]
        public string State { get; set; }

        [XmlAttribute("dataSetState")]
        public string DataSetState { get; set; }
    }

    [XmlRoot("ViewData")]
    public class ViewDataInfo
    {
        [XmlElement("ControlData")]
        public List<ControlDataInfo> ControlData { get; set; }
    }

    /// <summary>
    /// The data of one control, found by its tag; a *Specified flag tells whether its value was given.
    /// </summary>
    public class ControlDataInfo
    {
        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("unit")]
        public string Unit { get; set; }

        [XmlAttribute("modified")]
        public bool Modified { get; set; }

        [XmlIgnore]
        public bool ModifiedSpecified { get; set; }

        [XmlAttribute("refreshing")]
        public bool Refreshing { get; set; }

        [XmlIgnore]
        public bool RefreshingSpecified { get; set; }

        [XmlAttribute("available")]
        public bool Available { get; set; }

        [XmlIgnore]
        public bool AvailableSpecified { get; set; }

        [XmlAttribute("visible")]
        public bool Visible { get; set; }

        [XmlIgnore]
        public bool VisibleSpecified { get; set; }

        [XmlAttribute("semanticError")]
        public string SemanticError { get; set; }

        [XmlAttribute("inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("stringLength")]
        public int StringLength { get; set; }

        [XmlIgnore]
        public bool StringLengthSpecified { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlIgnore]
        public bool WidthSpecified { get; set; }

        [XmlAttribute("imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute("resourceId")]
        public string ResourceId { get; set; }

        public ValidatorInfo Validator { get; set; }

        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        public string DataSource { get; set; }
    }

    [XmlRoot("UiLayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        public NavigationAreaInfo NavigationArea { get; set; }

        public ApplicationAreaInfo ApplicationArea { get; set; }
    }

    public class NavigationAreaInfo
    {
        [XmlElement("NavigationElement")]
        public List<NavigationElementInfo> NavigationElements { get; set; } = new List<NavigationElementInfo>();
    }

    public class NavigationElementInfo : NavigationAreaInfo
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("applicationViewId")]
        public string ApplicationViewId { get; set; }
    }

    public class ApplicationAreaInfo
    {
        [XmlAttribute("enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        [XmlElement("GenericView", typeof(GenericViewInfo))]
        [XmlElement("TabbedView", typeof(TabbedViewInfo))]
        public List<ViewLayoutInfo> ApplicationViews { get; set; } = new List<ViewLayoutInfo>();
    }

    public abstract class ViewLayoutInfo
    {
        [XmlAttribute("viewId")]
        public string ViewId { get; set; }
    }

    public class GenericViewInfo : ViewLayoutInfo
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("helpContextId")]
        public int HelpContextId { get; set; }

        [XmlAttribute("autoSizeLabelWidths")]
        public bool AutoSizeLabelWidths { get; set; }

        [XmlAttribute("layoutManager")]
        public string LayoutManager { get; set; } = "Absolute";

        [XmlAttribute("verticalDivider")]
        public int VerticalDivider { get; set; }

        [XmlElement("Text", typeof(FdtTextControlInfo))]
        [XmlElement("PackedAscii", typeof(FdtPackedAsciiControlInfo))]
        [XmlElement("IpAddress", typeof(FdtIpAddressControlInfo))]
        [XmlElement("ComboBox", typeof(FdtComboBoxControlInfo))]
        [XmlElement("Option", typeof(FdtOptionControlInfo))]
        [XmlElement("BitEnumerated", typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement("StaticText", typeof(FdtStaticTextControlInfo))]
        [XmlElement("Image", typeof(FdtImageControlInfo))]
        [XmlElement("Button", typeof(FdtButtonControlInfo))]
        [XmlElement("LedView", typeof(SELedViewXmlEntity))]
        [XmlElement("SlaveList", typeof(SESlaveListDataGridViewXmlEntity))]
        [XmlElement("SlaveListLegend", typeof(SESlaveListLegendXmlEntity))]
        [XmlElement("DiagnosisPropertyGrid", typeof(SEDiagnosisPropertyGridXmlEntity))]
        public List<FdtControlInfo> FdtControls { get; set; } = new List<FdtControlInfo>();
    }

    public class TabbedViewInfo : ViewLayoutInfo
    {
        [XmlAttribute("displayTabImage")]
        public bool DisplayTabImage { get; set; }

        [XmlElement("GenericView", typeof(GenericViewInfo))]
        [XmlElement("TabbedView", typeof(TabbedViewInfo))]
        public List<ViewLayoutInfo> TabbedViews { get; set; } = new List<ViewLayoutInfo>();
    }

    public abstract class FdtControlInfo
    {
        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("locationX")]
        public int LocationX { get; set; }

        [XmlAttribute("locationY")]
        public int LocationY { get; set; }

        [XmlAttribute("readOnly")]
        public bool ReadOnly { get; set; }
    }

    public class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("unit")]
        public string Unit { get; set; }
    }

    public class OverwriteSizeInfo
    {
        [XmlAttribute("controlHeight")]
        public int ControlHeight { get; set; }

        [XmlAttribute("controlWidth")]
        public int ControlWidth { get; set; }
    }

    public class OverwriteLabelLinesInfo
    {
        [XmlAttribute("labelLines")]
        public int LabelLines { get; set; }
    }

    /// <summary>
    /// A numeric range; a bound that is not given is open.
    /// </summary>
    public class ValidatorInfo
    {
        [XmlAttribute("min")]
        public double Min { get; set; }

        [XmlIgnore]
        public bool MinSpecified { get; set; }

        [XmlAttribute("max")]
        public double Max { get; set; }

        [XmlIgnore]
        public bool MaxSpecified { get; set; }
    }

    public class ChoiceInfo
    {
        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }
    }

    public class ChoiceCollectionInfo
    {
        [XmlElement("Choice")]
        public List<ChoiceInfo> Choices { get; set; } = new List<ChoiceInfo>();
    }

    public class BitEnumeratorInfo
    {
        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute("value")]
        public int Value { get; set; }
    }

    public class BitEnumeratorListInfo
    {
        [XmlElement("BitEnumerator")]
        public List<BitEnumeratorInfo> BitEnumerators { get; set; } = new List<BitEnumeratorInfo>();
    }

    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        [XmlAttribute("autoSize")]
        public bool AutoSize { get; set; }

        [XmlAttribute("stringLength")]
        public int StringLength { get; set; }

        public OverwriteSizeInfo OverwriteSize { get; set; }

        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        public ValidatorInfo Validator { get; set; }
    }

    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }

    public class FdtIpAddressControlInfo : FdtParameterControlInfo
    {
    }

    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {
        public OverwriteSizeInfo OverwriteSize { get; set; }

        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        public ChoiceCollectionInfo ChoiceCollection { get; set; }
    }

    public class FdtOptionControlInfo : FdtParameterControlInfo
    {
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        public ChoiceCollectionInfo ChoiceCollection { get; set; }
    }

    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        public ValidatorInfo Validator { get; set; }

        public BitEnumeratorListInfo BitEnumeratorList { get; set; } = new BitEnumeratorListInfo();
    }

    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        public OverwriteSizeInfo OverwriteSize { get; set; }

        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }

    public class FdtImageControlInfo : FdtControlInfo
    {
        [XmlAttribute("actionId")]
        public string ActionId { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlAttribute("imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute("resourceId")]
        public string ResourceId { get; set; }
    }

    public class FdtButtonControlInfo : FdtControlInfo
    {
        [XmlAttribute("actionId")]
        public string ActionId { get; set; }

        [XmlAttribute("tooltip")]
        public string Tooltip { get; set; }
    }
}
