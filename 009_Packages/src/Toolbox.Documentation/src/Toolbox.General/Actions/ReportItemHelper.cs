namespace RENDALOR.Toolbox.Predictions.Specific
{
    /// <summary>
    /// Static class to help process arbitrary report items
    /// </summary>
    public static class ReportItemHelper
    {
        /// <summary>
        /// Check for any desired tags in text (&lt;b&gt;, &lt;i&gt;, etc), and then remove
        /// them from the text. The isBold, isItalic and isUnderlined flags report the tags found.
        /// </summary>
        /// <param name="inText">The input text</param>
        /// <param name="isBold">Outgoing bold tag</param>
        /// <param name="isItalic">Outgoing italic tag</param>
        /// <param name="isUnderlined">Outgoing underlined tag</param>
        /// <returns>The new, de-tagged string</returns>
        public static string CheckForTags(this string inText, out bool isBold, out bool isItalic, out bool isUnderlined)
        {
            isBold = false;
            isItalic = false;
            isUnderlined = false;

            // Null, empty and strings shorter than one three-character tag are returned unchanged,
            // with all flags false.
            if (string.IsNullOrEmpty(inText) || inText.Length < 3)
                return inText; // a blank string can have nothing wrong with it.


            string returnString = inText;
            bool changed;
            do
            {
                bool changedThisTime = false;
                // Safe because the length is at least 3 here, from the guard above and the loop
                // condition below.
                string startTag = returnString.Substring(0, 3);

                if (string.Equals(startTag, "<b>", System.StringComparison.OrdinalIgnoreCase) && returnString.Length >= 7)
                {
                    // Drops the three-character opening tag and the last four characters, the
                    // length of a closing tag such as "</b>". For example, "<b>Hi</b>" (9 chars)
                    // becomes Substring(3, 2) = "Hi". The length check keeps the count from going
                    // negative.
                    returnString = returnString.Substring(3, returnString.Length - 7).Trim();
                    isBold = true;
                    changedThisTime = true;
                }

                if (string.Equals(startTag, "<i>", System.StringComparison.OrdinalIgnoreCase) && returnString.Length >= 7)
                {
                    returnString = returnString.Substring(3, returnString.Length - 7).Trim();
                    isItalic = true;
                    changedThisTime = true;
                }

                if (string.Equals(startTag, "<u>", System.StringComparison.OrdinalIgnoreCase) && returnString.Length >= 7)
                {
                    returnString = returnString.Substring(3, returnString.Length - 7).Trim();
                    isUnderlined = true;
                    changedThisTime = true;
                }

                // Repeats for nested tags: "<b><i>x</i></b>" becomes "<i>x</i>", then "x", setting
                // both flags. Stops below 3 characters so Substring(0, 3) cannot throw.
                changed = changedThisTime && returnString.Length >= 3;

            } while (changed);

            return returnString;
        }
    }
}
