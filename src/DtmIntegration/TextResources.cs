/*
 * Looks up user-interface text for a numeric id through whichever NLS string service the DTM
 * object offers, and falls back to built-in default strings. The constructor probes the DTM for
 * two optional interfaces once. TranslateText prefers the private ActiveX interface, logs and
 * swallows any exception, and uses DefaultStrings when no real text came back.
 */
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using LogLevel = MmSoftware.DtmManager.DtmUi.ViewModel.LogLevel;

namespace CydaVel.DtmIntegration
{
    internal class TextResources
    {
        #region Private Fields

        private readonly IPrivateActiveXCommunication _privateActiveXCommunication;
        private readonly IDTMBaseServices _dtmBaseServices;
        private readonly DefaultStrings _defaultStrings;
        private readonly MmSoftware.DtmManager.DtmUi.ViewModel.ILogService _logService;

        #endregion

        #region Constructors

        public TextResources(IDtm dtm, MmSoftware.DtmManager.DtmUi.ViewModel.ILogService logService)
        {
            if (dtm == null)
            {
                throw new System.ArgumentNullException("DTM");
            }

            // Either cast may yield null; TranslateText checks both and still works when neither
            // is available.
            _privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            _dtmBaseServices = dtm as IDTMBaseServices;
            _defaultStrings = new DefaultStrings();
            _logService = logService;
        }

        #endregion

        public string TranslateText(int id)
        {
            // Example: id 42 gives the key UI_TEXT_42 and the sentinel ##UI_TEXT_42. The sentinel
            // stays in text if no service is called or if the call throws.
            var stringKey = string.Format("UI_TEXT_{0}", id);
            var invalidKeyString = string.Format("##{0}", stringKey);

            string text = invalidKeyString;

            try
            {
                if (_privateActiveXCommunication != null)
                {
                    text = _privateActiveXCommunication.GetNLSString(stringKey);
                }
                else if (_dtmBaseServices != null)
                {
                    text = _dtmBaseServices.GetNLSString(stringKey);
                }
            }
            catch (System.Exception ex)
            {
                if (_logService != null)
                {
                    _logService.LogMessage(LogLevel.Error, "TextResources.TranslateText", ex.ToString());
                }
            }

            // Only the sentinel triggers the fallback, so a null or empty string returned by a
            // service is passed back unchanged.
            if (text == invalidKeyString)
            {
                text = _defaultStrings.GetString(id);
            }

            return text;
        }
    }
}
