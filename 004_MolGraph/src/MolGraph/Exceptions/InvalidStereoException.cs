/*
 * Carries only a message to its MoleculeInitException base and is marked serializable.
 */
#region Using Directives
using System;
using RENDALOR.MolGraph.Exceptions;

#endregion

namespace RENDALOR.MolGraph.Stereo
{
    [Serializable]
    public class  InvalidStereoException: MoleculeInitException
    {
        public InvalidStereoException(string message)
            : base(message)
        {
        }

       }
}
