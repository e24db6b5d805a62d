/*
 * Configures and runs SMILES parsing into molecules, polymers and screens. SmilesInitializer wraps
 * the strategy that sets implicit atom qualifiers, with presets built on HuckelRuleRevised and a
 * valence modifier. Parser detects and strips polymer markup, runs InternalSMILESParser on the
 * remaining text and then converts stereo data. SmilesParser also defines every parsed atom and
 * gathers their failures into one aggregate exception. Only after that does it compute ring,
 * biconnected and connected-component data. ScreenParser stops after parsing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RENDALOR.MolGraph.Algorithms;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Exceptions;
using RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.ValenceModel;
using RENDALOR.MolGraph.RingModel.HuckelRules;
using RENDALOR.MolGraph.Declarations;
using System;
using RENDALOR.MolGraph.Stereo;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.Parsers;

namespace RENDALOR.MolGraph.SMILES
{
    public sealed class SmilesInitializer
    {
        public IDefineAtomImplicitQualifiers DefineAtoms { get; }

        public SmilesInitializer(IDefineAtomImplicitQualifiers define)
        {
            DefineAtoms = define;
        }

        public static SmilesInitializer Default()
        {
            return new SmilesInitializer(
                new ImplicitValenceModifier(new HuckelRuleRevised(true), true, false));
        }

        public static SmilesInitializer OnlyExplicitAtoms()
        {
            return new SmilesInitializer(
                new OnlyDefinedAtomsWrapper(new ImplicitValenceModifier(new HuckelRuleRevised(true), true, false)));
        }

        public static SmilesInitializer Dummy()
        {
            return new SmilesInitializer(
                new DummyDefineAtomImplicitQualifiers());
        }

        public static SmilesInitializer Legacy()
        {
            return new SmilesInitializer(
                new LegacyValenceModifier(new HuckelRuleRevised(true), true));
        }

        /// <summary>
        /// Defines every atom as not explicitly written. ValenceExceptions are gathered and thrown
        /// together after all atoms are processed, while any other exception stops the loop at
        /// once.
        /// </summary>
        public void DefineMolecule(IEditableAtomsGraph molecule)
        {
            var exceptions = new List<Exception>();
            foreach (var atom in molecule)
            {
                try
                {
                    DefineAtoms.DefineAtom(atom, false);
                }
                catch (ValenceModel.ValenceException innerException)
                {
                    exceptions.Add(innerException);
                }
            }

            if (exceptions.Any())
            {
                throw new MoleculeAggregateException("Init from molecule", molecule, exceptions);
            }
        }
    }

    /// <summary>
    /// Abstract class for parsers.
    /// </summary>
    public abstract class Parser<TG> : IParser<TG>
        where TG : class, IEditableAtomsGraph
    {
        /// <summary>
        /// Recognizes one bracket atom with optional isotope, element, stereo, hydrogen, charge and
        /// atom-class parts. The pattern is not anchored, so a match anywhere in the text counts.
        /// </summary>
        static readonly Regex BracketAtom = new Regex(@"\[(?<Isotope>[1-9] [0-9]? [0-9]?)?(?<atom>[cnsop]|[A-Z][a-z]?)(?<stereo>(@{1,2})|(@(AL|TH|SP|TB|OH)[1-9][0-9]?))?(?<hydrogens>[H][0-9]?)?(?<charge>[-+]{1,8}[0-9]?)?(?<hydrogens>[H][0-9]?)?(?<cclass>\:[1-9][0-9]*)?\]");

        public abstract TG Parse(string medium);

        private IParseLibrary ParseLibrary { get; }

        protected SmilesInitializer InitMolecule { get; }

        protected Parser(IParseLibrary library, SmilesInitializer defineMolecule = null)
        {
            ParseLibrary = library;
            // Without an initializer, the Default preset is used.
            InitMolecule = defineMolecule ?? SmilesInitializer.Default();
        }

        static bool IsBracketAtom(string medium) => BracketAtom.IsMatch(medium);

        public static bool IsPolymer(string smiles)
        {
            var molToParse = smiles;
            return IsPolymerRemoveInfo(ref molToParse);
        }

        /// <summary>
        /// Detects polymer input and strips its markup in place; medium is unchanged when the
        /// result is false. A " |" suffix with the polymer label is cut off. Otherwise the text
        /// must be wholly bracketed. "[[Si](C)C]" reaches a ']' at depth 2 and becomes "[Si](C)C".
        /// "[C].[C]" closes depth 1 before the end and is not a polymer. "[CC]" fits no bracket
        /// atom and becomes "CC".
        /// </summary>
        public static bool IsPolymerRemoveInfo(ref string medium)
        {
            var header = medium.IndexOf(" |" + Polymer.Label, System.StringComparison.Ordinal);
            if (header > -1)
            {
                medium = medium.Substring(0, header);
                return true;
            }

            bool? polymerOrNot = null;
            if (medium.Length <= 3) return false; // SAME MINIMAL LENGTH -> two charactes + H symbol
            if (!medium.StartsWith("[") || !medium.EndsWith("]")) return false; // BRACKET ATOM
            if (char.IsDigit(medium[1])) return false; // MASS >> OVERLOAD ONLY TO [20CH4] - WRONG SMILES
            var bracketLevel = 0;
            for (int i = 0; i < medium.Length; i++)
            {
                if (medium[i] == ']')
                {
                    if (bracketLevel == 1 && i < medium.Length - 1)
                    {
                        // INTERNAL Brackets -> Polymer case diagnostics
                        polymerOrNot = false;
                        break;
                    }
                    else if (bracketLevel == 2)
                    {
                        // DOUBLE Brackets ARE ONLY A POLYMER
                        polymerOrNot = true;
                        break;
                    }
                }
                if (medium[i] == '[') bracketLevel++;
            }
            // When the scan reaches no decision, the text is a polymer only if it contains no
            // bracket atom.
            polymerOrNot = polymerOrNot ?? !IsBracketAtom(medium);

            if (!polymerOrNot.Value) return false;
            medium = medium.Substring(1, medium.Length - 2);
            return true;
        }

        protected void Parse(string medium, IEditableAtomsGraph molecule, ICollection<ParsedAtomType> defineAtomsList)
        {
            var parser = new InternalSMILESParser(medium, molecule, ParseLibrary, defineAtomsList);
            parser.Parse(out molecule);
            // Stereo conversion runs only when parsing threw nothing.
            StereoHelper.ToInternalRepresentation(molecule);
        }

        /// <summary>
        /// ParseException is caught before its base MoleculeInitException. Syntax errors therefore
        /// give false, while later initialization failures still count as parsable text. Other
        /// exceptions propagate.
        /// </summary>
        protected bool CanParse(string str)
        {
            str = str.Trim();
            if (string.IsNullOrWhiteSpace(str)) return false;
            try
            {
                Parse(str);
                return true;
            }
            catch (ParseException) { return false; }
            catch (MoleculeInitException) { return true; }
        }
    }

    public class SmilesParser : Parser<Molecule>, IMoleculeParser
    {
        public SmilesParser(IParseLibrary library = null, SmilesInitializer defineMolecule = null)
            : base(library ?? new SMILESLibrary(), defineMolecule)
        { }

        public override Molecule Parse(string medium)
        {
            List<Exception> aggr = null;
            var definedAtoms = new List<ParsedAtomType>();
            string molToParse = medium;
            // The polymer check must come before parsing, since it both picks the graph type and
            // removes the polymer markup from the text to parse.
            var molecule = IsPolymerRemoveInfo(ref molToParse) ? new Polymer() : new Molecule();

            Parse(molToParse, molecule, definedAtoms);
            // Every atom is defined even after earlier failures, so one aggregate lists all
            // problems. The flag from the parser tells whether the atom was bracketed.
            foreach (var atomType in definedAtoms)
            {
                try
                {
                    atomType.Atom.ExplicitlyDefinedAtom = atomType.DefinedBySMiles;
                    InitMolecule.DefineAtoms.DefineAtom(atomType.Atom, atomType.DefinedBySMiles);
                }
                catch (Exception atomException)
                {
                    if (aggr == null) aggr = new List<Exception>();
                    aggr.Add(atomException);
                }
            }

            if (aggr != null)
            {
                // The aggregate carries the original text, polymer markup included, and the
                // molecule as parsed.
                throw new MoleculeAggregateException(medium, molecule, aggr);
            }

            // Ring and component data are computed only for a molecule whose atoms were all
            // defined without error.
            FactoryRingPerception.GetAtomRingInfoSetter().Modify(molecule);
            FactoryRingPerception.GetBiconnectedComponentSetter().Modify(molecule);
            ConnectedComponents.DefineConnectedComponents(molecule);

            return molecule;
        }

        public IEditableAtomsGraph ParseMolecule(string medium) => Parse(medium);

        public bool IsSmiles(string str) => CanParse(str);
    }

    public class ScreenParser : Parser<Screen>, IScreenParser
    {
        public override Screen Parse(string medium)
        {
            // No atom list is passed, so screen atoms get no qualifier definition and no ring or
            // component data.
            var screen = new Screen();
            Parse(medium, screen, null);
            return screen;
        }

        public Screen ParseScreen(string medium) => Parse(medium);

        public ScreenParser(IParseLibrary library = null, SmilesInitializer defineMolecule = null)
            : base(library ?? new ScreenLibrary(), defineMolecule)
        { }

        public bool IsScreen(string str) => CanParse(str);
    }
}
