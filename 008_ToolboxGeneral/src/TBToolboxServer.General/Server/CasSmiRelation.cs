using System;

namespace Toolbox.General.Server
{
    /// <summary>
    /// An enum that represents relation between cas and smiles of chemical information, obtained from Harmonization web service
    /// </summary>
    [Serializable]
    public enum CasSmiRelation
    {
        /// <summary>
        /// <see cref="GetCasSmiRelation"/> has failed to determine the relation between given cas and smiles
        /// </summary>
        None = 0,

        /// <summary>
        /// There is possibility the structure with the given cas to be different 
        /// </summary>
        Low = 1,

        /// <summary>
        /// There is possibility the structure with the given cas to be different 
        /// </summary>
        Moderate = 3,

        /// <summary>
        /// The structure with given cas represents a subset of the given structure
        /// </summary>
        High = 100000,
    }
}
