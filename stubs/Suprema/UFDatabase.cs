// Stand-in for the scanner SDK's database, which is SQL Server there: the rows live in a text file
// named after the connection string's Initial Catalog, in the current directory, one row a line:
// serial, user id, finger index, the two templates in base64, memo, separated by tabs.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace Suprema
{
    public class UFDatabase
    {
        private string path;

        public static bool NotSuccess(UFD_STATUS status)
        {
            return status != UFD_STATUS.OK;
        }

        public static UFD_STATUS GetErrorString(UFD_STATUS status, out string text)
        {
            text = status.ToString();
            return UFD_STATUS.OK;
        }

        /// <summary>
        /// userName and password are ignored in this stub, and the connection string only yields a
        /// file name, while the SDK's Open connects to the database with all three.
        /// </summary>
        public UFD_STATUS Open(string connection, string userName, string password)
        {
            var builder = new DbConnectionStringBuilder();
            object catalog, source;
            try
            {
                builder.ConnectionString = connection;
            }
            catch (ArgumentException)
            {
                return UFD_STATUS.CANNOT_OPEN;
            }
            if (!builder.TryGetValue("Initial Catalog", out catalog) || string.IsNullOrEmpty(catalog as string)
                || !builder.TryGetValue("Data Source", out source) || string.IsNullOrEmpty(source as string))
                return UFD_STATUS.CANNOT_OPEN;
            path = catalog + ".txt";
            return UFD_STATUS.OK;
        }

        public UFD_STATUS Close()
        {
            path = null;
            return UFD_STATUS.OK;
        }

        public UFD_STATUS AddData(string userId, int fingerIndex, byte[] template1, int template1Size, byte[] template2, int template2Size, string memo)
        {
            List<string[]> rows = ReadRows();
            rows.Add(new[] { (rows.Count + 1).ToString(), userId, fingerIndex.ToString(),
                ToBase64(template1, template1Size), ToBase64(template2, template2Size), memo });
            WriteRows(rows);
            return UFD_STATUS.OK;
        }

        public UFD_STATUS UpdateDataByUserInfo(string userId, int fingerIndex, byte[] template1, int template1Size, byte[] template2, int template2Size, string memo)
        {
            List<string[]> rows = ReadRows();
            string[] row = rows.FirstOrDefault(r => r[1] == userId && r[2] == fingerIndex.ToString());
            if (row == null)
                return UFD_STATUS.NOT_FOUND;
            row[3] = ToBase64(template1, template1Size);
            row[4] = ToBase64(template2, template2Size);
            row[5] = memo;
            WriteRows(rows);
            return UFD_STATUS.OK;
        }

        /// <summary>
        /// Both templates of every row, with their sizes and their row's serial, aligned by position.
        /// </summary>
        public UFD_STATUS GetTemplateListWithSerial(out byte[][] templates, out int[] templateSizes, out int templateCount, out int[] serials)
        {
            List<string[]> rows = ReadRows();
            templates = rows.SelectMany(r => new[] { Convert.FromBase64String(r[3]), Convert.FromBase64String(r[4]) }).ToArray();
            templateSizes = templates.Select(t => t.Length).ToArray();
            templateCount = templates.Length;
            serials = rows.SelectMany(r => new[] { int.Parse(r[0]), int.Parse(r[0]) }).ToArray();
            return rows.Count == 0 ? UFD_STATUS.NO_DATA : UFD_STATUS.OK;
        }

        public UFD_STATUS GetDataBySerial(int serial, out string userId, out int fingerIndex, byte[] template1, out int template1Size, byte[] template2, out int template2Size, out string memo)
        {
            string[] row = ReadRows().FirstOrDefault(r => r[0] == serial.ToString());
            userId = memo = "";
            fingerIndex = template1Size = template2Size = 0;
            if (row == null)
                return UFD_STATUS.NOT_FOUND;
            userId = row[1];
            fingerIndex = int.Parse(row[2]);
            template1Size = CopyTemplate(row[3], template1);
            template2Size = CopyTemplate(row[4], template2);
            memo = row[5];
            return UFD_STATUS.OK;
        }

        private List<string[]> ReadRows()
        {
            if (!File.Exists(path))
                return new List<string[]>();
            return File.ReadAllLines(path).Where(l => l != "").Select(l => l.Split('\t')).ToList();
        }

        private void WriteRows(List<string[]> rows)
        {
            File.WriteAllLines(path, rows.Select(r => string.Join("\t", r)));
        }

        private static string ToBase64(byte[] template, int size)
        {
            return Convert.ToBase64String(template, 0, size);
        }

        private static int CopyTemplate(string base64, byte[] buffer)
        {
            byte[] template = Convert.FromBase64String(base64);
            template.CopyTo(buffer, 0);
            return template.Length;
        }
    }
}
