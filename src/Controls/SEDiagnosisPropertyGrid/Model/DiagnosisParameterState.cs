namespace CydaVel.Controls.SEDiagnosisPropertyGrid.Model
{
    /// <summary>
    /// A diagnosis value and whether it is secure; the grid shows the value.
    /// </summary>
    public class DiagnosisParameterState
    {
        public ParameterState State { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
