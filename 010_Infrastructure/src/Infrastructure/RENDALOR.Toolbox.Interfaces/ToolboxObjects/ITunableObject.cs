/*
 * Options are exchanged as one string: GetOptions reads it for a task, SetOptions replaces it, and
 * FormatOptions turns a string into a read-only list of strings.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface ITunableObject
    {
        string GetOptions(IToolboxTask task);
        void SetOptions(string newOptions);
        IReadOnlyList<string> FormatOptions(string options);
        string ClientOptionsModule { get; }
    }
}
