using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IISFtpManager.Helper
{
    /// <summary>
    /// Provides a base class for boolean to value converters.
    /// </summary>
    public class BooleanConverter<T> : IValueConverter
    {
        /// <summary>
        /// Creates a new instance of the <see cref="BooleanConverter{T}"/> class.
        /// </summary>
        public BooleanConverter(T trueValue, T falseValue)
        {
            this.True = trueValue;
            this.False = falseValue;
        }

        /// <summary>
        /// Gets or sets the value that is produced for the false value.
        /// </summary>
        public T False { get; set; }

        /// <summary>
        /// Gets or sets the value that is produced for the true value.
        /// </summary>
        public T True { get; set; }
        
        /// <summary>
        /// Converts a value.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a boolean true, including null or a non-boolean value, maps to
            // False.
            return value is bool && ( bool )value ? this.True : this.False;
        }
        
        /// <summary>
        /// Converts a value back.
        /// </summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a value equal to True converts back to true; False and every other value, null
            // included, give false.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, this.True);
        }
    }
}
