/*
 * Builds an inventory substance from imported input. It collects the IDs and typed chemical names,
 * parses the SMILES and derives a stereo-free 2D form, and settles the substance type from the
 * input, the names or the structure. A composition of nested InventorySubstance2 components is
 * then built recursively. Setting Source pushes the value into the input-quality object and down
 * through every component level. Stereo-free hashes of the substance and of its composition are
 * cached lazily in Guid fields, where Guid.Empty means not yet computed. Equality against
 * IChemicalNames compares the name sets only.
 */
using Toolbox.General;
using Toolbox.General.ChemId;
using Toolbox.General.Chemical;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    public class InventorySubstance2 : ToolboxSubstance<Input.InputSmiles>, IChemicalNames, IEquatable<IChemicalNames>
    {
        #region Properties
        public int? Id { get; set; }

        /// <summary>
        /// Backing field for Source; assign through the property so that the quality object and the
        /// components stay in step.
        /// </summary>
        protected ISubstanceSource SubstanceSource;

        public string OriginSmiles { get; set; }
        private readonly IList<DataPoint> _dataPoints = new List<DataPoint>();

        public IList<DataPoint> DataPoints { get { return _dataPoints; } }
        public Input.InputSmiles TwoDSmiles { get; set; }
        /// <summary>
        /// Only the import constructor assigns this, from the parsed SMILES error message; the
        /// other constructors leave it null.
        /// </summary>
        public readonly string Problem;

        public ISubstanceSource Source
        {
            get { return SubstanceSource; }
            // The component setters call this same setter, so one assignment reaches every nesting
            // level of the composition.
            set
            {
                SubstanceSource = value;
                _inputQuality.Source = value;
                SetSourceToComponents(SubstanceSource);
            }
        }

        /// <summary>
        /// Returns true only when the CAS value is 0, RSmiles is empty, and the composition is null
        /// or has no components. A substance with no structure ID but with components returns
        /// false.
        /// </summary>
        private bool IsUndefinedSubstance()
        {
            bool basics = (Cas.Value == 0) && string.IsNullOrEmpty(Smiles.RSmiles);
            
            if (basics) // if no structure ID
            {
                if (Composition == null || Composition.ComponentsCount == 0)
                    return true; // and no composition --> true 

                var k1 = Composition.Components.All(x => x.Value.All(y => y.Component is InventorySubstance2 component && component.UndefinedSubstance));

                return false;
            }
            return false;
        }

        public bool UndefinedSubstance
        {
            get { return IsUndefinedSubstance(); }
        }

        /// <summary>
        /// Casts each constituent, additive and impurity to InventorySubstance2 and runs its Source
        /// setter, which recurses into that component's own composition.
        /// </summary>
        private void SetSourceToComponents(ISubstanceSource source)
        {
            if (Composition == null || ComponentsCount == 0) return;
            foreach (var pair in Composition.Constituents)
            {
                (pair.Component as InventorySubstance2).Source = source;
            }

            foreach (var pair in Composition.Additives)
            {
                (pair.Component as InventorySubstance2).Source = source;
            }

            foreach (var pair in Composition.Impurities)
            {
                (pair.Component as InventorySubstance2).Source = source;
            }
        }

        /// <summary>
        /// Keys the base string hash on the full Smiles.Value, stereo included; HashNoStereo uses
        /// TwoDSmiles.Value instead.
        /// </summary>
        protected override string GetStringHash(BaseSubstance substance)
        {
            return (substance as InventorySubstance2).Smiles.Value;
        }

        /// <summary>
        /// Starts with a null source. The Source setter is the only place in this class that
        /// updates it.
        /// </summary>
        private readonly InputRelationQuality _inputQuality = new InputRelationQuality(null);

        public InputRelationQuality InputQuality { get { return _inputQuality; } }

        /// <summary>
        /// Computed once and cached. A later change to TwoDSmiles does not refresh it unless
        /// HashedNoStereo is reset to Guid.Empty. It hashes TwoDSmiles.Value, while the composition
        /// extension hashes TwoDSmiles.RSmiles.
        /// </summary>
        public Guid HashNoStereo
        {
            get
            {
                if (HashedNoStereo.Equals(Guid.Empty))
                    HashedNoStereo = ComputeHash(x => (x as InventorySubstance2).TwoDSmiles.Value);
                return HashedNoStereo;
            }

        }
        public string HashNoStereoString
        {
            get
            {
                // The "N" format gives 32 lowercase hex digits without hyphens.
                return HashNoStereo.ToString("N");
            }
        }

        public Guid CompositionHashNoStereo // assummes that ALL components DO have the TwoDSmiles holding only the skeleton structure  !!
        {
            get
            {
                // Composition must be non-null on first read. The value is cached after that, so
                // later changes to the components do not refresh it.
                if (CompositionHashedNoStereo.Equals(Guid.Empty))
                    CompositionHashedNoStereo = Composition.HashNoStereo();
                return CompositionHashedNoStereo;
            }

        }
        #endregion


        #region Variables
        /// <summary>
        /// The copy constructor assigns this reference directly, so a copy and its source share one
        /// name list. Adding a name to either one shows up in both.
        /// </summary>
        protected ICollection<ChemicalName> ChemicalNames = new List<ChemicalName>();
        protected Guid HashedNoStereo = Guid.Empty;
        protected Guid CompositionHashedNoStereo = Guid.Empty;
        #endregion


        #region Constructors


        /// <summary>
        /// Used for components split out of a mixture SMILES. The caller sets TwoDSmiles
        /// afterwards.
        /// </summary>
        protected InventorySubstance2(Input.InputSmiles smiles)
            : base(null, smiles, SubstanceType.Molecule)
        {
            OriginSmiles = smiles.ImportSmiles;
        }

        /// <summary>
        /// Resolves the real-proportion unit from the record's UnitRangeAsText text through the
        /// family group.
        /// </summary>
        private IUnitInfo StringToUnit(UoM.Interfaces.IFamilyGroup familyGroup, IQuantitativeRange qual)
        {
            return familyGroup.Unit(qual.UnitRangeAsText);
        }
        /// <summary>
        /// Resolves the typical-proportion unit from its text through the family group.
        /// </summary>
        private IUnitInfo StringToTypicalUnit(UoM.Interfaces.IFamilyGroup familyGroup, string typicalUnit)
        {
            return familyGroup.Unit(typicalUnit);
        }

        // Constructor for temporary DataSet substances ... 
        public InventorySubstance2(int cas, Input.InputSmiles smiles, Input.InputSmiles twoDSmiles, SubstanceType substanceType)
        {
            // The CAS number is registered as an integer ID under the CAS key; OriginSmiles and
            // Problem stay unset.
            AddIntId(ToolboxConsts.ChemIdCas, cas);
            Smiles = smiles;
            TwoDSmiles = twoDSmiles;
            SubstanceType = substanceType;
        }


        public InventorySubstance2(InventorySubstance2 otherSubstance, bool skipComposition)
        {
            // IDs are added from the other substance's ChemIDs. Smiles and TwoDSmiles are rebuilt
            // as new InputSmiles objects from a Smiles cast.
            AddIDs(otherSubstance.ChemIDs);
            OriginSmiles = otherSubstance.OriginSmiles;
            Smiles = new Input.InputSmiles((Smiles)otherSubstance.Smiles);
            TwoDSmiles = new Input.InputSmiles((Smiles)(otherSubstance.TwoDSmiles));
            SubstanceType = otherSubstance.SubstanceType;
            ChemicalNames = otherSubstance.ChemicalNames;
            // The new list holds the same DataPoint objects, not copies of them.
            foreach (var data in otherSubstance.DataPoints)
            {
                _dataPoints.Add(data);
            }
            // Only skipComposition true completes; passing false throws NotImplementedException
            // after the other fields are copied.
            if (!skipComposition)
                throw new NotImplementedException();
        }

        /// <summary>
        /// Builds object from reimport data
        /// </summary>
        /// <param name="subtance">Object from Toolbox.Import</param>
        /// <param name="nameAnalyzer">Should deduct substance type according to its names</param>
        public InventorySubstance2(InputSubstance subtance, ISubstanceTypeAnalyzerByName nameAnalyzer, IStructureUnifier intepreter, UoM.Interfaces.IFamilyGroup familyGroup)
        {
            Problem = string.Empty;
            OriginSmiles = subtance.Smiles;
            AddIDs(subtance.SubstanceIDs);

            // Each name is tagged by type; the ChemicalName and IupacName getters later return the
            // first name of the matching type.
            if (!string.IsNullOrEmpty(subtance.ChemicalName))
                ChemicalNames.Add(new ChemicalName(subtance.ChemicalName, NameType.Regular));
            if (!string.IsNullOrEmpty(subtance.IupacName))
                ChemicalNames.Add(new ChemicalName(subtance.IupacName, NameType.Iupack));
            foreach (var synonim in subtance.Synonims)
            {
                ChemicalNames.Add(new ChemicalName(synonim, NameType.Synonyms));
            }


            // The interpreter parses the SMILES, and any parse error message becomes Problem.
            var qsmiles = new Input.InputSmiles(subtance.Smiles, intepreter);
            Smiles = qsmiles;
            Problem = Smiles.ErrorMessage;
            // Stereo SMILES get a unified 2D form. If unification throws, the 2D form is built
            // from an empty unified string rather than failing the import.
            if (intepreter.IsStereoSmiles(qsmiles.RSmiles))
            {
                string unified;
                try
                {
                    unified = intepreter.UnifyIn2D(subtance.Smiles);
                }
                catch
                {
                    unified = string.Empty;
                }

                TwoDSmiles = new Input.InputSmiles(subtance.Smiles, unified);
            }
            else
                TwoDSmiles = Smiles;

            // With an Unknown input type, the name analyzer may set the type; if it returns false,
            // SubstanceType is left unchanged.
            if (subtance.SubstanceType == InputSubstanceType.Unknown)
            {
                SubstanceType tmpSubstanceType;
                if (nameAnalyzer.AnalyzeSubstaneType(subtance.AllNames, out tmpSubstanceType))
                    SubstanceType = tmpSubstanceType;
            }
            else
            {
                SubstanceType = InputSubstanceTypeTraslate.ToSusbtanceType(subtance.SubstanceType);
            }
            // A mixture SMILES with no declared components is split into constituents that carry
            // no proportions. Here the type becomes Mixture only if it is still Unknown.
            if (qsmiles.IsMixture && subtance.ComponentsCount == 0)
            {
                if (SubstanceType == SubstanceType.Unknown)
                    SubstanceType = SubstanceType.Mixture;
                Composition = new Composition<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>();
                foreach (var substance in qsmiles.Components)
                {
                    var insmiles = new Input.InputSmiles(substance);
                    var copy = new InventorySubstance2(insmiles);
                    if (intepreter.IsStereoSmiles(insmiles.RSmiles))
                    {
                        // Unlike the top-level case, UnifyIn2D is not wrapped here, so an
                        // exception propagates out of the constructor.
                        copy.TwoDSmiles = new Input.InputSmiles(substance.Value, intepreter.UnifyIn2D(insmiles.RSmiles));
                    }
                    else
                        copy.TwoDSmiles = insmiles;
                    var compositionrecord = new CompositionRecord<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>(copy);
                    Composition.AddConstituent(compositionrecord);
                }

            }
            else
            {
                // A polymer result overrides any type taken from the input or the names.
                if (intepreter.IsPolymer(qsmiles.Value))
                {
                    SubstanceType = SubstanceType.Polymer;
                }
                else
                {
                    // An Unknown type with a non-empty SMILES defaults to Molecule.
                    if (SubstanceType == SubstanceType.Unknown && qsmiles.Value != string.Empty)
                        SubstanceType = SubstanceType.Molecule;
                }
                // Without an input composition, no composition is built here.
                if (subtance.Composition == null) return;

                
                // The composition is created before the check below, so the
                // single-self-constituent case ends with an empty composition.
                Composition = new Composition<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>();

                // this is a case of registered substance that is also marked as mixture (should happen very rarely)
                // the odly huge boolean expression derives from the formatting of this peace of code
                if (subtance.Composition.ComponentsCount == 1 &&
                    subtance.Composition.Constituents.Any() &&
                    (subtance.SubstanceType == InputSubstanceType.Molecule ||
                     subtance.SubstanceType == InputSubstanceType.Unknown) &&
                    (subtance.Cas.Equals(subtance.Composition.Constituents.First().Component.Cas)) &&
                    (subtance.Smiles == subtance.Composition.Constituents.First().Component.Smiles))
                {
                    SubstanceType = SubstanceType.Molecule;
                }
                else
                {
                    // Each input component goes through this same constructor, so nested
                    // compositions convert to any depth. The proportion bounds and qualifiers are
                    // copied, and units are resolved only when their text is present. Additives
                    // and impurities below follow the same pattern.
                    foreach (var _ in subtance.Composition.Constituents)
                    {
                        var i = _.Component as InputSubstance;
                        var x = new InventorySubstance2(i, nameAnalyzer, intepreter, familyGroup);
                        Composition.AddConstituent(new CompositionRecord<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>(x, _.ProportionRealMinQualifier, _.ProportionRealMin, _.ProportionRealMaxQualifier, _.ProportionRealMax, _.ProportionTypicalQualifier, _.ProportionTypical, _.UnitTypical == null ? null : StringToTypicalUnit(familyGroup, _.UnitTypical), _.UnitReal == null ? null : StringToUnit(familyGroup, _)));
                    }
                    foreach (var _ in subtance.Composition.Additives)
                    {
                        var i = _.Component as InputSubstance;
                        var x = new InventorySubstance2(i, nameAnalyzer, intepreter, familyGroup);
                        Composition.AddAdditive(new CompositionRecord<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>(x, _.ProportionRealMinQualifier, _.ProportionRealMin, _.ProportionRealMaxQualifier, _.ProportionRealMax, _.ProportionTypicalQualifier, _.ProportionTypical, _.UnitTypical == null ? null : StringToTypicalUnit(familyGroup, _.UnitTypical), _.UnitReal == null ? null : StringToUnit(familyGroup, _)));
                    }
                    foreach (var _ in subtance.Composition.Impurities)
                    {
                        var i = _.Component as InputSubstance;
                        var x = new InventorySubstance2(i, nameAnalyzer, intepreter, familyGroup);
                        Composition.AddImpurity(new CompositionRecord<AbstractSubstance<Input.InputSmiles, IUnitInfo>, IUnitInfo>(x, _.ProportionRealMinQualifier, _.ProportionRealMin, _.ProportionRealMaxQualifier, _.ProportionRealMax, _.ProportionTypicalQualifier, _.ProportionTypical, _.UnitTypical == null ? null : StringToTypicalUnit(familyGroup, _.UnitTypical), _.UnitReal == null ? null : StringToUnit(familyGroup, _)));
                    }
                }
            }
        }
        #endregion

        #region ChemId properties

        #region Standard chemical names

        public string ChemicalName
        {
            get
            {
                // Returns an empty string when the list is null or holds no Regular name.
                var name = ChemicalNames == null ? null : ChemicalNames.FirstOrDefault(x => x.NameType == NameType.Regular);
                return name == null ? string.Empty : name.Name;
            }
        }
        public string IupacName
        {
            get
            {
                var name = ChemicalNames == null ? null : ChemicalNames.FirstOrDefault(x => x.NameType == NameType.Iupack);
                return name == null ? string.Empty : name.Name;
            }
        }
        public IEnumerable<string> Synonims
        {
            get
            {
                // Where returns a lazily evaluated query, so enumerating it later reflects names
                // added to the list after this call.
                var name = ChemicalNames == null ? null : ChemicalNames.Where(x => x.NameType == NameType.Synonyms).Select(x => x.Name);

                return name ?? new List<string>();
            }
        }
        #endregion

        public IEnumerable<string> AllNames
        {
            get
            {
                // Names of every type are returned in insertion order; a null list yields an empty
                // list.
                var all = ChemicalNames == null ? null : ChemicalNames.Select(x => x.Name);
                return all ?? new List<string>();
            }
        }

        public IEnumerable<ChemicalName> Names
        {
            get
            {
                // Returns the live collection, not a copy.
                return ChemicalNames;
            }
        }

        public ICollection<ChemicalName> InputChemicalNames
        {
            get { return ChemicalNames; }
            // Replaces the list reference; the name getters above treat a null list as empty.
            set { ChemicalNames = value; }
        }

        #endregion

        public override SubstanceType SubstanceTypeTB
        {
            get { return SubstanceType; }
        }

        #region Equatable
        /// <summary>
        /// Equal when the counts match and each of this object's names appears among the other's,
        /// compared with string ==. Example: {"a","a","b"} against {"a","b","b"} gives counts 3 and
        /// 3, and every name is found, so the result is true.
        /// </summary>
        public bool Equals(IChemicalNames other)
        {
            // We should not assume that equal composition for two substances with the same name indicates the same composition
            if (AllNames.Count() == other.AllNames.Count() && AllNames.All(x => other.AllNames.Any(y => y == x)))
            {
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
