/*
 * Type converter that lets a property grid show an SEDiagnosisXmlPropertyType as one line of text
 * while the value stays expandable.
 */
using SE.FXM.UtilityLib.XmlEntities.FdtControls;
using System;
using System.ComponentModel;
using CydaVel.Controls.SEDiagnosisPropertyGrid.Model;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid.Model
{
    public class SEDiagosisTypeConverter : ExpandableObjectConverter
    {
        #region Public Methods and Operators

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {

            // Only conversion of an SEDiagnosisXmlPropertyType to string is handled here, and it
            // returns DisplayValue. Every other pair of value and target type goes to
            // ExpandableObjectConverter.
            if ((destType == typeof(string)) && (value is SEDiagnosisXmlPropertyType))
            {
                SEDiagnosisXmlPropertyType simpleType = value as SEDiagnosisXmlPropertyType;

                return simpleType.DisplayValue;
            }
            return base.ConvertTo(context, culture, value, destType);
        }

        #endregion
    }
}
