/*
 * Converts bytes and strings into readable or packed forms. It escapes control characters into
 * printable tokens, renders bytes or chars as two characters per nibble pair, and packs or unpacks
 * digit strings two per byte, BCD style. IsControlChar decides which characters the two escape
 * methods replace, and the escape and hex methods share the same per-nibble formatting step.
 * HexToBytes and ToBcd are thin wrappers over PackBcd, while UnpackBcd and FormatBcd wrap the two
 * *Digits methods. Every method is static and keeps no state, building its result by string
 * concatenation.
 */
using System;
using System.Runtime.InteropServices;

namespace Codec
{
    /// <summary>
    /// My Hex Converter .
    /// </summary>
    [ComVisible(false)]
    class DataCodec
    {
        /// <summary>
        /// Returns true for the C0 range 0x00–0x1F and for DEL plus the C1 range 0x7F–0x9F, and
        /// false for everything else, including space. For example, '\t' (0x09) is true, while 'A'
        /// and 0xA0 are false.
        /// </summary>
        public static bool IsControlChar(char ch)
        {
            if ((ch >= 0x0 && ch <= 0x1F) || (ch >= 0x7F && ch <= 0x9F))
                return true;

                ///1	SOH — IE	Start of Heading
                ///2	STX — BT	Start Text
                ///3	ETX — ET	End Text
                ///4	EOT - [-	EOT - [-	End of transmission ['-]
                ///5	ENQ - [|]	ENQ - [|]	Enquiry using brackets
                ///6	ACK - [o]	ACK - [o]	Acknowledgement
                ///7	BEL - [BEL]	BEL - [BEL]	BEL - [Bell] character
                ///10H	DLE - ['DLE]	DLE - ['DLE]	DLE - ['Data Link Escape]
                ///15H	NAK - [{]	NAK - [{]	NAK - [{] is a negative acknowledgment
                ///16H	blank	SYN - [}]	Synchronization using brackets
                ///1Ch	FS or IS4	FS - [FS]	FS - ['File Separator]
                ///1Eh	RS or IS2	RS - [RS]	RS is a Record Separator 

                
            return false;
        }

