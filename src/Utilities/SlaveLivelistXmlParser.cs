/*
 * Parses a slave live-list XML string into a list of DeviceStateInformation, one entry per child
 * element of the root.
 */
using SE.FXM.UtilityLib.DiagonosisInteractionModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CydaVel.Utilities
{
    public class SlaveLivelistXmlParser
    {
        public static List<DeviceStateInformation> GetSlaveLivelistInformationFromXml(string xmlSlaveLivelist)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlSlaveLivelist);

            XmlElement xmlElement = xmlDoc.DocumentElement;

            // Every child node must be an element with id, state and tooltip attributes. A comment
            // node fails the Cast, a missing attribute throws NullReferenceException, and
            // int.Parse throws on non-numeric text. Example: id="3" state="1" gives Id 3 and a
            // DeviceState cast from 1, with no range check.
            return xmlElement.ChildNodes.Cast<XmlElement>()
                .Select(childElement => new DeviceStateInformation
                {
                    Id = int.Parse(childElement.Attributes["id"].InnerText),
                    DeviceState = (DeviceStateInformation.DeviceStates)int.Parse(childElement.Attributes["state"].InnerText),
                    DeviceTooptip = childElement.Attributes["tooltip"].InnerText
                })
                .ToList();
        }
    }
}
