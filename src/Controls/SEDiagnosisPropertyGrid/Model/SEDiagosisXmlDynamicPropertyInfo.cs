/*
 * Describes one diagnosis value to a PropertyGrid as a PropertyDescriptor whose metadata and value
 * all live in the descriptor itself. SEDiagnosisXmlPropertyType creates one per AddProperties call
 * and returns it from GetProperties, and the grid then reads and writes the value through GetValue
 * and SetValue, which ignore the component they are given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace CydaVel.Controls.SEDiagnosisPropertyGrid.Model
{
    /// <summary>
    /// One diagnosis value of a group, holding the value itself.
    /// </summary>
    public class SEDiagosisXmlDynamicPropertyInfo : PropertyDescriptor
    {
        private readonly string _displayName;
        private readonly string _description;
        private readonly string _category;
        private readonly Type _propertyType;
        private readonly bool _isReadOnly;
        private readonly bool _isBrowsable;
        private readonly TypeConverter _converter;
        private readonly UITypeEditor _editor;
        private object _value;

        /// <summary>
        /// The base gets only the name and no attributes; display name, description, category,
        /// type, converter and editor are answered by the overrides below from these fields.
        /// </summary>
        public SEDiagosisXmlDynamicPropertyInfo(string name, object value, string displayName, string description, string category,
            Type propertyType, bool isReadOnly, bool isBrowsable, TypeConverter converter, UITypeEditor editor)
            : base(name, null)
        {
            _value = value;
            _displayName = displayName;
            _description = description;
            _category = category;
            _propertyType = propertyType;
            _isReadOnly = isReadOnly;
            _isBrowsable = isBrowsable;
            _converter = converter;
            _editor = editor;
        }

        /// <summary>
        /// Every descriptor names the group type as its component, whatever object the grid passes
        /// in.
        /// </summary>
        public override Type ComponentType
        {
            get { return typeof(SEDiagnosisXmlPropertyType); }
        }

        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public override bool IsBrowsable
        {
            get { return _isBrowsable; }
        }

        public override Type PropertyType
        {
            get { return _propertyType; }
        }

        public override string DisplayName
        {
            get { return _displayName; }
        }

        public override string Description
        {
            get { return _description; }
        }

        public override string Category
        {
            get { return _category; }
        }

        public override TypeConverter Converter
        {
            get { return _converter; }
        }

        /// <summary>
        /// These untyped accessors use the same field as the grid's overloads, so a value set
        /// through one is read back through the other.
        /// </summary>
        public object GetValue()
        {
            return _value;
        }

        public void SetValue(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Because the component is ignored, one descriptor added to two groups would show a single
        /// shared value in both.
        /// </summary>
        public override object GetValue(object component)
        {
            return _value;
        }

        public override void SetValue(object component, object value)
        {
            _value = value;
        }

        /// <summary>
        /// Only a request for a UITypeEditor gets the editor from construction, which may itself be
        /// null; any other editor base type gets null.
        /// </summary>
        public override object GetEditor(Type editorBaseType)
        {
            return editorBaseType == typeof(UITypeEditor) ? _editor : null;
        }

        /// <summary>
        /// With this false the grid offers no reset, and ResetValue does nothing if it is called
        /// anyway.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// False makes the grid draw the value in regular rather than bold text.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
