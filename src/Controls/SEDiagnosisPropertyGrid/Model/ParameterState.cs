/*
 * Two states a diagnosis parameter can be in: Normal or Insecure.
 */
namespace CydaVel.Controls.SEDiagnosisPropertyGrid.Model
{
    public enum ParameterState
    {
        Normal,
        Insecure
    }
}
