/*
 * Builds a model-availability text from a QMRF: its content location, the data's availability
 * note, or both on separate lines when both are set.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
    public class ToolboxQmrfTools
    {
        public static string QmrfModelAvailabilityInfo(IToolboxQmrf qmrf)
        {
            // When qmrf does not implement IToolboxQmrfData, the cast gives null and only
            // ContentLocation is returned.
            var qmrfData = qmrf as IToolboxQmrfData;
            return qmrfData == null || string.IsNullOrEmpty(qmrfData.ModelInformationAvailability) ? qmrf.ContentLocation :
                string.IsNullOrEmpty(qmrf.ContentLocation) ? qmrfData.ModelInformationAvailability : qmrf.ContentLocation + Environment.NewLine + qmrfData.ModelInformationAvailability;
        }
    }
}
