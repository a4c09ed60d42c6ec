// Stand-in for the scanner SDK's scanner: a capture reads the finger's image file, and the template
// is the image's grey levels scaled to 16 x 16, so the same image always gives the same template.
using System.Drawing;

namespace Suprema
{
    public class UFScanner
    {
        private const int TemplateSide = 16;
        private readonly string imagePath;
        private Bitmap captured;

        internal UFScanner(string imagePath)
        {
            this.imagePath = imagePath;
        }

        public static bool NotSuccess(UFS_STATUS status)
        {
            return status != UFS_STATUS.OK;
        }

        public static UFS_STATUS GetErrorString(UFS_STATUS status, out string text)
        {
            text = status.ToString();
            return UFS_STATUS.OK;
        }

        public UFS_STATUS ClearCaptureImageBuffer()
        {
            captured = null;
            return UFS_STATUS.OK;
        }

        public UFS_STATUS CaptureSingleImage()
        {
            try
            {
                using (Image image = Image.FromFile(imagePath))
                    captured = new Bitmap(image);
                return UFS_STATUS.OK;
            }
            catch (System.Exception)
            {
                return UFS_STATUS.CAPTURE_FAILED;
            }
        }

        /// <summary>
        /// The template here is 256 grey levels of the image scaled to 16 x 16, not a minutiae
        /// template as the SDK extracts, so only an identical image file matches.
        /// </summary>
        public UFS_STATUS ExtractEx(int bufferSize, byte[] template, out int templateSize, out int imageHeight)
        {
            templateSize = 0;
            imageHeight = 0;
            if (captured == null)
                return UFS_STATUS.NO_IMAGE;
            if (TemplateSide * TemplateSide > bufferSize)
                return UFS_STATUS.BUFFER_TOO_SMALL;
            using (Bitmap small = new Bitmap(captured, TemplateSide, TemplateSide))
                for (int y = 0; y < TemplateSide; y++)
                    for (int x = 0; x < TemplateSide; x++)
                    {
                        Color c = small.GetPixel(x, y);
                        template[templateSize++] = (byte)((c.R * 299 + c.G * 587 + c.B * 114) / 1000);
                    }
            imageHeight = captured.Height;
            return UFS_STATUS.OK;
        }

        public UFS_STATUS GetCaptureImageBuffer(out Bitmap bitmap, out int pitch)
        {
            bitmap = captured == null ? null : new Bitmap(captured);
            pitch = captured == null ? 0 : captured.Width;
            return captured == null ? UFS_STATUS.NO_IMAGE : UFS_STATUS.OK;
        }
    }
}
