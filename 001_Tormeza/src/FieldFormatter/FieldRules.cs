using System;
using System.Globalization;
using FormatTypes;

namespace FieldFormatter
{
    /// <summary>
    /// The text form of each field type, as Fields.FieldDefinition.ParseValue reads it back.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class FieldRules
    {
        public static bool RequiresLength(FieldType type)
        {
            return type == FieldType.None || type == FieldType.Fixed;
        }

        public static int GetDefaultLength(FieldType type)
        {
            switch (type)
            {
                case FieldType.Decimal: return 12;
                case FieldType.Binary: return 10;
                case FieldType.MonthDay: return 4;
                case FieldType.YearMonth: return 4;
                case FieldType.Amount: return 6;
                default: return 0;
            }
        }

        /// <summary>
        /// None is padded with spaces on the right, Fixed with zeros on the left; a longer text is cut.
        /// </summary>
        public static string FormatText(string text, FieldType type, int length)
        {
            if (text.Length > length)
                return text.Substring(0, length);
            return type == FieldType.Fixed ? text.PadLeft(length, '0') : text.PadRight(length, ' ');
        }

        /// <summary>
        /// Whole and two decimal digits with no point, zero padded to the length.
        /// </summary>
        public static string FormatAmount(decimal value, FieldType type, int length)
        {
            return decimal.Round(value * 100).ToString("0", CultureInfo.InvariantCulture).PadLeft(length, '0');
        }

        public static string FormatDate(DateTime value, FieldType type)
        {
            switch (type)
            {
                case FieldType.Binary: return value.ToString("MMddHHmmss", CultureInfo.InvariantCulture);
                case FieldType.MonthDay: return value.ToString("MMdd", CultureInfo.InvariantCulture);
                case FieldType.YearMonth: return value.ToString("yyMM", CultureInfo.InvariantCulture);
                case FieldType.Amount: return value.ToString("HHmmss", CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }
}
