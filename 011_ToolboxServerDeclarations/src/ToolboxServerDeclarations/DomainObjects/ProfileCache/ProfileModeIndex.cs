/*
 * Stores one category's index for each of two profile modes, by substance and by SMILES, with -1
 * meaning not yet set.
 */
using System;
using Toolbox.General.Objects.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Helpers;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache
{
    public class ProfileModeIndex
    {
        public int SubstanceModeIndex { get; private set; }
        public int SmilesModeIndex { get; private set; }

        public ProfileModeIndex()
        {
            // Both indexes start at -1; ProfileCategories treats that as unset and then skips
            // building its bit-index list.
            SubstanceModeIndex = -1;
            SmilesModeIndex = -1;
        }
        public ProfileModeIndex(int substanceMode, int smilesMode)
        {
            SubstanceModeIndex = substanceMode;
            SmilesModeIndex = smilesMode;
        }

        public int GetIndex(ProfileMode pmode)
        {
            if (pmode == ProfileMode.BySmiles)
            {
                return SmilesModeIndex;
            }
            else if (pmode == ProfileMode.BySubstance)
            {
                return SubstanceModeIndex;
            }
            // Any mode other than BySmiles or BySubstance throws here, and SetIndex follows the
            // same rule.
            throw new ArgumentOutOfRangeException($"Not supported profile mode in parameters: {pmode}");
        }

        public void SetIndex(ProfileMode pmode,  int index)
        {
            if (pmode == ProfileMode.BySmiles)
            {
                SmilesModeIndex = index;
            }
            else if (pmode == ProfileMode.BySubstance)
            {
                SubstanceModeIndex = index; 
            }
            else throw new ArgumentOutOfRangeException($"Not supported profile mode in parameters: {pmode}");
        }

    }
}
