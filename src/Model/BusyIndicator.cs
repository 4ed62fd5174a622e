/*
 * Message that switches a busy indicator on or off, with optional text and progress values;
 * ThreadingHelper sends one with Active true before an operation and one with Active false after
 * it.
 */
namespace IISFtpManager.Model
{
    public class BusyIndicator
    {
        public enum Indicator
        {
            MainWindow,
            Grid
        }

        public BusyIndicator(bool active, Indicator indicator = Indicator.MainWindow)
        {
            Active = active;
            IndicatorType = indicator;
        }

        public BusyIndicator()
        {
        }

        public bool Active { get; set; }
        public double? CurrentValue { get; set; }
        public Indicator? IndicatorType { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }

        public string Text { get; set; }
    }
}
