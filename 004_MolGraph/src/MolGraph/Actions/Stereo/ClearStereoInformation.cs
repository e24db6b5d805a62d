/*
 * Strips stereo marks. The string form drops every '@', '/' and '\' character and keeps all other
 * characters in order. The graph form sets each node's parity to Unspecified.
 */
#region Using Directives

using System.Linq;
using System.Text;
using RENDALOR.MolGraph.Declarations;

#endregion

namespace RENDALOR.MolGraph.Stereo
{
    public static class ClearStereoInformation
    {
        public static readonly char[] StereoTokens = { '@', '/', '\\' };

        public static string ClearStereo(this string molecule)
        {
            // Null or empty input is returned unchanged. For example, "C[C@H](O)N" becomes
            // "C[CH](O)N".
            if (string.IsNullOrEmpty(molecule))
                return molecule;

            var str = new StringBuilder(molecule.Length);
            for (var i = 0; i < molecule.Length; i++)
            {
                if (StereoTokens.Contains(molecule[i])) continue;
                str.Append(molecule[i]);
            }

            return str.ToString();
        }

        public static void ClearStereo(this IEditableAtomsGraph molecule)
        {
            // A null or empty graph is skipped without error.
            if (molecule == null || molecule.Count == 0)
                return;

            foreach (var node in molecule)
            {
                node.Parity = Declarations.AtomQualifiers.Parity.Unspecified;
            }
        }
    }
}
