// Stand-in for the scanner SDK's scanner manager: the environment variable FINGER_IMAGE names the
// image file of the finger on the sensor. Unset, no scanner is attached; set, one scanner is.
using System;
using System.Collections.Generic;

namespace Suprema
{
    public class UFScannerManager
    {
        public List<UFScanner> Scanners { get; } = new List<UFScanner>();

        public UFScannerManager(object owner)
        {
        }

        public UFS_STATUS Init()
        {
            Scanners.Clear();
            string image = Environment.GetEnvironmentVariable("FINGER_IMAGE");
            if (!string.IsNullOrEmpty(image))
                Scanners.Add(new UFScanner(image));
            return UFS_STATUS.OK;
        }

        public UFS_STATUS Uninit()
        {
            Scanners.Clear();
            return UFS_STATUS.OK;
        }
    }
}
