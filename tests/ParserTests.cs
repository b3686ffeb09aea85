/*
 * Calls the LED, slave list and diagnosis XML parsers directly on short documents. The diagnosis
 * tests build a tree of dynamic properties from a full document, then pass that tree back in with
 * a partial document. They check that named leaves change in place at any depth, that other leaves
 * stay as they were, and that a rejected partial document changes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using CydaVel.Controls.SEDiagnosisPropertyGrid.Model;
using CydaVel.Utilities;
using SE.FXM.UtilityLib.DiagonosisInteractionModel;
using Xunit;

namespace CydaVel.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// Bus is a group with its own value and two leaves with states 0 and 1; Temperature is a
        /// top-level leaf with no state.
        /// </summary>
        private const string FullDiagnosis = "<Diagnosis updateType=\"All\"><Parameter name=\"Bus\" value=\"Running\">"
            + "<Parameter name=\"ErrorCounter\" value=\"3\" state=\"0\" /><Parameter name=\"CycleCounter\" value=\"7\" state=\"1\" /></Parameter>"
            + "<Parameter name=\"Temperature\" value=\"41\" /></Diagnosis>";

        /// <summary>
        /// Looks up a child by name in a group's property collection.
        /// </summary>
        private static SEDiagosisXmlDynamicPropertyInfo Property(SEDiagnosisXmlPropertyType group, string name)
        {
            return (SEDiagosisXmlDynamicPropertyInfo)group.GetProperties()[name];
        }

        /// <summary>
        /// A leaf's value is a DiagnosisParameterState that holds both its value and its state.
        /// </summary>
        private static DiagnosisParameterState Leaf(SEDiagnosisXmlPropertyType group, string name)
        {
            return (DiagnosisParameterState)Property(group, name).GetValue();
        }

        [Fact]
        public void LedParserReadsNumberStateAndLabelOfEachLedInOrder()
        {
            var leds = LedXmlParser.GetLedInformationFromXml("<Leds><Led no=\"5\" state=\"3\" label=\"IO\" /><Led no=\"4\" state=\"0\" label=\"BS\" /></Leds>");

            // LEDs keep document order; each is rendered as number, state and label.
            Assert.Equal(new[] { "5:3:IO", "4:0:BS" }, leds.Select(led => led.LedNo + ":" + led.LedState + ":" + led.LedLabel));
            // A Led without a state attribute makes the parser throw NullReferenceException.
            Assert.Throws<NullReferenceException>(() => LedXmlParser.GetLedInformationFromXml("<Leds><Led no=\"5\" label=\"IO\" /></Leds>"));
        }

        [Fact]
        public void SlaveListParserReadsIdStateAndTooltipAndRejectsANonNumericState()
        {
            var slaves = SlaveLivelistXmlParser.GetSlaveLivelistInformationFromXml("<Slaves><Slave id=\"3\" state=\"2\" tooltip=\"stopped\" /></Slaves>");

            Assert.Equal(3, slaves.Single().Id);
            // A numeric state is parsed into a DeviceStates value; the last line shows that a
            // non-numeric state throws FormatException.
            Assert.Equal(DeviceStateInformation.DeviceStates.Inactive, slaves.Single().DeviceState);
            Assert.Equal("stopped", slaves.Single().DeviceTooptip);
            Assert.Throws<FormatException>(() => SlaveLivelistXmlParser.GetSlaveLivelistInformationFromXml("<Slaves><Slave id=\"3\" state=\"x\" tooltip=\"\" /></Slaves>"));
        }

        [Fact]
        public void AFullDocumentBuildsGroupsShowingTheirValueAndLeavesMarkedByState()
        {
            var root = DiagnosisXmlParser.GetDynamicObjectFromXml(FullDiagnosis, null);

            var bus = Property(root, "Bus");
            // A group's converter shows the group's own value and reports that it has properties,
            // so the grid can expand it.
            Assert.Equal("Running", bus.Converter.ConvertToString(bus.GetValue()));
            Assert.True(bus.Converter.GetPropertiesSupported());
            var busGroup = (SEDiagnosisXmlPropertyType)bus.GetValue();
            // Per these assertions, state 0 reads as Insecure and state 1 as Normal.
            Assert.Equal(ParameterState.Insecure, Leaf(busGroup, "ErrorCounter").State);
            Assert.Equal(ParameterState.Normal, Leaf(busGroup, "CycleCounter").State);
            Assert.Equal("3", Property(busGroup, "ErrorCounter").Converter.ConvertToString(Leaf(busGroup, "ErrorCounter")));
            // Only the Insecure leaf's editor paints a value in the grid.
            Assert.True(((UITypeEditor)Property(busGroup, "ErrorCounter").GetEditor(typeof(UITypeEditor))).GetPaintValueSupported());
            Assert.False(((UITypeEditor)Property(busGroup, "CycleCounter").GetEditor(typeof(UITypeEditor))).GetPaintValueSupported());
        }

        [Fact]
        public void ALeafWithoutStateIsInsecure()
        {
            var root = DiagnosisXmlParser.GetDynamicObjectFromXml(FullDiagnosis, null);

            // A leaf with no state attribute gets Insecure, the same as state 0.
            Assert.Equal(ParameterState.Insecure, Leaf(root, "Temperature").State);
        }

        [Fact]
        public void APartialDocumentChangesTheNamedLeavesAtAnyDepthAndKeepsTheRest()
        {
            var original = DiagnosisXmlParser.GetDynamicObjectFromXml(FullDiagnosis, null);
            var busGroup = Property(original, "Bus").GetValue();

            // A partial document names leaves without their groups; ErrorCounter has to be found
            // inside Bus.
            var updated = DiagnosisXmlParser.GetDynamicObjectFromXml(
                "<Diagnosis updateType=\"Partial\"><Parameter name=\"ErrorCounter\" value=\"4\" state=\"1\" /><Parameter name=\"Temperature\" value=\"44\" state=\"0\" /></Diagnosis>", original);

            // The Bus group object is updated in place, not replaced.
            Assert.Same(busGroup, Property(updated, "Bus").GetValue());
            Assert.Equal("4", Leaf((SEDiagnosisXmlPropertyType)busGroup, "ErrorCounter").Value);
            Assert.Equal(ParameterState.Normal, Leaf((SEDiagnosisXmlPropertyType)busGroup, "ErrorCounter").State);
            // CycleCounter, which the update does not name, keeps its value 7.
            Assert.Equal("7", Leaf((SEDiagnosisXmlPropertyType)busGroup, "CycleCounter").Value);
            Assert.Equal("44", Leaf(updated, "Temperature").Value);
        }

        [Fact]
        public void APartialDocumentNamingAValueTwiceFailsAsAWhole()
        {
            var original = DiagnosisXmlParser.GetDynamicObjectFromXml(FullDiagnosis, null);

            // Naming Temperature twice throws ArgumentException.
            Assert.Throws<ArgumentException>(() => DiagnosisXmlParser.GetDynamicObjectFromXml(
                "<Diagnosis updateType=\"Partial\"><Parameter name=\"Temperature\" value=\"1\" state=\"1\" /><Parameter name=\"Temperature\" value=\"2\" state=\"1\" /></Diagnosis>", original));
            // The original tree still holds 41, so no part of the failed update was applied.
            Assert.Equal("41", Leaf(original, "Temperature").Value);
        }
    }
}
