using RENDALOR.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.System
{
    /// <summary>
    /// Provides smiles interpreter
    /// </summary>
    [ToolboxServerModule(true, true, "Smiles interpreter")]
    [ToolboxClientModule(true, true, "Smiles interpreter")]
    public interface IToolboxSmilesIntepreter : IToolboxModule, IToolboxModuleAbout
    {
        /// <summary>
        /// Error definitio of that object
        /// </summary>
        event EventHandler<SmilesErrorEventArgs> Error;

        /// <summary>
        /// Determines whether the definition contains stereo definition. 
        /// Might be in compliance with HELM - STEREO format
        /// </summary>
        /// <param name="smiles">string smiles definition</param>
        /// <returns>Smiles with stereo definition</returns>
        bool ContainsStereo(string smiles);

        /// <summary>
        /// Determines whether the smiles is define in stereo smiles definition
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>whether the smiles is in sterwo smiles definition</returns>
        bool IsStereoSmiles(string smiles);

        /// <summary>
        /// Determines whether the smiles definition is mixture
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>Is provided definitino mixture?</returns>
        bool IsMixture(string smiles);

        /// <summary>
        /// Determines whether the smiles is poymer representation
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>Is provided smiles definitino polymer?</returns>
        bool IsPolymer(string smiles);

        /// <summary>
        /// Determines whether the smiles is inorganic
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>Is provided smiles inorganic?</returns>
        bool IsInorganic(string smiles);

        /// <summary>
        /// Determines whether the smiles is radical
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>Is provided smiles radical?</returns>
        bool IsRadical(string smiles);

        /// <summary>
        /// Gets the total charge of the provided compound
        /// </summary>
        /// <param name="smiles">smiles that should be tested</param>
        /// <returns>Total charge of the molecule</returns>
        int TotalCharge(string smiles);

        /// <summary>
        /// Provides te aromaticity kekule form of the molecule
        /// </summary>
        /// <param name="smiles">smiles that should be converted</param>
        /// <returns>Aromaticity kekule form</returns>
        string ToKekuleForm(string smiles);

        /// <summary>
        /// Unify smiles it too same form as other modules use different style of smiles conversion.
        /// </summary>
        /// <param name="smiles">input smiles</param>
        /// <returns>unified smiles</returns>
        string Unify(string smiles);

        /// <summary>
        /// Unify smiles just into 2D form and activates only unification provided in the fiorm 2D. 
        /// The smiles SHOULD keeps all neccessary data.
        /// </summary>
        /// <param name="smiles">input smiles</param>
        /// <returns>unified smiles</returns>
        string UnifyTo2D(string smiles);


        /// <summary>
        /// By splitting the smiles by delimiter '.', the final smiles is composed of the sequence of 
        /// the sep smiles. In the case of the mixture, the final smiles is composed from several constituents
        /// delimited by '.' character.
        /// </summary>
        /// <param name="smiles">smiles provide that will be translated into multiple parts</param>
        /// <returns>translated smiles</returns>
        IReadOnlyList<string>  SmilesToMixture(string smiles);
    }
}
