/*
 * Converts between Version and text, with fixed results for empty or unparsable text.
 */
using System;

namespace Toolbox.General.Tools
{
    public static class VersionTools
    {
        public static string VersionToText(Version version)
        {
            return version.ToString();
        }

        public static Version TextToVersion(string versionText)
        {
            // Null or empty text gives version 1.0.
            if (string.IsNullOrEmpty(versionText))
                return new Version(1, 0);
            Version v;
            // Unparsable text leaves v null, so the method returns null.
            Version.TryParse(versionText, out v);
            return v;
        }
    }
}
