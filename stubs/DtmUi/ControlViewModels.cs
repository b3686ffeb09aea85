// Stand-in for the DTM UI framework's control view models (MmSoftware.DtmManager.DtmUi.ViewModel):
// plain properties; a parameter's value is set through ApplyValueFromString, which checks it with the
// validator and raises PropertyChanged("Value").
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    public interface IValidator
    {
        bool Validate(string value);
    }

    /// <summary>
    /// Accepts a number between the bounds that are given.
    /// </summary>
    public class RangeValidator : IValidator
    {
        private readonly double? _min;
        private readonly double? _max;

        public RangeValidator(double? min, double? max)
        {
            _min = min;
            _max = max;
        }

        public bool Validate(string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && !(number < _min) && !(number > _max);
        }
    }

    public class ControlViewModel : ViewModelElement
    {
        public string Tag { get; set; }

        public string Label { get; set; }

        public int LocationX { get; set; }

        public int LocationY { get; set; }

        public bool ReadOnly { get; set; }
    }

    public class ParameterControlViewModel : ControlViewModel
    {
        private string _value;

        public ParameterControlViewModel()
        {
            Valid = true;
        }

        public string Value
        {
            get { return _value; }
        }

        public bool Valid { get; private set; }

        public IValidator Validator { get; set; }

        public bool EnableIconTooltip { get; set; }

        public string Unit { get; set; }

        public string Tooltip { get; set; }

        public bool Modified { get; set; }

        public bool Refreshing { get; set; }

        public bool Available { get; set; }

        public bool Visible { get; set; }

        public string SemanticError { get; set; }

        public void ApplyValueFromString(string value)
        {
            Valid = Validator == null || Validator.Validate(value);
            _value = value;
            OnPropertyChanged("Value");
        }

        public string ConvertValueToString()
        {
            return _value;
        }
    }

    public class TextControlViewModel : ParameterControlViewModel
    {
        public int StringLength { get; set; }

        public bool AutoSize { get; set; }

        public int ControlHeight { get; set; }

        public int ControlWidth { get; set; }

        public int LabelLines { get; set; }
    }

    public class PackedAsciiControlViewModel : TextControlViewModel
    {
    }

    public class IpAddressControlViewModel : ParameterControlViewModel
    {
    }

    public class ChoiceViewModel
    {
        public string Caption { get; set; }

        public string Tag { get; set; }
    }

    public class ComboBoxControlViewModel : ParameterControlViewModel
    {
        public int ControlWidth { get; set; }

        public int LabelLines { get; set; }

        public List<ChoiceViewModel> Choices { get; private set; }

        public void SetChoices(List<ChoiceViewModel> choices)
        {
            Choices = choices;
        }
    }

    public class OptionControlViewModel : ParameterControlViewModel
    {
        public int LabelLines { get; set; }

        public List<ChoiceViewModel> Choices { get; private set; }

        public void SetChoices(List<ChoiceViewModel> choices)
        {
            Choices = choices;
        }
    }

    public class BitEnumeratorViewModel
    {
        public string Label { get; set; }

        public string Tooltip { get; set; }

        public int Value { get; set; }
    }

    public class BitEnumeratedControlViewModel : ParameterControlViewModel
    {
        public int LabelLines { get; set; }

        public List<BitEnumeratorViewModel> BitEnumerators { get; private set; }

        public void SetBitEnumerators(List<BitEnumeratorViewModel> bitEnumerators)
        {
            BitEnumerators = bitEnumerators;
        }
    }

    public class StaticTextControlViewModel : ControlViewModel
    {
        public int ControlHeight { get; set; }

        public int ControlWidth { get; set; }

        public int LabelLines { get; set; }
    }

    public class CaptionControlViewModel : ControlViewModel
    {
    }

    /// <summary>
    /// A control that the user can click; the root view model forwards the click with its action id.
    /// </summary>
    public class ActionControlViewModel : ControlViewModel
    {
        public event EventHandler Activated;

        public string ActionId { get; set; }

        public void Activate()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ButtonControlViewModel : ActionControlViewModel
    {
        public bool Enabled { get; set; }

        public string Tooltip { get; set; }
    }

    public class ImageControlViewModel : ActionControlViewModel
    {
        public int Height { get; set; }

        public int Width { get; set; }

        public string ImagePath { get; set; }

        public string ResourceId { get; set; }
    }
}
