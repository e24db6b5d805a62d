/*
 * Holds one immutable log entry: its text, its kind and the local time it was created. It can
 * format itself as a tab-separated line.
 */
using System;
using System.Globalization;

namespace Toolbox.General.Tools
{
    public class LogInfo
    {
        public readonly string Text;
        public readonly DateTime Time;
        public readonly LogInfoType LogInfoType;

        /// <summary>
        /// Both Error and InitError count as errors, while Warning and Information do not.
        /// </summary>
        public static bool IsErrorType(LogInfoType erType)
        {
            return erType == LogInfoType.Error || erType == LogInfoType.InitError;
        }

        public bool IsError => IsErrorType(LogInfoType);

        /// <summary>
        /// Any kind that is not listed throws, so ToString fails for such an entry.
        /// </summary>
        private static string ErrTypeToString(LogInfoType errType)
        {
            switch (errType)
            {
                case LogInfoType.Warning: return "Warning";
                case LogInfoType.Information: return "Information";
                case LogInfoType.InitError: return "Initialization";
                case LogInfoType.Error: return "Error";
                default:
                    throw new ArgumentOutOfRangeException("errType", errType, null);
            }
        }

        public override string ToString()
        {
            // Time is printed with the invariant culture, so the line does not depend on the
            // machine's regional settings.
            return "[" + Time.ToString(CultureInfo.InvariantCulture) + "]\t" + ErrTypeToString(LogInfoType) + "\t" + Text;
        }

        public LogInfo(string text, LogInfoType logInfoType)
        {
            Text = text;
            LogInfoType = logInfoType;
            Time = DateTime.Now;
        }
    }
}
