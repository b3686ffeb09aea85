using System.Collections.Generic;
using System.Xml;
using CydaVel.Controls.SELedView.Model;

namespace CydaVel.Utilities
{
    public class LedXmlParser
    {
        public static List<LedInformation> GetLedInformationFromXml(string xmlLedInformation)
        {
            List<LedInformation> _LedInformationList = new List<LedInformation>();
            //LED XML Parser
            XmlDocument prodLedInformationXML = new XmlDocument();
            // No resolver, so external entities and DTDs referenced by the XML are not fetched.
            prodLedInformationXML.XmlResolver = null;
            prodLedInformationXML.LoadXml(xmlLedInformation);
            XmlElement prodLedInformationList = prodLedInformationXML.DocumentElement;
            // Every child must be an element; a comment or text node between LEDs fails the cast.
            foreach (XmlElement prodLedInformation in prodLedInformationList.ChildNodes)
            {
                // Each LED must carry "no", "state" and "label"; a missing attribute or
                // non-numeric value throws.
                int ledNo = int.Parse(prodLedInformation.Attributes["no"].InnerText);
                int ledState = int.Parse(prodLedInformation.Attributes["state"].InnerText);
                string ledLabel = prodLedInformation.Attributes["label"].InnerText;
                LedInformation ledInformation = new LedInformation
                {
                    LedNo = ledNo,
                    LedState = ledState,
                    LedLabel = ledLabel
                };
                _LedInformationList.Add(ledInformation);
            }
            return _LedInformationList;
        }
    }
}
