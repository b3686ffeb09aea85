/*
 * Exercises ViewModelMapper and TextResources directly on view models, with no form shown. The
 * status test feeds DtmInfo records to the mapper and reads the status area back. The control data
 * test parses a nested layout and then view data through XmlEntityDeserializer, and finds the
 * control view models that were filled. The text test builds three TextResources over DTMs that
 * answer texts in different ways, and checks which source supplies each text number.
 */
using System.IO;
using System.Linq;
using CydaVel.DtmIntegration;
using CydaVel.DtmIntegration.Mapping;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using StubDtm;
using Xunit;
using ParameterState = SE.FXM.UtilityLib.ParameterState;

namespace CydaVel.Tests
{
    public class MappingTests
    {
        /// <summary>
        /// Sample DTM data kept in a dtm folder beside the test assembly; UiHost copies its files
        /// from the same path.
        /// </summary>
        private static string SampleFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(UiHost).Assembly.Location), "dtm"); }
        }

        /// <summary>
        /// A DTM that also answers texts through its private interface.
        /// </summary>
        private class PrivateTextsDtm : FolderDtm, IPrivateActiveXCommunication
        {
            public PrivateTextsDtm(string folder) : base(folder, TextWriter.Null)
            {
            }

            /// <summary>
            /// Answers UI_TEXT_55 itself and returns any other key with a ## prefix, which the text
            /// test expects to count as no answer.
            /// </summary>
            string IPrivateActiveXCommunication.GetNLSString(string key)
            {
                return key == "UI_TEXT_55" ? "Private close" : "##" + key;
            }
        }

        private class FailingTextsDtm : IDtm, IPrivateActiveXCommunication
        {
            /// <summary>
            /// Always throws, so the text test can check that a failing lookup is logged and the
            /// default text is used instead.
            /// </summary>
            public string GetNLSString(string key)
            {
                throw new IOException("no texts");
            }
        }

        /// <summary>
        /// Each row gives the DTM state and data set state, then the expected connection state, its
        /// text and the parameter state. For example, GoingOnline with ValidModified gives
        /// Connecting and BufferNotEqualDevice, Zombie gives Faulty shown as Disturbed, and a null
        /// data set state gives None.
        /// </summary>
        [Theory]
        [InlineData("Online", "AllDataLoaded", ConnectionState.Connected, "Connected", ParameterState.Dataset)]
        [InlineData("GoingOnline", "ValidModified", ConnectionState.Connecting, "Connecting", ParameterState.BufferNotEqualDevice)]
        [InlineData("GoingOffline", "InvalidModified", ConnectionState.Disconnecting, "Disconnecting", ParameterState.BufferOnly)]
        [InlineData("Zombie", "Default", ConnectionState.Faulty, "Disturbed", ParameterState.None)]
        [InlineData("Configured", null, ConnectionState.Disconnected, "Disconnected", ParameterState.None)]
        public void TheDtmStateSetsTheConnectionAndTheDataSetStateTheParameterState(
            string state, string dataSetState, ConnectionState connectionState, string text, ParameterState parameterState)
        {
            // StatusArea has to exist beforehand, because the assertions read the values the
            // mapper stores in it.
            var viewModel = new DtmUiViewModel { StatusArea = new StatusAreaViewModel() };
            var mapper = new ViewModelMapper(viewModel, new TextResources(new FolderDtm(SampleFolder, TextWriter.Null), null));

            mapper.MapDtmStatusInfo(new DtmInfo { State = state, DataSetState = dataSetState });

            Assert.Equal(connectionState, viewModel.StatusArea.ConnectionState);
            Assert.Equal(text, viewModel.StatusArea.ConnectionStateText);
            Assert.Equal(parameterState, viewModel.StatusArea.ParameterState);
        }

        [Fact]
        public void ControlDataFindsItsControlByTagInsideANestedTabAndDataForAnUnknownTagIsLeftOut()
        {
            var viewModel = new DtmUiViewModel();
            // No text resources are passed; mapping the layout and the control data works without
            // them.
            var mapper = new ViewModelMapper(viewModel, null);
            var reader = new XmlEntityDeserializer();
            // The layout puts tabbed view Inner inside tabbed view Outer, so the Speed control
            // sits two tab levels down, in view Deep.
            mapper.CreateApplicationAreaViewModel(reader.ReadUiLayoutDescriptionInfo(
                "<UiLayoutDescription><ApplicationArea><TabbedView viewId=\"Outer\"><GenericView viewId=\"First\" />"
                + "<TabbedView viewId=\"Inner\"><GenericView viewId=\"Deep\"><Text tag=\"Speed\" /><Text tag=\"Other\" /></GenericView></TabbedView>"
                + "</TabbedView></ApplicationArea></UiLayoutDescription>").ApplicationArea);

            // The Missing tag matches no control; it is expected to be skipped without stopping
            // the Speed entry that follows it.
            mapper.MapControlData(reader.ReadViewDataInfo(
                "<ViewData><ControlData tag=\"Missing\" value=\"1\" /><ControlData tag=\"Speed\" value=\"42\" unit=\"rpm\" /></ViewData>").ControlData);

            var outer = (TabbedApplicationViewViewModel)viewModel.ApplicationArea.ApplicationViews.Single();
            // Inner is the last of Outer's two views, and Deep is Inner's only view.
            var deep = (ApplicationViewViewModel)((TabbedApplicationViewViewModel)outer.ApplicationViews.Last()).ApplicationViews.Single();
            var speed = (TextControlViewModel)deep.Controls.First();
            Assert.Equal("42", speed.Value);
            Assert.Equal("rpm", speed.Unit);
            // Other received no data, so its value stays null.
            Assert.Null(((TextControlViewModel)deep.Controls.Last()).Value);
        }

        [Fact]
        public void TextsComeFromThePrivateInterfaceFirstThenFromTheDtmServicesElseFromTheDefaults()
        {
            var folder = Path.Combine(Path.GetTempPath(), "cydavel-texts");
            Directory.CreateDirectory(folder);
            // The services file defines 55 and 52 but not 53 or 12, so each assertion below shows
            // a different source.
            File.WriteAllText(Path.Combine(folder, "texts.txt"), "UI_TEXT_55=Services close\nUI_TEXT_52=Services cancel\n");
            var errors = new StringWriter();
            var logService = new LogService();
            var standardError = System.Console.Error;
            // Standard error is captured so the logged failure can be found; the finally block
            // restores it and deletes the folder.
            System.Console.SetError(errors);
            try
            {
                var privateTexts = new TextResources(new PrivateTextsDtm(folder), null);
                var serviceTexts = new TextResources(new FolderDtm(folder, TextWriter.Null), null);
                var failingTexts = new TextResources(new FailingTextsDtm(), logService);

                // With the private interface present, 55 comes from it. 52, which it answers with
                // ##, falls back to the default Cancel, not to the services file's entry.
                Assert.Equal(new[] { "Private close", "Cancel" }, new[] { privateTexts.TranslateText(55), privateTexts.TranslateText(52) });
                // Without the private interface, 55 comes from the services file, and 53, which
                // the file lacks, falls back to Apply.
                Assert.Equal(new[] { "Services close", "Apply" }, new[] { serviceTexts.TranslateText(55), serviceTexts.TranslateText(53) });
                // The throwing lookup yields the default Close and writes an error line to
                // standard error.
                Assert.Equal("Close", failingTexts.TranslateText(55));
                Assert.Contains("Error TextResources.TranslateText", errors.ToString());
                // For 12 the test expects the DTM's ##-marked answer itself rather than a default.
                Assert.Equal("##UI_TEXT_12", serviceTexts.TranslateText(12));
            }
            finally
            {
                System.Console.SetError(standardError);
                Directory.Delete(folder, true);
            }
        }
    }
}
