/*
 * Parses diagnosis XML into the property tree shown by the diagnosis property grid. The first
 * node's updateType attribute picks the path. "All" rebuilds the whole tree from the XML,
 * recursing into nested elements, while any other value collects name, value and state entries and
 * writes them into the tree passed in. In both paths, a state of "0" means insecure and any other
 * value means normal.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.DiagnosisSummary;
using CydaVel.Controls.SEDiagnosisPropertyGrid.Model;

namespace CydaVel.Utilities
{
    public class DiagnosisXmlParser
    {
        public static SEDiagnosisXmlPropertyType GetDynamicObjectFromXml(string xmlInfo,
            SEDiagnosisXmlPropertyType originalDiagnosisXmlPropertyType)
        {
            var doc = new XmlDocument();
            // With a null resolver, external resources such as DTDs or entities referenced by the
            // XML are not fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(xmlInfo);
            var xmlNode = doc.FirstChild;
            // The attribute indexer returns null for a missing attribute, so XML without
            // updateType, or a child without name, value or state in the partial path, throws
            // NullReferenceException.
            var updateType = xmlNode.Attributes["updateType"].InnerText;
            if (updateType == "All")
            {
                return UpdateAllParameters(xmlNode,"");
            }
            var parametersToUpdate = new Hashtable();
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                var paramName = node.Attributes["name"].InnerText;
                var paramValue = node.Attributes["value"].InnerText;
                var state = node.Attributes["state"].InnerText == "0"
                    ? ParameterState.Insecure
                    : ParameterState.Normal;
                var diagnosisParameterState = new DiagnosisParameterState
                {
                    State = state,
                    Value = paramValue
                };
                // Hashtable.Add throws ArgumentException if two children share a name.
                parametersToUpdate.Add(paramName, diagnosisParameterState);
            }
            return UpdateSpecificParameters(parametersToUpdate, originalDiagnosisXmlPropertyType);
        }

        /// <summary>
        /// Matches leaf properties by name at every nesting level, so one entry updates all leaves
        /// with that name. Nested groups change only through SetValue on their own properties,
        /// since the recursive call's return value is not used. Only top-level properties are added
        /// to the new container.
        /// </summary>
        private static SEDiagnosisXmlPropertyType UpdateSpecificParameters(Hashtable parametersToUpdate,
            SEDiagnosisXmlPropertyType originalDiagnosisXmlPropertyType)
        {
            var updatedSeDiagnosisXmlPropertyType = new SEDiagnosisXmlPropertyType();
            foreach (SEDiagosisXmlDynamicPropertyInfo property in originalDiagnosisXmlPropertyType.GetProperties())
            {
                if (property.GetValue() is SEDiagnosisXmlPropertyType)
                {
                    UpdateSpecificParameters(parametersToUpdate, property.GetValue() as SEDiagnosisXmlPropertyType);
                }
                else
                {
                    if (parametersToUpdate.Contains(property.Name))
                    {
                        var newValue = parametersToUpdate[property.Name];
                        property.SetValue(newValue);
                    }
                }
                updatedSeDiagnosisXmlPropertyType.GetProperties().Add(property);
            }
            return updatedSeDiagnosisXmlPropertyType;
        }

        private static SEDiagnosisXmlPropertyType UpdateAllParameters(XmlNode xmlNode, string displayValue)
        {
            var updatedSeDiagnosisXmlPropertyType = new SEDiagnosisXmlPropertyType();
            // Example: a root with updateType "All" and one child with name "Temp", value "21" and
            // state "1" yields one leaf, Temp, holding "21" in Normal state.
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = xmlNode.ChildNodes[i];
                // Non-element children such as text or comments have null Attributes and are
                // skipped.
                if (childNode.Attributes != null)
                {
                    var paramName = childNode.Attributes["name"].InnerText;
                    var paramValue = childNode.Attributes["value"].InnerText;
                    // Any child node, text included, turns this element into a nested group. The
                    // element's own value is passed down as the display value for its children.
                    if (childNode.ChildNodes.Count > 0)
                    {
                        updatedSeDiagnosisXmlPropertyType.AddProperties(displayValue, paramName, UpdateAllParameters(childNode, paramValue), paramName, 
                            "", "", typeof (SEDiagnosisXmlPropertyType), true, true, new SEDiagosisTypeConverter(), null);
                    }
                    else
                    {
                        // A leaf without a state attribute counts as insecure, and in that case
                        // its editor is created with true.
                        var state = ParameterState.Insecure;
                        if (childNode.Attributes["state"] != null)
                        {
                            state = childNode.Attributes["state"].InnerText == "0"
                            ? ParameterState.Insecure
                            : ParameterState.Normal;
                        }
                        var diagnosisParameterState = new DiagnosisParameterState
                        {
                            State = state,
                            Value = paramValue,
                        };
                        updatedSeDiagnosisXmlPropertyType.AddProperties(displayValue, paramName, diagnosisParameterState, paramName,
                            "", "", typeof (string), true, true, new TypeConverter(), new DiagnosisParameterEditor(state == ParameterState.Insecure));
                    }
                }
            }
            return updatedSeDiagnosisXmlPropertyType;
        }
    }
}
