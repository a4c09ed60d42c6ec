/*
 * Checks the field formatting round trip. Each case writes a FormatField with WriteTo, compares
 * the ASCII text with the expected form, then parses that text back through
 * FieldDefinition.ParseValue with the field's own type and length and expects a field equal to the
 * third item. Two more tests check hex decoding and TagFormatter's framing of STX, body, ETX and
 * XOR check.
 */
using System;
using System.IO;
using System.Text;
using Codec;
using Fields;
using FormatTypes;
using Formatting;
using Templating;
using Xunit;

public class FormattingTests
{
    static string Write(FormatField field)
    {
        var stream = new MemoryStream();
        field.WriteTo(stream);
        return Encoding.ASCII.GetString(stream.ToArray());
    }

    static FormatField Parse(FieldType type, int length, string text)
    {
        return new FieldDefinition(type, length).ParseValue(Encoding.ASCII.GetBytes(text), 0, Encoding.ASCII);
    }

    [Fact]
    public void ParseValueReadsBackWhatWriteToWrote()
    {
        DateTime past = DateTime.Now.AddDays(-40);
        // The stamp drops fractions of a second, since the Binary text keeps whole seconds only
        // and the parsed value must compare equal.
        DateTime stamp = new DateTime(past.Year, past.Month, past.Day, past.Hour, past.Minute, past.Second);
        DateTime time = DateTime.Today.AddHours(13).AddMinutes(5).AddSeconds(9);
        // None pads right with spaces, Fixed pads left with zeros or cuts "123456" to "123", and
        // the parsed None and Fixed fields hold the padded or cut text; Date and Padded carry a
        // two- and a three-digit length prefix, and Decimal 1234.5 becomes 123450 padded to 12
        // digits.
        var cases = new[]
        {
            Tuple.Create(new FormatField(FieldType.None, "AB", 5), "AB   ", new FormatField(FieldType.None, "AB   ", 5)),
            Tuple.Create(new FormatField(FieldType.Fixed, "42", 5), "00042", new FormatField(FieldType.Fixed, "00042", 5)),
            Tuple.Create(new FormatField(FieldType.Fixed, "123456", 3), "123", new FormatField(FieldType.Fixed, "123", 3)),
            Tuple.Create(new FormatField(FieldType.Date, "hello"), "05hello", new FormatField(FieldType.Date, "hello")),
            Tuple.Create(new FormatField(FieldType.Padded, "abc"), "003abc", new FormatField(FieldType.Padded, "abc")),
            Tuple.Create(new FormatField(FieldType.Decimal, 1234.5m), "000000123450", new FormatField(FieldType.Decimal, 1234.5m)),
            Tuple.Create(new FormatField(FieldType.Binary, stamp), stamp.ToString("MMddHHmmss"), new FormatField(FieldType.Binary, stamp)),
            Tuple.Create(new FormatField(FieldType.MonthDay, stamp.Date), stamp.ToString("MMdd"), new FormatField(FieldType.MonthDay, stamp.Date)),
            Tuple.Create(new FormatField(FieldType.YearMonth, new DateTime(stamp.Year, stamp.Month, 1)), stamp.ToString("yyMM"), new FormatField(FieldType.YearMonth, new DateTime(stamp.Year, stamp.Month, 1))),
            Tuple.Create(new FormatField(FieldType.Amount, time), "130509", new FormatField(FieldType.Amount, time)),
        };
        foreach (var c in cases)
        {
            string text = Write(c.Item1);
            Assert.Equal(c.Item2, text);
            Assert.Equal(c.Item3, Parse(c.Item1.GetFieldType(), c.Item1.GetLength(), text));
        }

        // A length prefix that is not all digits makes ParseValue throw ArgumentException.
        Assert.Throws<ArgumentException>(() => Parse(FieldType.Date, 0, "00x"));
        Assert.Throws<ArgumentException>(() => Parse(FieldType.Padded, 0, "000x"));
    }

    [Fact]
    public void HexToBytesReadsHexLetters()
    {
        Assert.Equal(new byte[] { 0x1F, 0xAB }, DataCodec.HexToBytes("1FAB"));
    }

    [Fact]
    public void FrameMessageIsStxMessageEtxAndXorCheck()
    {
        // The check is the XOR of every body character with ETX, 0x03.
        string check = ((char)('A' ^ 'B' ^ 0x03)).ToString();
        Assert.Equal(check, TagFormatter.ComputeChecksum("AB"));
        Assert.Equal("\u0002AB\u0003" + check, TagFormatter.FrameMessage("AB"));
    }
}
