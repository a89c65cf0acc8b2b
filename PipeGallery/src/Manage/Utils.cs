/*
 * Formats byte counts and byte rates as readable strings in 1024-based units with two decimals.
 */
using System;

namespace PipeGallery.Manage
{
    public class Utils
    {
        /// <summary>
        /// The thresholds are strict, so exactly 1024 shows as "1024.00 B", while 1536 gives 1.5
        /// and "1.50 KB"; the largest unit is GB.
        /// </summary>
        public static string BytesToStringSize(double bytes)
        {
            if (bytes > (1024 * 1024 * 1024))
            {
                bytes = bytes / (1024 * 1024 * 1024);
                return string.Format("{0} GB", bytes.ToString("0.00"));
            }
            if (bytes > (1024 * 1024))
            {
                bytes = bytes / (1024 * 1024);
                return string.Format("{0} MB", bytes.ToString("0.00"));
            }
            if (bytes > (1024))
            {
                bytes = bytes / (1024);
                return string.Format("{0} KB", bytes.ToString("0.00"));
            }
            return string.Format("{0} B", bytes.ToString("0.00"));

        }

        /// <summary>
        /// The largest unit here is MB/s, so 2 GiB/s shows as "2048.00 MB/s"; a value that fails to
        /// parse back from its own string becomes 0.
        /// </summary>
        public static string BytesToStringSpeed(double bytes)
        {
            double value = bytes * 1000 / 1000;
             
            if (value == 0)
            {
                value = 0;
            }
            else
            {
                if (Double.TryParse(value.ToString(), out value) == false)
                {
                    value = 0;
                }
            }
            if (value > (1024 * 1024))
            {
                value = value / (1024 * 1024);
                return string.Format("{0} MB/s", value.ToString("0.00"));
            }
            if (value > (1024))
            {
                value = value / (1024);
                return string.Format("{0} KB/s", value.ToString("0.00"));
            }
            return string.Format("{0} B/s", value.ToString("0.00"));

        }
    }
}
