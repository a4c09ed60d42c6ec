/*
 * Describes one record field by kind, length and optional name, and parses that field's value from
 * a byte buffer at a given offset. ParseValue chooses a decoding by kind: fixed-width text, text
 * behind a two- or three-digit ASCII length prefix, a decimal built from ten plus two digits, or
 * date and time values from two-digit ASCII groups. The two length-prefixed kinds overwrite the
 * stored length with the value they read, so Length() afterwards reports the last parsed size.
 * Results are wrapped in Formatting.FormatField, and a kind without a branch returns null.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Fields
{
    /// <summary>
    /// Kayit alani
    /// </summary>
    [ComVisible(false)]
    class FieldDefinition
    {
        private FormatTypes.FieldType fieldType;
        private Int32 fieldLength;
        private string fieldName;

        public FieldDefinition(FormatTypes.FieldType type, int len)
        {
            fieldType = type;
            fieldLength = len;
            // A field built without a name gets an empty name, never null.
            fieldName = "";
        }

        public FieldDefinition(FormatTypes.FieldType type, int len, string name)
        {
            fieldType = type;
            fieldLength = len;
            fieldName = name;
        }

        public int Length()
        {
            return fieldLength;
        }

        public FormatTypes.FieldType Kind()
        {
            return fieldType;
        }

        public string Name()
        {
            return fieldName;
        }

        /// <summary>
        /// The caller passes the offset of the field's first byte. No bounds are checked, so a
        /// buffer that is too short throws from array indexing or from GetString.
        /// </summary>
        public Formatting.FormatField ParseValue(byte[] data, int offset, System.Text.Encoding encoding)
        {

            if (fieldType == FormatTypes.FieldType.None || fieldType == FormatTypes.FieldType.Fixed)
            {
                return new Formatting.FormatField(fieldType, encoding.GetString(data, offset, fieldLength), fieldLength);
            }
            else if (fieldType == FormatTypes.FieldType.Date)
            {
                // Two ASCII digits give the text length; for example, bytes '0','7' give 7, and
                // the text starts after the prefix. A result outside 1–99, such as from "00",
                // throws ArgumentException.
                fieldLength = (data[offset] - '0') * 10 + (data[offset + 1] - '0');
                if (fieldLength < 1 || fieldLength > 99)
                    throw new System.ArgumentException(TextHelper.DecodeUnicodeBase64("TABMAFYAQQBSACAAZgBpAGUAbABkACAAdwBpAHQAaAAgAGkAbgB2AGEAbABpAGQAIABsAGUAbgBnAHQAaAA="));
                return new Formatting.FormatField(fieldType, encoding.GetString(data, offset + 2, fieldLength));
            }
            else if (fieldType == FormatTypes.FieldType.Padded)
            {
                // Three ASCII digits give the length in the same way; for example, "042" gives 42,
                // and the text starts at offset + 3.
                fieldLength = (data[offset] - '0') * 100 + (data[offset + 1] - '0') * 10 + (data[offset + 2] - '0');
                if (fieldLength < 1 || fieldLength > 999)
                    throw new System.ArgumentException(TextHelper.DecodeUnicodeBase64(""));
                return new Formatting.FormatField(fieldType, encoding.GetString(data, offset + 3, fieldLength));
            }
            else if (fieldType == FormatTypes.FieldType.Decimal)
            {
                // Assembles a 13-byte buffer from the ten bytes at offset, a '.', and the next two
                // bytes, then parses it with the invariant culture. For example, "0000012345"
                // followed by "67" gives 12345.67, and the field spans 12 bytes.
                byte[] val = new byte[10 + 1 + 2];
                System.Array.Copy(data, offset, val, 0, 10);
                System.Array.Copy(data, offset + 10, val, 10 + 1, 2);
                val[10] = (byte)'.';
                return new Formatting.FormatField(fieldType, decimal.Parse(encoding.GetString(val), System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (fieldType == FormatTypes.FieldType.Binary)
            {
                // Ten ASCII digits are read as month, day, hour, minute and second in the current
                // year. If that moment lies in the future, it is moved back one year. Values out
                // of range make the DateTime constructor throw.
                System.DateTime tval = System.DateTime.Now;
                tval = new System.DateTime
                (
                    tval.Year,
                    (data[offset + 0] - '0') * 10 + (data[offset + 1] - '0'),
                    (data[offset + 2] - '0') * 10 + (data[offset + 3] - '0'),
                    (data[offset + 4] - '0') * 10 + (data[offset + 5] - '0'),
                    (data[offset + 6] - '0') * 10 + (data[offset + 7] - '0'),
                    (data[offset + 8] - '0') * 10 + (data[offset + 9] - '0')
                );
                if (tval.CompareTo(System.DateTime.Now) > 0) { tval = tval.AddYears(-1); }
                return new Formatting.FormatField(fieldType, tval);
            }
            else if (fieldType == FormatTypes.FieldType.MonthDay)
            {

                // Four digits are read as month and day at midnight in the current year, with the
                // same one-year step back when the result is in the future.
                System.DateTime tval = System.DateTime.Now;
                tval = new System.DateTime
                (
                    tval.Year,
                    (data[offset + 0] - '0') * 10 + (data[offset + 1] - '0'),
                    (data[offset + 2] - '0') * 10 + (data[offset + 3] - '0')
                );
                if (tval.CompareTo(System.DateTime.Now) > 0) { tval = tval.AddYears(-1); }
                return new Formatting.FormatField(fieldType, tval);

            }
            else if (fieldType == FormatTypes.FieldType.YearMonth)
            {
                // Four digits are read as a two-digit year and a month, with the day fixed at 1.
                // The century is taken from the current year, and no step back is applied.
                System.DateTime tval = System.DateTime.Now;
                tval = new System.DateTime
                (
                    tval.Year - (tval.Year % 100) + (data[offset + 0] - '0') * 10 + (data[offset + 1] - '0'),
                    (data[offset + 2] - '0') * 10 + (data[offset + 3] - '0'),
                    1
                );

                return new Formatting.FormatField(fieldType, tval);
            }
            else if (fieldType == FormatTypes.FieldType.Amount)
            {

                // Six digits are read as hour, minute and second on today's date.
                System.DateTime tval = System.DateTime.Now;
                tval = new System.DateTime(tval.Year, tval.Month, tval.Day,
                     (data[offset + 0] - '0') * 10 + (data[offset + 1] - '0'),
                     (data[offset + 2] - '0') * 10 + (data[offset + 3] - '0'),
                     (data[offset + 4] - '0') * 10 + (data[offset + 5] - '0'));
                return new Formatting.FormatField(fieldType, tval);

            }


            // Callers must handle null here, because kinds without a branch above fall through to
            // this line.
            return null;
        }
    }
}
