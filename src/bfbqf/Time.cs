using System;
using System.Runtime.InteropServices;

namespace bfbqf
{
    public class Time
    {
        [StructLayout(LayoutKind.Sequential)]
        struct SYSTEMTIME
        {
            public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetLocalTime(ref SYSTEMTIME Time);

        /// <summary>
        /// Sets the system clock to the given local time through the Windows API; false where it
        /// is refused or there is no such API.
        /// </summary>
        public static bool SetDate(DateTime Date)
        {
            SYSTEMTIME st = new SYSTEMTIME
            {
                wYear = (ushort)Date.Year,
                wMonth = (ushort)Date.Month,
                wDayOfWeek = (ushort)Date.DayOfWeek,
                wDay = (ushort)Date.Day,
                wHour = (ushort)Date.Hour,
                wMinute = (ushort)Date.Minute,
                wSecond = (ushort)Date.Second,
                wMilliseconds = (ushort)Date.Millisecond
            };
            try
            {
                return SetLocalTime(ref st);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
