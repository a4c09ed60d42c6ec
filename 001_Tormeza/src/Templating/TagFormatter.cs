using System;
using System.Runtime.InteropServices;

namespace Templating
{
    [ComVisible(false)]
    static class TagFormatter
    {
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
            return ControlChars.ControlCharacters.StartOfText + message + ControlChars.ControlCharacters.EndOfText + ComputeChecksum(message);
        }

        public static string BuildRequest(string PayType, string CardAction, string Total)
        {

            string s = Fragments.TemplateFragments.FirstFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, PayType);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, CardAction);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.RequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.FourthTagKey, Total);

            return FrameMessage(s);
        }

        public static string BuildExtendedRequest(string passPhrase, string paymentType, string refNumber, string subTotal)
        {

            string s = Fragments.TemplateFragments.SecondFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.ExtendedRequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.FifthTagKey, refNumber);
            s = s.Replace(Placeholders.PlaceholderKeys.FourthTagKey, subTotal);

            return FrameMessage(s);
        }

        public static string BuildShortRequest(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.ThirdFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.ShortRequestAction);

            return FrameMessage(s);
        }

        public static string BuildPaymentMessage(string passPhrase, string paymentType, string billId, string paymentId)
        {

            string s = Fragments.TemplateFragments.FourthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.PaymentAction);
            s = s.Replace(Placeholders.PlaceholderKeys.EighthTagKey, billId);
            s = s.Replace(Placeholders.PlaceholderKeys.NinthTagKey, paymentId);

            return FrameMessage(s);
        }

        public static string BuildTileRequest(string passPhrase, string paymentType, string subTotal, string tileId)
        {

            string s = Fragments.TemplateFragments.FifthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.TileRequestAction);
            s = s.Replace(Placeholders.PlaceholderKeys.FourthTagKey, subTotal);
            s = s.Replace(Placeholders.PlaceholderKeys.SixthTagKey, tileId);

            return FrameMessage(s);
        }

        public static string BuildVoidMessage(string passPhrase, string paymentType, string tileId, string reportId)
        {

            string s = Fragments.TemplateFragments.SixthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.VoidAction);
            s = s.Replace(Placeholders.PlaceholderKeys.SixthTagKey, tileId);
            s = s.Replace(Placeholders.PlaceholderKeys.SeventhTagKey, reportId);

            return FrameMessage(s);
        }

        public static string BuildBalanceMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.SeventhFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.BalanceAction);

            return FrameMessage(s);

        }
        public static string BuildStatusMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.EighthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.StatusAction);

            return FrameMessage(s);
        }

        public static string BuildResultMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.NinthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.ResultAction);

            return FrameMessage(s);
        }

        public static string BuildInquiryMessage(string passPhrase, string paymentType)
        {

            string s = Fragments.TemplateFragments.TenthFragment;
            s = s.Replace(Placeholders.PlaceholderKeys.FirstTagKey, passPhrase);
            s = s.Replace(Placeholders.PlaceholderKeys.SecondTagKey, paymentType);
            s = s.Replace(Placeholders.PlaceholderKeys.ThirdTagKey, CardActions.CardActionCodes.InquiryAction);

            return FrameMessage(s);
        }
    }
}
