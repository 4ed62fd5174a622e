using System.Windows;

namespace IISFtpManager.Helper
{
    /// <summary>
    /// Converts a <see cref="System.Boolean"/> value to a <see cref="Visibility"/> value.
    /// </summary>
    public sealed class BooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="BooleanToVisibilityConverter"/> class.
        /// </summary>
        public BooleanToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed) { }
    }
}
