using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid.Model
{
    /// <summary>
    /// A group of diagnosis values that a PropertyGrid shows as properties. DisplayValue is the
    /// group's own value, shown when the group is collapsed.
    /// </summary>
    public class SEDiagnosisXmlPropertyType : CustomTypeDescriptor
    {
        private readonly PropertyDescriptorCollection _properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

        public string DisplayValue { get; private set; }

        public void AddProperties(string displayValue, string name, object value, string displayName, string description,
            string category, Type propertyType, bool isReadOnly, bool isBrowsable, TypeConverter converter, UITypeEditor editor)
        {
            DisplayValue = displayValue;
            _properties.Add(new SEDiagosisXmlDynamicPropertyInfo(name, value, displayName, description, category,
                propertyType, isReadOnly, isBrowsable, converter, editor));
        }

        /// <summary>
        /// The live collection: what is added to it is a property of this group.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            return _properties;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return _properties;
        }
    }
}
