namespace CydaVel.Controls.SELedView.Model
{
    /// <summary>
    /// One LED of the module: its number, its state (0 green, 1 red, 2 yellow, 3 flashing) and its
    /// label.
    /// </summary>
    public class LedInformation
    {
        public int LedNo { get; set; }

        public int LedState { get; set; }

        public string LedLabel { get; set; }
    }
}
