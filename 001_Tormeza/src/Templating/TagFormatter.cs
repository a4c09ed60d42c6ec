/*
 * Builds framed request messages from templates. Each Build method copies one template, replaces
 * its placeholder keys in a fixed order with the caller's values and a card action code, and hands
 * the text to FrameMessage. FrameMessage wraps it as STX, message, ETX and a one-character XOR
 * checksum that covers the message and ETX but not STX. Values are inserted as given, with no
 * escaping or length checks. The class holds no state.
 */
using System;
using System.Runtime.InteropServices;

namespace Templating
{
    [ComVisible(false)]
    static class TagFormatter
    {
        /// <summary>
        /// XORs every char of message plus ETX, starting from the first char. For example, message
        /// "A" (0x41) with ETX (0x03) gives 0x42, and an empty message gives 0x03. Chars are
        /// 16-bit, so a non-ASCII char can yield a checksum above 0xFF.
        /// </summary>
        public static string ComputeChecksum(string message)
        {
            string s = message + ControlChars.ControlCharacters.EndOfText;
            int xor = s[0];
            for (int i = 1; i < s.Length; i++) xor ^= s[i];
            return ((char)xor).ToString();
        }
        /// <summary>
        /// STX message ETX LRC
        /// </summary>        
        public static string FrameMessage(string message)
        {
            // The checksum is taken over the message alone, so STX is excluded while the ETX added
            // inside ComputeChecksum is included.
            return ControlChars.ControlCharacters.StartOfText + message + ControlChars.ControlCharacters.EndOfText + ComputeChecksum(message);
        }

        /// <summary>
        /// Fills the request template with the pass phrase, the payment type, the request action
        /// code and the subtotal.
        /// </summary>
        public static string BuildRequest(string passPhrase, string paymentType, string subTotal)
        {

            string s = Fragments.TemplateFragments.RequestFragment;
            // Replacements run one after another on the growing string, so key text inside an
            // earlier value is replaced by a later step. A null value removes its placeholder,
            // because String.Replace treats a null new value as empty.
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.RequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.SubTotalKey, subTotal);

            return FrameMessage(s);
        }

        /// <summary>
        /// Works like BuildRequest, but uses the extended template, its own action code, and an
        /// extra reference-number placeholder.
        /// </summary>
        public static string BuildExtendedRequest(string passPhrase, string paymentType, string refNumber, string subTotal)
        {

            string s = Fragments.TemplateFragments.ExtendedRequestFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.ExtendedRequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.RefNumberKey, refNumber);
            s = s.Replace(Placeholders.PlaceholderKeys.SubTotalKey, subTotal);

            return FrameMessage(s);
        }

        /// <summary>
        /// Substitutes only the pass phrase, the payment type and the short-request action code.
        /// </summary>
        public static string BuildShortRequest(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.ShortRequestFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.ShortRequestAction);

            return FrameMessage(s);
        }

        /// <summary>
        /// Fills the payment template, replacing the bill and payment id placeholders after the
        /// common three.
        /// </summary>
        public static string BuildPaymentMessage(string passPhrase, string paymentType, string billId, string paymentId)
        {

            string s = Fragments.TemplateFragments.PaymentFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.PaymentAction);
            s = s.Replace(Placeholders.PlaceholderKeys.BillIdKey, billId);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentIdKey, paymentId);

            return FrameMessage(s);
        }

        /// <summary>
        /// Works like BuildRequest, but uses the tile template and also replaces the tile id.
        /// </summary>
        public static string BuildTileRequest(string passPhrase, string paymentType, string subTotal, string tileId)
        {

            string s = Fragments.TemplateFragments.TileRequestFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.TileRequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.SubTotalKey, subTotal);
            s = s.Replace(Placeholders.PlaceholderKeys.TileIdKey, tileId);

            return FrameMessage(s);
        }

        /// <summary>
        /// Replaces the tile and report id placeholders in the void template, after the common
        /// three.
        /// </summary>
        public static string BuildVoidMessage(string passPhrase, string paymentType, string tileId, string reportId)
        {

            string s = Fragments.TemplateFragments.VoidFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.VoidAction);
            s = s.Replace(Placeholders.PlaceholderKeys.TileIdKey, tileId);
            s = s.Replace(Placeholders.PlaceholderKeys.ReportIdKey, reportId);

            return FrameMessage(s);
        }

        /// <summary>
        /// Uses the same template text as the short, status, result and inquiry builders; only the
        /// balance action code makes this message different.
        /// </summary>
        public static string BuildBalanceMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.BalanceFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.BalanceAction);

            return FrameMessage(s);

        }
        /// <summary>
        /// Differs from the other short builders only by the status action code.
        /// </summary>
        public static string BuildStatusMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.StatusFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.StatusAction);

            return FrameMessage(s);
        }

        /// <summary>
        /// Differs from the other short builders only by the result action code.
        /// </summary>
        public static string BuildResultMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.ResultFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.ResultAction);

            return FrameMessage(s);
        }

        /// <summary>
        /// Differs from the other short builders only by the inquiry action code.
        /// </summary>
        public static string BuildInquiryMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.InquiryFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.PassPhraseKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.PaymentTypeKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.CardActionKey, CardActions.CardActionCodes.InquiryAction);

            return FrameMessage(s);
        }
    }
}
