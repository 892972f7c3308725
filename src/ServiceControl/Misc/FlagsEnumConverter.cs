/*
 * One-way WPF converter that turns a flags enum value into a sequence of its individual named
 * members.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace ServiceControl.Misc
{
    [ValueConversion(typeof(Enum),typeof(Array))]
    public class FlagsEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Type enumType = value.GetType();
            // 0 names no member: a stopped service accepts no controls.
            if (0 == System.Convert.ToInt64(value))
            {
                return Enumerable.Empty<object>();
            }
            // A flags enum's ToString joins the set member names with commas: AcceptedControls 5
            // gives "Stop, ShutDown", parsed back into Stop and ShutDown.
            return value.ToString().Split(',').Select(x=>Enum.Parse(enumType,x.Trim()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
