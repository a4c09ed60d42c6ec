/*
 * Exposes fingerprint scanner operations to COM clients. It can count attached scanners, save one
 * captured image as a JPEG, enroll a finger by capturing it twice and storing both templates in a
 * database, and identify a finger against every stored template. Each method builds its own
 * scanner manager, calls Init before reading the Scanners list, and uses only the first scanner. A
 * finally block releases the manager, and the database where one was opened, so early returns
 * still clean up. Results come back as strings, "true" on success and a message otherwise. After a
 * match, Identify also leaves the matched record in the public Ret fields for the caller to read.
 */
using Suprema;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SupremaCom
{
    /// <summary>
    /// AutoDual lets COM clients call through a vtable or through IDispatch. The ProgId is the name
    /// that script and late-bound clients use to create the object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("SupremaCom.SupremaTS")]
    public class SupremaTS
    {

        /// <summary>
        /// Capacity of every template buffer, passed to ExtractEx as the maximum. The actual length
        /// comes back through the out parameter, and only that length is stored or matched.
        /// </summary>
        private const int MAX_TEMPLATE_SIZE = 1024;
        //--------------------------Vars
        public int RetSerialId = 0;
        /// <summary>
        /// Together with RetSerialId, these fields are filled by Identify on a match. Identify
        /// clears the serial and user id at the start, but the finger index and memo change only
        /// when GetDataBySerial succeeds.
        /// </summary>
        public int RetFingerIndex = 0;
        public string RetUserId = "";
        public string RetMemo = "";

        //--------------------------Functions
        public int ScannersCount()
        {
            UFS_STATUS ret;
            // Returns 0 both when Init fails and when no scanner is attached. Uninit in the
            // finally block runs after the count has been read.
            UFScannerManager scannerManager = new UFScannerManager(null);

            try
            {
                ret = scannerManager.Init();
                if (UFScanner.NotSuccess(ret))
                    return 0;

                return scannerManager.Scanners.Count;
            }
            finally
            {
                ret = scannerManager.Uninit();
            }
        }
        /// <summary>
        /// Saves one capture from the first scanner. An empty PicFileName saves to "Finger.jpg", a
        /// relative path resolved against the current working directory.
        /// </summary>
        public string Capture(string PicFileName)
        {
            UFS_STATUS ret;
            UFScannerManager scannerManager = new UFScannerManager(null);

            try
            {
                ret = scannerManager.Init();
                if (UFScanner.NotSuccess(ret))
                    return "Cant Init";

                if (scannerManager.Scanners.Count <= 0)
                    return "Scanner Not Found";

                UFScanner scanner = null;
                scanner = scannerManager.Scanners[0];

                ret = scanner.ClearCaptureImageBuffer();
                // The buffer is cleared first so it holds only this capture. Only the status of
                // CaptureSingleImage is checked here.
                ret = scanner.CaptureSingleImage();
                if (UFScanner.NotSuccess(ret))
                    return "Cant Capture1";

                Bitmap bitmap;
                int pitch;
                // The status of GetCaptureImageBuffer is not assigned to ret, so the check below
                // still sees the capture status.
                scanner.GetCaptureImageBuffer(out bitmap, out pitch);



                // The using block disposes the bitmap once it has been saved.
                using (bitmap)
                    if (PicFileName != "")
                        bitmap.Save(PicFileName, ImageFormat.Jpeg);
                    else
                        bitmap.Save("Finger.jpg", ImageFormat.Jpeg);

                if (ret == UFS_STATUS.OK)
                    return "true";
                else
                    return "false";

               

            }
            finally
            {
                ret = scannerManager.Uninit();
            }
        }
        //---------------------------------------Insert or Update to DataBase
        public string Enroll(string ServerName, string AuthType, string SQLUserName, string SqlPass, string DBName, bool IsInsert, string UserID, int FingerIndex, string Memo = "", string PicFileName = "NONE")
        {
            // Enrollment opens the database before touching the scanner, so a database failure
            // returns before any capture. It then stores two templates of the same finger, and
            // IsInsert chooses between adding a row and updating the user's existing data.
            UFD_STATUS dbret;
            UFS_STATUS ret;
            UFDatabase db = new UFDatabase();
            UFScannerManager scannerManager = new UFScannerManager(null);

            try
            {

                //---------------------------------------Vars-----------------------------

                string cs;
                // Only the exact value "WIN" selects integrated Windows authentication. Any other
                // value builds a SQL login from SQLUserName and SqlPass. All parameters are
                // concatenated into the string as given.
                if (AuthType == "WIN")
                {
                    cs = "Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=False;" +
                                "Initial Catalog=" + DBName + "; Data Source=" + ServerName;
                }
                else
                {
                    cs = "Provider=SQLOLEDB.1;Password=" + SqlPass + ";Persist Security Info=False;" +
                    "User ID=" + SQLUserName + ";Initial Catalog=" + DBName + ";Data Source=" + ServerName;

                }


                dbret = db.Open(cs, null, null);
                if (UFDatabase.NotSuccess(dbret))
                {
                    return "Cant Open DB";
                }
                


                //-------------------Capture First

                byte[] probeTemplate = new byte[MAX_TEMPLATE_SIZE];
                int probeTemplateLength;
                byte[] probeTemplate2 = new byte[MAX_TEMPLATE_SIZE];

                ret = scannerManager.Init();
                if (UFScanner.NotSuccess(ret))
                    return "ارتباط با دستگاه برقرار نشد!";
                    
                if (scannerManager.Scanners.Count <= 0)
                {
                    return "Scanner Not Found";
                }
                    
                UFScanner scanner = null;
                int probeTemplate2Length, height;
                scanner = scannerManager.Scanners[0];

                ret = scanner.ClearCaptureImageBuffer();
                // The statuses from clearing and capturing are overwritten, so only the ExtractEx
                // result decides whether the first scan failed.
                ret = scanner.CaptureSingleImage();
                //Use ExtractEx
                ret = scanner.ExtractEx(MAX_TEMPLATE_SIZE, probeTemplate, out probeTemplateLength, out height);

                if (UFScanner.NotSuccess(ret))
                {
                    
                    return "اسکن صورت نگرفت لطفا انگشت را بصورت صحیح روی دستگاه قرار دهید!";
                }
                    

                // The image comes from the first capture and is saved before the second capture
                // replaces the buffer. It is skipped when PicFileName keeps its "NONE" default.
                if (PicFileName != "NONE")
                {
                    Bitmap bitmap;
                    int pitch;
                    scanner.GetCaptureImageBuffer(out bitmap, out pitch);
                    using (bitmap)
                        bitmap.Save(PicFileName, ImageFormat.Jpeg);
                }

                // MessageBox.Show is modal and blocks until the user dismisses it, which gives
                // them time to lift and replace the finger before the second scan.
                MessageBox.Show("انگشت را برداشته  و مجددا روی دستگاه قرار دهید!");

                //-----------------------------second capture

                ret = scanner.ClearCaptureImageBuffer();
                ret = scanner.CaptureSingleImage();

                
                ret = scanner.ExtractEx(MAX_TEMPLATE_SIZE, probeTemplate2, out probeTemplate2Length, out height);
                int sc = 0;
                // Trace: if the first second-scan fails, retries run with sc at 1, 2 and 3. A
                // failure at sc 3 returns an error, so the second template gets at most four
                // attempts. Any successful extraction ends the loop.
                while (UFScanner.NotSuccess(ret))
                {
                    sc++;
                    MessageBox.Show("انگشت را برداشته  و مجددا روی دستگاه قرار دهید!");
                    ret = scanner.ClearCaptureImageBuffer();
                    ret = scanner.CaptureSingleImage();

                    ret = scanner.ExtractEx(MAX_TEMPLATE_SIZE, probeTemplate2, out probeTemplate2Length, out height);
                    if (sc >= 3 && UFScanner.NotSuccess(ret))
                    {
                        return "اسکن دوم صورت نگرفت لطفا انگشت را بصورت صحیح روی دستگاه قرار دهید!";
                    }
                }

                //-------------- Insert or Update
                if (IsInsert)
                    dbret = db.AddData(UserID, FingerIndex, probeTemplate, probeTemplateLength, probeTemplate2, probeTemplate2Length, Memo);
                else
                    dbret = db.UpdateDataByUserInfo(UserID, FingerIndex, probeTemplate, probeTemplateLength, probeTemplate2, probeTemplate2Length, Memo);

                

                // Both templates and their lengths were written in one call, so a failure here
                // leaves the method without a stored enrollment and reports "Cant Add to
                // DataBase".
                if (UFDatabase.NotSuccess(dbret))
                {
                    return "Cant Add to DataBase";

                }
                else
                    return "true";

            }
            finally
            {
                // Runs on every return path, including when the database failed to open or the
                // scanner failed to initialise.
                dbret = db.Close();
                ret = scannerManager.Uninit();
            }

        }
        //-------------------------------Identify
        public string Identify(string ServerName, string AuthType, string SQLUserName, string SqlPass, string DBName, string PicFileName = "NONE")
        {

            // Identification loads every stored template before scanning. It then matches one live
            // capture against that list and reads back the matched record by its serial.
            UFD_STATUS dbret;
            UFS_STATUS ret;
            UFM_STATUS mtret;
            UFDatabase db = new UFDatabase();
            UFScannerManager scannerManager = new UFScannerManager(null);

            UFScanner scanner = null;

            try
            {

                // The match fields are cleared so a failed or unmatched call does not leave the
                // previous serial and user id in place.
                RetSerialId = 0;
                RetUserId = "";

                //-------------------------------vars----------------------------------------

                UFMatcher matcher;
                string cs;
                // Same connection string rules as Enroll: "WIN" means integrated security, and
                // anything else means a SQL login.
                if (AuthType == "WIN")
                {
                    cs = "Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=False;" +
                                "Initial Catalog=" + DBName + "; Data Source=" + ServerName;
                }
                else
                {
                    cs = "Provider=SQLOLEDB.1;Password=" + SqlPass + ";Persist Security Info=False;" +
                    "User ID=" + SQLUserName + ";Initial Catalog=" + DBName + ";Data Source=" + ServerName;

                }


                //---------------Open DB

                dbret = db.Open(cs, null, null);
                if (UFDatabase.NotSuccess(dbret))
                {
                    return "Cant Open DataBase";
                }

                //---------------Get Template
                byte[] probeTemplate = new byte[MAX_TEMPLATE_SIZE];
                int probeTemplateLength;
                byte[][] serializedTemplateList = null;
                int[] userIDList = null;
                int[] serialList = null;
                int serializedTemplateListMaxLength;
                // The returned lists are parallel: position i in the template list belongs to
                // userIDList[i] and serialList[i]. Any failure is reported as "Table Is Empty".
                dbret = db.GetTemplateListWithSerial(out serializedTemplateList,
                    out userIDList, out serializedTemplateListMaxLength, out serialList);
                if (UFDatabase.NotSuccess(dbret))
                {
                    string Text;
                    UFDatabase.GetErrorString(dbret, out Text);
                    return "Table Is Empty";
                }

                ret = scannerManager.Init();
                if (UFScanner.NotSuccess(ret))
                {
                    string scannerErrorText;
                    UFDatabase.GetErrorString(dbret, out scannerErrorText);
                    return "Cant Init";
                }
                if (scannerManager.Scanners.Count <= 0)
                    return "Scanner Not Found";



                scanner = scannerManager.Scanners[0];


                int imageHeight;
                ret = scanner.ClearCaptureImageBuffer();
                ret = scanner.CaptureSingleImage();
                // As in Enroll, only the extraction status is checked after clearing and
                // capturing.
                ret = scanner.ExtractEx(MAX_TEMPLATE_SIZE, probeTemplate, out probeTemplateLength, out imageHeight);
                if (UFScanner.NotSuccess(ret))
                {
                    string Text;
                    UFScanner.GetErrorString(ret, out Text);
                    return "Cant Capture";
                }

                matcher = new UFMatcher();
                matcher.SecurityLevel = 3;
                int index;

                // The probe is compared with every serialized template. The returned index is a
                // position in the parallel lists, or -1 when no template matched at the configured
                // security level.
                mtret = matcher.Identify(probeTemplate, probeTemplateLength, serializedTemplateList,
                    userIDList, serializedTemplateListMaxLength, 5000, out index);
                if (UFMatcher.NotSuccess(mtret))
                {
                    string Text;
                    UFMatcher.GetErrorString(mtret, out Text);
                    return Text;
                }
                
                
                if (index != -1)
                {
                    byte[] SerializedTemplate = new byte[MAX_TEMPLATE_SIZE];
                    int SerializedTemplateLength;
                    byte[] SerializedTemplate2 = new byte[MAX_TEMPLATE_SIZE];
                    // Converts the list position into the database serial. For example, index 2
                    // takes serialList[2].
                    RetSerialId = serialList[index];

                    int SerializedTemplateLength2;
                    // The out parameters write straight into the public Ret fields. If the lookup
                    // fails, only RetSerialId is reset before the error text is returned.
                    dbret = db.GetDataBySerial(RetSerialId, out RetUserId, out RetFingerIndex,
                    SerializedTemplate, out SerializedTemplateLength,
                    SerializedTemplate2, out SerializedTemplateLength2, out RetMemo);
                    if (UFDatabase.NotSuccess(dbret))
                    {
                        string Text;
                        RetSerialId = 0;
                        UFDatabase.GetErrorString(dbret, out Text);
                        return Text;
                    }

                    // The image is saved only on a match. The scanner buffer still holds the probe
                    // capture at this point.
                    if (PicFileName != "NONE")
                    {
                        Bitmap bitmap;
                        int pitch;
                        scanner.GetCaptureImageBuffer(out bitmap, out pitch);
                        using (bitmap)
                            bitmap.Save(PicFileName, ImageFormat.Jpeg);
                    }
                    return "true";

                }
                else
                {
                    return "Not Found!";

                }
                

            }
            finally
            {
                
                // The scanner is released before the database is closed. Both happen whether the
                // method matched, failed or returned early.
                ret = scannerManager.Uninit();
                dbret = db.Close();
            }
        }



    }
}
