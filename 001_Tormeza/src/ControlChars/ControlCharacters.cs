/*
 * Holds shared single-character framing strings (STX, ETX, EOT and ACK) plus a separator string
 * decoded through TextHelper when the type is initialized. TagFormatter uses StartOfText and
 * EndOfText to frame outgoing messages and to compute their checksum.
 */
using System.Runtime.InteropServices;

namespace ControlChars
{
    [ComVisible(false)]
    static class ControlCharacters
    {
        /// <summary>
        /// STX
        /// </summary>
        public static readonly string StartOfText = ((char)0x02).ToString();
        /// <summary>
        /// ETX
        /// </summary>
        public static readonly string EndOfText = ((char)0x03).ToString();
        /// <summary>
        /// EOT
        /// </summary>
        public static readonly string EndOfTransmission = ((char)0x04).ToString();
        /// <summary>
        /// ACK
        /// </summary>
        public static readonly string Acknowledge = ((char)0x06).ToString();
        /// <summary>
        /// Ayirici .
        /// </summary>
        public static readonly string FieldSeparator = TextHelper.DecodeUnicodeBase64("LgA=");
    }
}
