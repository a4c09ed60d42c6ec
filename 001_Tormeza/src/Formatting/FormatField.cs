/*
 * Holds one typed value of a fixed-format record and turns it into ASCII bytes. A constructor
 * fixes the type, value and width, using the FieldFormatter.FieldRules helpers to reject missing
 * widths and to supply default ones. ToString picks a formatter from the type, and WriteTo writes
 * that text to a stream, first writing a digit length prefix for Date and Padded fields.
 */
using System;
using System.IO;
using System.Text;
using FormatTypes;

namespace Formatting
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class FormatField: ICloneable
    {
        #region Private Members

        private FieldType fieldType;

        /// <summary>
        /// Width in characters; for Date and Padded it follows the value's text length, and WriteTo
        /// overwrites it with the formatted length.
        /// </summary>
        private int length;

        private object fieldValue; //Value

        private string fieldName;//name


        #endregion

        #region Constructors
        /// <summary>
        /// Types for which RequiresLength is true are rejected here and must use the length
        /// constructor; Date and Padded take their width from the value's text, other types from
        /// GetDefaultLength.
        /// </summary>
        public FormatField(FieldType type, object value)
        {
            if (value == null)
                throw new ArgumentException("");

            if (FieldFormatter.FieldRules.RequiresLength(type))
                throw new ArgumentException(TextHelper.DecodeUnicodeBase64("VQBzAGUAIABJAHMAbwBWAGEAbAB1AGUAIABjAG8AbgBzAHQAcgB1AGMAdABvAHIAIABmAG8AcgAgAEYAaQB4AGUAZAAtAHYAYQBsAHUAZQAgAHQAeQBwAGUAcwA="));

            fieldType = type;
            fieldValue = value;
            if (type == FieldType.Date || fieldType == FieldType.Padded)
            {
                length = value.ToString().Length;
            } else
            {
                length = FieldFormatter.FieldRules.GetDefaultLength(type);
            }

        }
        /// <summary>
        /// Same rules as the two-argument constructor, plus a name that Equals and GetHashCode
        /// ignore.
        /// </summary>
        public FormatField(FieldType type, object value, string name)
        {
            if (value == null)
                throw new ArgumentException("");

            if (FieldFormatter.FieldRules.RequiresLength(type))
                throw new ArgumentException(TextHelper.DecodeUnicodeBase64("VQBzAGUAIABJAHMAbwBWAGEAbAB1AGUAIABjAG8AbgBzAHQAcgB1AGMAdABvAHIAIABmAG8AcgAgAEYAaQB4AGUAZAAtAHYAYQBsAHUAZQAgAHQAeQBwAGUAcwA="));

            fieldType = type;
            fieldValue = value;
            if (type == FieldType.Date || fieldType == FieldType.Padded)
            {
                length = value.ToString().Length;
            } else
            {
                length = FieldFormatter.FieldRules.GetDefaultLength(type);
            }
            fieldName = name;
        }

        public FormatField(FieldType type, object val, int len)
        {
            if (val == null)
                throw new ArgumentException("");

            fieldType = type;
            fieldValue = val;
            length = len;

            // A zero length is rejected only for types that need one; for Date and Padded the
            // given length is then replaced, so (Padded, "ABC", 9) ends with length 3.
            if ((length == 0) && (FieldFormatter.FieldRules.RequiresLength(type)))
                throw new ArgumentException(TextHelper.DecodeUnicodeBase64("TABlAG4AZwB0AGgAIABtAHUAcwB0ACAAYgBlACAAZwByAGUAYQB0AGUAcgAgAHQAaABhAG4AIAB6AGUAcgBvAA=="));

            if (type == FieldType.Date || type == FieldType.Padded)
                length = val.ToString().Length;
        }


        #endregion

        #region Accessing Methods
        public FieldType GetFieldType()
        {
            return fieldType;
        }

        public int GetLength()
        {
            return length;
        }

        public object GetValue()
        {
            return fieldValue;
        }

        public string GetName()
        {
            return fieldName;
        }

        public void SetName(string name)
        {
            fieldName = name;
        }

        #endregion

        #region Standard Overrides

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormatField))
            {
                return false;
            } else
            {
                FormatField other = (FormatField)obj;

                // The name is not compared; GetHashCode uses only the value, so fields that are
                // equal here also hash alike.
                return other.GetFieldType() == fieldType
                    && (other.GetValue().Equals(fieldValue))
                    && other.GetLength() == length;
            }
        }

        public override int GetHashCode()
        {
            return fieldValue.GetHashCode();
        }

        public override string ToString()
        {
            // None and Fixed are laid out by FormatText to the stored length.
            if ((fieldType == FieldType.None) || fieldType == FieldType.Fixed)
            {
                return FieldFormatter.FieldRules.FormatText(fieldValue.ToString(), fieldType, length);
            }

            // Decimal always uses a width of 12, whatever the stored length; non-decimal values go
            // through Convert.ToDecimal, which throws for values it cannot convert.
            if (fieldType == FieldType.Decimal)
            {
                if (fieldValue is decimal)
                    return FieldFormatter.FieldRules.FormatAmount((decimal)fieldValue, fieldType, 12);
                else

                    return FieldFormatter.FieldRules.FormatAmount(Convert.ToDecimal(fieldValue), fieldType, 12);
            }
            // Any other type holding a DateTime is formatted by FormatDate; anything else falls
            // back to the value's own ToString.
            if (fieldValue is DateTime )
                return FieldFormatter.FieldRules.FormatDate((DateTime)fieldValue, fieldType);

            return fieldValue.ToString();
        }

        public void WriteTo(Stream stream)
        {
            string text = ToString();

            // Date and Padded get a decimal length prefix: Padded always three digits, Date two
            // when under 100, e.g. Padded "ABCDE" writes "005ABCDE", and Date text of 8 characters
            // is preceded by "08".
            if (fieldType == FieldType.Date || fieldType == FieldType.Padded)
            {
                length = text.Length;
                if (length >= 100)
                {
                    stream.WriteByte((byte)(length / 100 + 48));
                } else if (fieldType == FieldType.Padded)
                {
                    stream.WriteByte(((byte)48));
                }
                if (length >= 10)
                {
                    stream.WriteByte((byte)(length % 100 / 10 + 48));
                } else
                {
                    stream.WriteByte(((byte)48));
                }
                stream.WriteByte((byte)(length % 10 + 48));
            }
            // Encoding.ASCII writes characters outside ASCII as '?'.
            byte[] writeArray = Encoding.ASCII.GetBytes(text);
            stream.Write(writeArray, 0, writeArray.Length);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Shallow copy: the clone shares the same value object.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
