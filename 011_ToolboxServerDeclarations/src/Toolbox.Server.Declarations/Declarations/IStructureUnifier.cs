using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations
{
    /// <summary>
    /// Manages Substance comparision (Structure)
    /// </summary>
    public interface IStructureUnifier : RENDALOR.Toolbox.Interfaces.System.ISmilesUnifier
    {
        /// <summary>
        /// Creates InputSmiles that represents original string smiles and its unified representation
        /// </summary>
        /// <param name="inputsmiles"></param>
        /// <returns></returns>
        InputSmiles StringToStructure(string inputsmiles);
        /// <summary>
        /// Creates InputSmiles that represents original string smiles and its unified representation
        /// </summary>
        /// <param name="inputSmiles"></param>
        /// <param name="unifiedSmiles"></param>
        /// <returns></returns>
        InputSmiles StringToStructure(string inputSmiles, string unifiedSmiles);
        /// <summary>
        /// Splits mixture - tests if input smiles string needs to be split
        /// </summary>
        /// <param name="mixture">a Smiles string</param>
        /// <returns>collection of input smiles. if the input was not mixture, the smiles are the same (with double ~)</returns>        
        IReadOnlyList<Smiles> SplitMixture(Smiles mixture);
        /// <summary>
        /// Split mixture that presumes smiles descroption of unconnected compenents (no plus sign)
        /// </summary>
        /// <param name="smiles"></param>
        /// <returns></returns>
        IReadOnlyList<Smiles> SplitDisconnectedComponents(Smiles smiles);
    }
}