        /// <summary>
        /// Walks the bytes in order, widening each byte to a char, so 0x80–0xFF keep their numeric
        /// value. Printable bytes are copied as they are. A control byte with its own case becomes
        /// a fixed token decoded through TextHelper, and any other control byte becomes its two
        /// nibbles wrapped in square brackets. Empty input yields an empty string, and a null array
        /// throws on data.Length.
        /// </summary>
        public static string EncodeBytesEscaped(byte[] data)
        {
            // The result grows by repeated string concatenation, so the cost grows with the square
            // of the input length.
            string res = "";
            for (int i = 0; i < data.Length; i++)
            {
                char ch = (char)data[i];
                if (IsControlChar(ch))
                {
                    switch (ch)
                    {
                        case (char)0x0D: res += TextHelper.DecodeUnicodeBase64("ewBDAFIAfQA="); break;
                        case (char)0x0A: res += TextHelper.DecodeUnicodeBase64("ewBMAEYAfQA="); break;
                        case (char)0x00: res += TextHelper.DecodeUnicodeBase64("ewBOAFUATABMAH0A"); break;
                        case (char)0x01: res += TextHelper.DecodeUnicodeBase64("ewBTAE8ASAB9AA=="); break;
                        case (char)0x02: res += TextHelper.DecodeUnicodeBase64("ewBTAFQAWAB9AA=="); break;
                        case (char)0x03: res += TextHelper.DecodeUnicodeBase64("ewBFAFQAWAB9AA=="); break;
                        case (char)0x04: res += TextHelper.DecodeUnicodeBase64("ewBFAE8AVAB9AA=="); break;
                        case (char)0x05: res += TextHelper.DecodeUnicodeBase64("ewBFAE4AUQB9AA=="); break;
                        case (char)0x06: res += TextHelper.DecodeUnicodeBase64("ewBBAEMASwB9AA=="); break;
                        case (char)0x07: res += TextHelper.DecodeUnicodeBase64("ewBCAEUATAB9AA=="); break;
                        case (char)0x10: res += TextHelper.DecodeUnicodeBase64("ewBEAEwARQB9AA=="); break;
                        case (char)0x15: res += TextHelper.DecodeUnicodeBase64("ewBOAEEASwB9AA=="); break;
                        case (char)0x16: res += TextHelper.DecodeUnicodeBase64(""); break;
                        case (char)0x1C: res += TextHelper.DecodeUnicodeBase64("ewBGAFMAfQA="); break;
                        case (char)0x1E: res += TextHelper.DecodeUnicodeBase64("ewBSAFMAfQA="); break;
                        default:
                            // For a control byte without its own token, such as 0x1B, the high
                            // nibble (1) and the low nibble (11) are each formatted with the
                            // decoded format string, upper-cased, and cut to their first
                            // character. The pair is then written between '[' and ']'.
                            Char ls = ((Byte)(data[i] >> 4 & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                            Char rs = ((Byte)(data[i] & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                            res += '[';
                            res += ls.ToString().ToUpper();
                            res += rs.ToString().ToUpper();
                            res += ']';
                            break;
                    }
                }
                else res += ch;
            }
            return res;
        }
        
        /// <summary>
        /// Applies the same escaping as EncodeBytesEscaped to the chars of a string, with the same
        /// token table and bracket form. A char can only be a control char up to 0x9F, so chars
        /// above 0xFF always pass through unchanged.
        /// </summary>
        public static string EscapeString(string ss)
        {
            string res = "";
            for (int i = 0; i < ss.Length; i++)
            {
                char ch = ss[i];
                if (IsControlChar(ch))
                {
                    switch (ch)
                    {
                        case (char)0x0D: res += TextHelper.DecodeUnicodeBase64("ewBDAFIAfQA="); break;
                        case (char)0x0A: res += TextHelper.DecodeUnicodeBase64("ewBMAEYAfQA="); break;
                        case (char)0x00: res += TextHelper.DecodeUnicodeBase64("ewBOAFUATABMAH0A"); break;
                        case (char)0x01: res += TextHelper.DecodeUnicodeBase64("ewBTAE8ASAB9AA=="); break;
                        case (char)0x02: res += TextHelper.DecodeUnicodeBase64("ewBTAFQAWAB9AA=="); break;
                        case (char)0x03: res += TextHelper.DecodeUnicodeBase64("ewBFAFQAWAB9AA=="); break;
                        case (char)0x04: res += TextHelper.DecodeUnicodeBase64("ewBFAE8AVAB9AA=="); break;
                        case (char)0x05: res += TextHelper.DecodeUnicodeBase64("ewBFAE4AUQB9AA=="); break;
                        case (char)0x06: res += TextHelper.DecodeUnicodeBase64("ewBBAEMASwB9AA=="); break;
                        case (char)0x07: res += TextHelper.DecodeUnicodeBase64("ewBCAEUATAB9AA=="); break;
                        case (char)0x10: res += TextHelper.DecodeUnicodeBase64("ewBEAEwARQB9AA=="); break;
                        case (char)0x15: res += TextHelper.DecodeUnicodeBase64("ewBOAEEASwB9AA=="); break;
                        case (char)0x16: res += TextHelper.DecodeUnicodeBase64(""); break;
                        case (char)0x1C: res += TextHelper.DecodeUnicodeBase64("ewBGAFMAfQA="); break;
                        case (char)0x1E: res += TextHelper.DecodeUnicodeBase64("ewBSAFMAfQA="); break;
                        default:
                            // Only bits 4–7 and 0–3 of the char are used here, which covers the
                            // whole value because a char reaching this branch is at most 0x9F.
                            Char ls = ((Byte)(ss[i] >> 4 & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                            Char rs = ((Byte)(ss[i] & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                            res += '[';
                            res += ls.ToString().ToUpper();
                            res += rs.ToString().ToUpper();
                            res += ']';
                            break;
                    }
                }
                else res += ch;
            }
            return res;
        }
               
        /// <summary>
        /// Emits two characters per byte, high nibble first, with no separator, so the output is
        /// always twice as long as data. Each nibble is formatted on its own and only its first
        /// character is kept.
        /// </summary>
        public static string ToHexString(byte[] data)
        {
            string res = "";
            for (int i = 0; i < data.Length; i++)
            {
                Char ls = ((Byte)(data[i] >> 4 & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                Char rs = ((Byte)(data[i] & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                res += ls.ToString().ToUpper();
                res += rs.ToString().ToUpper();
            }
            return res;
        }
        
        /// <summary>
        /// Works like ToHexString but on chars, and only the lowest eight bits of each char feed
        /// the two nibbles. A char above 0xFF therefore gives the same two characters as its low
        /// byte; for example, U+0141 matches 0x41.
        /// </summary>
        public static string StringToHex(string ss)
        {
            string res = "";
            for (int i = 0; i < ss.Length; i++)
            {
                Char ls = ((Byte)(ss[i] >> 4 & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                Char rs = ((Byte)(ss[i] & 0xF)).ToString(TextHelper.DecodeUnicodeBase64("WAA=")).ToUpper()[0];
                res += ls.ToString().ToUpper();
                res += rs.ToString().ToUpper();
            }
            return res;
        }
        

        
        /// <summary>
        /// Packs the text two characters per byte, right-aligned, with no filler nibble. For
        /// example, "ABC" gets a leading zero nibble and becomes 0x0A, 0xBC.
        /// </summary>
        public static byte[] HexToBytes(string data)
        {
            return PackBcd(data, true, false);
        }
       

        /// <summary>
        /// String bcd imi haline getirir.
        /// </summary>
        ///<param name="text">String.</param>
        ///<param name="rightAligned">Left take false değer.</param>
        /// <returns>BCD byte dizisi dondurur.</returns>
        public static byte[] ToBcd(string text, bool rightAligned)
        {
            // With rightAligned false, an odd-length text leaves the last low nibble zero. For
            // example, "123" gives 0x12, 0x30.
            return PackBcd(text, rightAligned, false);
        }
       

       
        /// <summary>
        /// Returns (len + 1) / 2 bytes, with the first character of each pair in the high nibble. A
        /// character at or above 'A' is upper-cased and becomes 10 plus its distance from 'A'; any
        /// other character is taken as its distance from '0'. The value is scaled, cast to byte and
        /// OR-ed in without a range check. An empty string gives an empty array.
        /// </summary>
        public static byte[] PackBcd(string ss, bool rightAligned, bool oddTrim)
        {
            int len = ss.Length;
            byte[] bcds = new byte[(len + 1) / 2];

            // With oddTrim and an odd length, the spare nibble is pre-set to F. It is the leading
            // high nibble (0xF0) when right-aligned, or the trailing low nibble (0x0F) otherwise.
            // The digit loop ORs into these bytes, so the filler must be set before it runs. For
            // example, ("123", true, true) gives 0xF1, 0x23.
            if (oddTrim && len % 2 == 1)
            {
                if (rightAligned)
                    bcds[0] = 0xF0;
                else
                    bcds[bcds.Length - 1] = 0x0F;
            }

            // For odd right-aligned input, padding shifts the character index by one nibble so the
            // first character lands in the low nibble of byte 0. In the loop, i / 2 picks the byte
            // and i % 2 picks the low (odd) or high (even) nibble.
            int padding = len % 2 == 1 && rightAligned ? 1 : 0;
            for (int i = padding; i < len + padding; i++)
                bcds[i / 2] |= (byte)((ss[i - padding] >= 'A' ? char.ToUpper(ss[i - padding]) - 'A' + 10 : ss[i - padding] - '0') * (i % 2 == 1 ? 1 : 16));
            return bcds;
        }
        /// <param name="data">Byte dizisi</param>
        /// <param name="start">Kacinci baytdan baslayacagi</param>
        /// <param name="length">kac karakter</param>
        public static string UnpackBcd(byte[] data, int start, int length)
        {
            // Reads length nibbles right-aligned from byte start; the decoding rules are those of
            // UnpackBcdDigits.
            return UnpackBcdDigits(data, start, length, true);
        }
        /// <param name="text">Dizi</param>
        /// <param name="start">Kacinci baytdan baslayacagi</param>
        /// <param name="length">kac karakter</param>
        public static string FormatBcd(string text, int start, int length)
        {
            // Decodes the chars of text as packed bytes, right-aligned, using the rules of
            // FormatBcdDigits.
            return FormatBcdDigits(text, start, length, true);
        }

        /// <summary>
        /// Reads length nibbles from data, starting at byte start, high nibble first. When length
        /// is odd and rightAligned is set, the leading high nibble is skipped. Nibbles 0–9 become
        /// digits, 0xD becomes '=', and the other values 10–15 become 'A'–'F' through 0x41 + r -
        /// 10. The caller must make sure byte start + (length + padding - 1) / 2 exists, or
        /// indexing throws.
        /// </summary>
        public static string UnpackBcdDigits(byte[] data, int start, int length, bool rightAligned)
        {
            String n = "";
            int padding = length % 2 == 1 && rightAligned ? 1 : 0;
            for (int i = padding; i < length + padding; i++)
            {
                Int32 shift = i % 2 == 1 ? 0 : 4;
                Int32 r = data[start + i / 2] >> shift & 0xF;
                if (r == 0xD) n += '=';
                else if (r >= 0 && r <= 9) n += r;
                else n += (char)(0x41 + r - 0xA);
            }
            // Trailing 'F' characters are trimmed, which removes the filler that PackBcd writes
            // with oddTrim, but also removes any real trailing F nibbles. For example, bytes 0x12,
            // 0x3F with length 4 give "123F" and then "123".
            return n.TrimEnd('F');
        }

        /// <summary>
        /// Performs the same nibble walk as UnpackBcdDigits over the chars of a string. Only bits
        /// 0–7 of each char supply its two nibbles, and trailing 'F' characters are trimmed the
        /// same way.
        /// </summary>
        public static string FormatBcdDigits(string text, int start, int length, bool rightAligned)
        {
            String n = "";
            int padding = length % 2 == 1 && rightAligned ? 1 : 0;
            for (int i = padding; i < length + padding; i++)
            {
                Int32 shift = i % 2 == 1 ? 0 : 4;
                Int32 r = text[start + i / 2] >> shift & 0xF;
                if (r == 0xD) n += '=';
                else if (r >= 0 && r <= 9) n += r;
                else n += (char)(0x41 + r - 0xA);
            }
            return n.TrimEnd('F');
        }
    }

}
