using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.ExtraAction;
using Toolbox.General.Helper;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    using System;

    public interface IHelpBit
    {
        /// <summary>
        /// Owner
        /// </summary>
        IChemListHelper Producer { get; }

        /// <summary>
        /// Message type
        /// </summary>
        HelpBitType Type { get; }

        /// <summary>
        /// if true, this bit will not be used to compute notwithstanding.
        /// </summary>
        bool Ignored { get; set; }

        /// <summary>
        /// Content of this bit. Good practice is to provide it in a way allowing for transferring information to GUIs
        /// via localization
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Guid identifying the calculator that marks this bit.
        /// </summary>
        Guid MarkByWsCalculatorGuid { get; }

        /// <summary>
        /// When true, entries with the same SMILES as the target are highlighted.
        /// </summary>
        bool HighlightSameSmilesAsTarget { get; }
        /// <summary>
        /// Extra actions offered together with this bit.
        /// </summary>
        System.Collections.Generic.IEnumerable<ExtraActionInfo> Actions { get; }
    }
}
