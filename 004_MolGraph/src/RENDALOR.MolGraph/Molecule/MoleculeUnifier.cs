/*
 * Turns SMILES text or an existing molecule graph into normalized form by running a
 * NormalizationFlow over it in place. Parse and normalization failures are reported through the
 * ErrorOccured event. After reporting, the failure is either rethrown or turned into a null result
 * (an empty string for the SMILES methods), depending on the throwExceptions flag. InitAsItIs
 * parses and assigns implicit qualifiers without normalizing.
 */
using System;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Exceptions;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.Normalization;
using RENDALOR.MolGraph.Parsers;
using RENDALOR.MolGraph.SMILES;

namespace RENDALOR.MolGraph {
    public sealed class MoleculeUnifier {
        /// <summary>
        /// When false, handled failures are reported through the event and give null instead of
        /// propagating.
        /// </summary>
        private readonly bool _throwExceptions;
        private readonly IMoleculeParser _smilesParser;
        private readonly NormalizationFlow _normalizationFlow;
        public string Version { get { return _normalizationFlow.Version; } }

        public MoleculeUnifier(IMoleculeParser smilesParser, NormalizationFlow initMolecule, bool throwExceptions = false) {
            _throwExceptions = throwExceptions;
            _smilesParser = smilesParser;
            _normalizationFlow = initMolecule;
        }

        /// <summary>
        /// inputMedium is only the text shown in error reports. Without it, the molecule's own
        /// SMILES is used, or a fixed message if generating that SMILES throws. Only
        /// MoleculeOperationException is caught here; any other exception from Modify propagates.
        /// </summary>
        private IEditableAtomsGraph Normalize(IEditableAtomsGraph molecule, string inputMedium = null) {
            if (inputMedium == null) {
                try {
					inputMedium = molecule.DayligthSMILES;
                }
                catch(Exception) {
                    inputMedium = "Could not generate SMILES.";
                }
                
            }

            try {
                _normalizationFlow.Modify(molecule);
            }
            catch (MoleculeOperationException e) {
                OnErrorOccured(inputMedium, e.ModuleName, e);
                if (_throwExceptions) throw;
                return null;
            }

            // The same instance that was passed in is returned, now modified in place.
            return molecule;
        }

        public IEditableAtomsGraph Unify(IEditableAtomsGraph molecule) {
            return Normalize(molecule);
        }

        public Molecule InitAsItIs(string unifiedSmiles) {
            Molecule m;
            try {
                m = _smilesParser.Parse(unifiedSmiles);
                // The specific catches come before the general Exception catch so that each
                // failure is reported under its own module name.
                m.DefineImplicitQualifiers(FactoryAtomConfig.GetDefaultDefineAtom());
            }
            catch (ParseException e) {
                OnErrorOccured(unifiedSmiles, "InitAsItIs.Parse Input", e);
                if (_throwExceptions) throw;
                return null;
            }
            catch (MoleculeAggregateException e) {
                OnErrorOccured(unifiedSmiles, "InitAsItIs.Define Valence", e);
                if (_throwExceptions) throw;
                return null;
            }
            catch (Exception e) {
                OnErrorOccured(unifiedSmiles, "InitAsItIs.Unknown", e);
                if (_throwExceptions) throw;
                return null;
            }

            return m;
        }

        public IEditableAtomsGraph UnifyToMolecule(string medium) {
            Molecule m;
            try {
                m = _smilesParser.Parse(medium);
            }
            catch (ParseException e) {
                OnErrorOccured(medium, "UnifySmiles.Parse Input", e);
                if (_throwExceptions) throw;
                return null;
            }
            catch (MoleculeAggregateException e) {
                OnErrorOccured(medium, "UnifySmiles.Define Valence", e);
                if (_throwExceptions) throw;
                return null;
            }
            catch (Exception e) {
                OnErrorOccured(medium, "UnifySmiles.Unknown", e);
                if (_throwExceptions) throw;
                return null;
            }

            // The original input text is passed on so that a normalization failure reports what
            // the caller supplied.
            return Normalize(m, medium);
        }

        public string UnifyToSmiles(string medium) {
            var molecule = UnifyToMolecule(medium);
            return (molecule == null) ? string.Empty : molecule.DayligthSMILES;
        }

        public string UnifyTo2DSmiles(string medium) {
            var molecule = UnifyToMolecule(medium);
            if (molecule == null) return string.Empty;

            // Clears the stereo data from the already normalized molecule and then normalizes it
            // again. The result of that second pass is discarded, and the molecule modified in
            // place is serialized.
            Stereo.ClearStereoInformation.ClearStereo(molecule);
            Unify(molecule);

            return molecule.DayligthSMILES;
        }

        public event ErrorInitFromSmiles ErrorOccured;

        private void OnErrorOccured(string smiles, string moduleName, Exception e) {
            // Nothing is raised when there are no subscribers. ErrorType carries the full type
            // name of the exception.
            if (ErrorOccured != null) {
                ErrorOccured(this, new ErrorSummaryEventArgs {
                    InputMolecule = smiles,
                    ErrorType = e.GetType().ToString(),
                    ErrorModuleName = moduleName,
                    ErrorDescription = e.Message,
                    Error = e
                });
            }
        }
    }
}
