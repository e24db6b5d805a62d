using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Normalization;
using RENDALOR.MolGraph.SMILES;
using Toolbox.General.System;

namespace RENDALOR.Toolbox.ServiceImplement
{
    /// <summary>
    /// SMILES services of the Toolbox over MolGraph: canonical (aromatic, Kekulé and 2D) SMILES and what a structure is made of.
    /// Errors of the normalization are reported through <see cref="Error"/> and give an empty SMILES.
    /// </summary>
    public class ToolboxSmilesIntepreter : IToolboxSmilesIntepreter
    {
        private readonly MoleculeUnifier _unifier;
        private readonly MoleculeUnifier _kekuleUnifier;

        public ToolboxSmilesIntepreter()
        {
            _unifier = new MoleculeUnifier(new SmilesParser(), NormalizationFlowFactory.MoleculeCanonic());
            _kekuleUnifier = new MoleculeUnifier(new SmilesParser(), NormalizationFlowFactory.MoleculeKekuleCanonic());
            _unifier.ErrorOccured += OnError;
            _kekuleUnifier.ErrorOccured += OnError;
        }

        public event EventHandler<SmilesErrorEventArgs> Error;

        public string Donator => "RENDALOR";

        public string Description => "Smiles interpreter";

        public string Author => "RENDALOR";

        public string Version => typeof(ToolboxSmilesIntepreter).Assembly.GetName().Version.ToString();

        /// <summary>True when the unified structure keeps stereo information (it differs from its 2D form).</summary>
        public bool ContainsStereo(string smiles) => Unify(smiles) != UnifyTo2D(smiles);

        public bool IsStereoSmiles(string smiles) => smiles != null && smiles.IndexOfAny(new[] { '@', '/', '\\' }) >= 0;

        public bool IsMixture(string smiles) => SmilesToMixture(smiles).Count > 1;

        public bool IsPolymer(string smiles) => !string.IsNullOrEmpty(smiles) && SmilesParser.IsPolymer(smiles);

        /// <summary>True for a structure without carbon.</summary>
        public bool IsInorganic(string smiles) => Parse(smiles)?.All(x => x.Element != ChemicalElement.C) ?? false;

        public bool IsRadical(string smiles) => Parse(smiles)?.Any(x => x.Radical != Radical.none) ?? false;

        public int TotalCharge(string smiles) => Parse(smiles)?.Sum(x => (int)x.Charge) ?? 0;

        public string ToKekuleForm(string smiles) => _kekuleUnifier.UnifyToSmiles(smiles);

        public string Unify(string smiles) => _unifier.UnifyToSmiles(smiles);

        public string UnifyTo2D(string smiles) => _unifier.UnifyTo2DSmiles(smiles);

        /// <summary>The unified SMILES of the disconnected parts of the structure.</summary>
        public IReadOnlyList<string> SmilesToMixture(string smiles)
        {
            var molecule = Parse(smiles);
            return molecule == null ? new List<string>() : new MixtureAnylizer().SplitToSmiles(molecule).Select(Unify).ToList();
        }

        private Molecule Parse(string smiles)
        {
            try
            {
                return new SmilesParser().Parse(smiles);
            }
            catch (Exception e)
            {
                Error?.Invoke(this, new SmilesErrorEventArgs(smiles, e.Message, e.GetType().Name, nameof(SmilesParser)));
                return null;
            }
        }

        private void OnError(object sender, ErrorSummaryEventArgs e)
        {
            Error?.Invoke(this, new SmilesErrorEventArgs(e.InputMolecule, e.ErrorDescription, e.ErrorType, e.ErrorModuleName));
        }
    }
}
