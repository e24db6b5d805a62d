/*
 * Holds a substance's identifiers: one CAS number plus integer and string ids, with rendering to
 * text that can skip labels and apply a limit.
 */
using System.Collections.Generic;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Id
{
    public interface IIdCollection
    {
        void Clear();

        bool IsEmpty { get; }

        CasNumber Cas { get; }
       
        IEnumerable<IntegerId> IntegerIds { get; }

        IEnumerable<StringId> StringIds { get; }

        /// <summary>
        /// skipLabels is params, so callers may pass none.
        /// </summary>
        IEnumerable<string> ToTextList(params string[] skipLabels);

        string ToText(string separator, int limit, params string[] skipLabels);
    }
}
