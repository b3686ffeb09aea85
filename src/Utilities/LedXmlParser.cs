/*
 * Parses an LED XML string into a list of LedInformation, one entry per child element of the root,
 * in document order. Each entry reads the "no", "state" and "label" attributes. Empty or malformed
 * XML makes LoadXml throw XmlException.
 */
using System.Collections.Generic;
using System.Xml;
using CydaVel.Controls.SELedView.Model;

namespace CydaVel.Utilities
{
    public class LedXmlParser
    {
        public static List<LedInformation> GetLedInformationFromXml(string xmlLedInformation)
        {
            List<LedInformation> ledInformationList = new List<LedInformation>();
            //LED XML Parser
            XmlDocument ledXmlDocument = new XmlDocument();
            // With no resolver, external references in the document are not fetched.
            ledXmlDocument.XmlResolver = null;
            ledXmlDocument.LoadXml(xmlLedInformation);
            XmlElement ledListElement = ledXmlDocument.DocumentElement;
            // Every child node of the root must be an element; a comment there fails the cast.
            foreach (XmlElement ledElement in ledListElement.ChildNodes)
            {
                // A missing attribute throws NullReferenceException and non-numeric text throws
                // FormatException. For example, <led no="5" state="2" label="X"/> gives LedNo 5
                // and LedState 2.
                int ledNo = int.Parse(ledElement.Attributes["no"].InnerText);
                int ledState = int.Parse(ledElement.Attributes["state"].InnerText);
                string ledLabel = ledElement.Attributes["label"].InnerText;
                LedInformation ledInformation = new LedInformation
                {
                    LedNo = ledNo,
                    LedState = ledState,
                    LedLabel = ledLabel
                };
                ledInformationList.Add(ledInformation);
            }
            return ledInformationList;
        }
    }
}
