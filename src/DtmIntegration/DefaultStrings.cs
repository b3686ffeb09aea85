/*
 * Supplies built-in English texts for status bar entries, tooltips, validation messages, user
 * roles and dialog buttons, looked up by integer id. The constructor fills a per-instance
 * dictionary once, and GetString only reads from it. When no text is registered for an id,
 * GetString falls back to a visible placeholder built from that id. Adding a text means adding a
 * constant and a matching Add call with a value no other constant uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydaVel.DtmIntegration
{
    /// <summary>
    /// Not static, so each instance builds its own dictionary in the constructor.
    /// </summary>
    class DefaultStrings
    {
        /// <summary>
        /// Ids are not contiguous: 2 and 12 have no constant or text, so GetString returns
        /// "##UI_TEXT_2" and "##UI_TEXT_12" for them.
        /// </summary>
        public const Int32 SB_TEXT_CONNECTED = 0;
        public const Int32 SB_TEXT_DISCONNECTED = 1;
        public const Int32 SB_TIPTEXT_VALIDMODIFIED = 3;
        public const Int32 SB_TIPTEXT_INVALIDMODIFIED = 4;
        public const Int32 SB_TIPTEXT_ALLDATALOADED = 5;
        public const Int32 SB_TIPTEXT_DEFAULT = 6;
        public const Int32 SB_TIPTEXT_COMMUNICATING = 7;
        public const Int32 SB_TEXT_DATASET = 8;
        public const Int32 SB_TEXT_DATASET_LOCKED = 9;
        public const Int32 SB_TEXT_DEVICE = 10;
        public const Int32 SB_TEXT_DEVICE_LOCKED = 11;
        public const Int32 SB_TIPTEXT_FAILURE = 13;
        public const Int32 SB_TIPTEXT_FUNCTIONAL_CHECK = 14;
        public const Int32 SB_TIPTEXT_OFF_SPECIFICATION = 15;
        public const Int32 SB_TIPTEXT_MAINTENANCE_REQUIRED = 16;
        public const Int32 SB_TIPTEXT_OK = 17;
        public const Int32 SB_TIPTEXT_DIAGNOSIS_DEACTIVATED = 18;
        public const Int32 VALIDATION_UNKNOWN = 19;
        public const Int32 VALIDATION_OUT_OF_NUMERIC_RANGE = 20;
        public const Int32 VALIDATION_OUT_OF_STRINGLENTH_RANGE = 21;
        public const Int32 VALIDATION_INVALID_INTEGER_FORMAT = 22;
        public const Int32 VALIDATION_INVALID_DOUBLE_FORMAT = 23;
        public const Int32 VALIDATION_INVALID_STEP = 24;
        public const Int32 SB_TIPTEXT_MODIFIED_IN_DEVICE = 25;
        public const Int32 SB_TIPTEXT_DIRECT_MODE = 26;
        public const Int32 TB_ACTION_DISABLED = 27;
        public const Int32 ICON_TOOLTIP_INSECUREVALUE = 28;
        public const Int32 ICON_TOOLTIP_DYNAMICVALUE = 29;
        public const Int32 ICON_TOOLTIP_VALIDMODIFIED = 30;
        public const Int32 POPUP_COLLAPSE_ALL = 31;
        public const Int32 POPUP_EXPAND_ALL = 32;
        public const Int32 SB_TEXT_DEVICE_DATASET = 33;
        public const Int32 SB_TEXT_DEVICE_DATASET_LOCKED = 34;
        public const Int32 ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE = 35;
        public const Int32 ICON_TOOLTIP_PARAMSTATE_DATASETVALUE = 36;
        public const Int32 ICON_TOOLTIP_PARAMSTATE_INSECUREVALUE = 37;
        public const Int32 ICON_TOOLTIP_PARAMSTATE_DYNAMICVALUE = 38;
        public const Int32 ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED = 39;
        public const Int32 ICON_TOOLTIP_INSTANCESTATE_NOT_ALLDATALOADED = 40;
        public const Int32 SB_TEXT_CONNECTING = 41;
        public const Int32 SB_TEXT_DISCONNECTING = 42;

        public const int SB_TEXT_STANDBY = 43;
        public const int SB_TEXT_DISTURBED = 44;

        public const int SB_TEXT_OBSERVER = 45;
        public const int SB_TEXT_OPERATOR = 46;
        public const int SB_TEXT_MAINTENANCE = 47;
        public const int SB_TEXT_PLANNING_ENGINEER = 48;
        public const int SB_TEXT_ADMINISTRATOR = 49;
        public const int SB_TEXT_OEM_SERVICE = 50;

        public const int BTN_TEXT_OK = 51;
        public const int BTN_TEXT_CANCEL = 52;
        public const int BTN_TEXT_APPLY = 53;
        public const int BTN_TEXT_DISCARD = 54;
        public const int BTN_TEXT_CLOSE = 55;

        /// <summary>
        /// TEXT_ID_USER has no entry in LoadDefaultStrings, so GetString(100) returns the
        /// placeholder "##UI_TEXT_100".
        /// </summary>
        public const int TEXT_ID_USER = 100;

        /// <summary>
        /// Keyed by the constants above. It is filled once in the constructor and only read
        /// afterwards, so each instance holds its own copy of every text.
        /// </summary>
        readonly Dictionary<int, string> _defaultStrings;

        /// <summary>
        /// The dictionary must exist before LoadDefaultStrings runs, since that method reads Count
        /// and calls Add on it.
        /// </summary>
        public DefaultStrings()
        {
            _defaultStrings = new Dictionary<int, string>();
            LoadDefaultStrings();
        }

        /// <summary>
        /// Returns the registered text for id, or "##UI_TEXT_" followed by the id when none is
        /// registered, so a missing text shows on screen instead of throwing. For example,
        /// GetString(0) gives "Connected" and GetString(2) gives "##UI_TEXT_2".
        /// </summary>
        public string GetString(int id)
        {
            if (_defaultStrings.ContainsKey(id))
            {
                return _defaultStrings[id];
            }
            return string.Format("##UI_TEXT_{0}", id);
        }

        /// <summary>
        /// Registers every default text. Dictionary.Add throws ArgumentException on a repeated key,
        /// so every constant used here must have a distinct value.
        /// </summary>
        private void LoadDefaultStrings()
        {
            // Makes a repeated call a no-op; without it a second call would throw the
            // duplicate-key exception on the first Add.
            if (_defaultStrings.Count > 0)
            {
                return;
            }

            // Entries are added in id order, but lookup does not depend on that order.
            _defaultStrings.Add(SB_TEXT_CONNECTED, "Connected");
            _defaultStrings.Add(SB_TEXT_DISCONNECTED, "Disconnected");
            _defaultStrings.Add(SB_TIPTEXT_VALIDMODIFIED, "Data set is valid modified.");
            _defaultStrings.Add(SB_TIPTEXT_INVALIDMODIFIED, "Data set is invalid modified.");
            _defaultStrings.Add(SB_TIPTEXT_ALLDATALOADED, "All data is loaded");
            _defaultStrings.Add(SB_TIPTEXT_DEFAULT, "Default");
            _defaultStrings.Add(SB_TIPTEXT_COMMUNICATING, "Communication with device is in progress");
            _defaultStrings.Add(SB_TEXT_DATASET, "Data set");
            _defaultStrings.Add(SB_TEXT_DATASET_LOCKED, "Data set locked");
            _defaultStrings.Add(SB_TEXT_DEVICE, "Device");
            _defaultStrings.Add(SB_TEXT_DEVICE_LOCKED, "Device locked");
            _defaultStrings.Add(SB_TIPTEXT_FAILURE, "Failure");
            _defaultStrings.Add(SB_TIPTEXT_FUNCTIONAL_CHECK, "Functional check");
            _defaultStrings.Add(SB_TIPTEXT_OFF_SPECIFICATION, "Off specification");
            _defaultStrings.Add(SB_TIPTEXT_MAINTENANCE_REQUIRED, "Maintenance required");
            _defaultStrings.Add(SB_TIPTEXT_OK, "OK");
            _defaultStrings.Add(SB_TIPTEXT_DIAGNOSIS_DEACTIVATED, "Diagnosis deactivated");
            _defaultStrings.Add(VALIDATION_UNKNOWN, "Unknown validation error");
            // The {min}, {max} and {step} tokens are stored literally; nothing in this class
            // substitutes them, so GetString returns them unchanged.
            _defaultStrings.Add(VALIDATION_OUT_OF_NUMERIC_RANGE, "Numeric value must be within {min} and {max}");
            _defaultStrings.Add(VALIDATION_OUT_OF_STRINGLENTH_RANGE, "String length must be within {min} and {max}");
            _defaultStrings.Add(VALIDATION_INVALID_INTEGER_FORMAT, "Input is not a valid whole number");
            _defaultStrings.Add(VALIDATION_INVALID_DOUBLE_FORMAT, "Input is not a valid floating number");
            _defaultStrings.Add(VALIDATION_INVALID_STEP, "Input value must be divisible by {step}");
            _defaultStrings.Add(SB_TIPTEXT_MODIFIED_IN_DEVICE, "Data modified in device");
            _defaultStrings.Add(SB_TIPTEXT_DIRECT_MODE, "Direct mode");
            _defaultStrings.Add(TB_ACTION_DISABLED, "This button is currently disabled.");
            _defaultStrings.Add(ICON_TOOLTIP_INSECUREVALUE, "Value is not available.");
            _defaultStrings.Add(ICON_TOOLTIP_DYNAMICVALUE, "This value is read from device periodically.");
            _defaultStrings.Add(ICON_TOOLTIP_VALIDMODIFIED, "This value is modified.");
            _defaultStrings.Add(POPUP_COLLAPSE_ALL, "Collapse");
            _defaultStrings.Add(POPUP_EXPAND_ALL, "Expand");
            _defaultStrings.Add(SB_TEXT_DEVICE_DATASET, "Device/Data set");
            _defaultStrings.Add(SB_TEXT_DEVICE_DATASET_LOCKED, "Device/Data set locked");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE, "Invalid modified");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_DATASETVALUE, "Data set value");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_INSECUREVALUE, "Insecure value");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_DYNAMICVALUE, "Cyclic refresh");
            _defaultStrings.Add(ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED, "Modified");
            // Apart from the three validation messages above, none of these texts carries
            // placeholder tokens.
            _defaultStrings.Add(ICON_TOOLTIP_INSTANCESTATE_NOT_ALLDATALOADED, "Instance data set not equal device data set");
            _defaultStrings.Add(SB_TEXT_CONNECTING, "Connecting");
            _defaultStrings.Add(SB_TEXT_DISCONNECTING, "Disconnecting");

            _defaultStrings.Add(SB_TEXT_STANDBY, "Stand by");
            _defaultStrings.Add(SB_TEXT_DISTURBED, "Disturbed");

            _defaultStrings.Add(SB_TEXT_OBSERVER, "Observer");
            _defaultStrings.Add(SB_TEXT_OPERATOR, "Operator");
            _defaultStrings.Add(SB_TEXT_MAINTENANCE, "Maintenance personnel");
            _defaultStrings.Add(SB_TEXT_PLANNING_ENGINEER, "Planning Engineer");
            _defaultStrings.Add(SB_TEXT_ADMINISTRATOR, "Administrator");
            _defaultStrings.Add(SB_TEXT_OEM_SERVICE, "OEM Service");

            // Button captions use ids 51 to 55. "OK" is a separate entry here from SB_TIPTEXT_OK,
            // so changing one does not change the other.
            _defaultStrings.Add(BTN_TEXT_OK, "OK");
            _defaultStrings.Add(BTN_TEXT_CANCEL, "Cancel");
            _defaultStrings.Add(BTN_TEXT_APPLY, "Apply");
            _defaultStrings.Add(BTN_TEXT_DISCARD, "Discard");
            _defaultStrings.Add(BTN_TEXT_CLOSE, "Close");
        }
    }
}
