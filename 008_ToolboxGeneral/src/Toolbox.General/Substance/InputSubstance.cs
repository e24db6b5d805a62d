/*
 * Describes an input substance: CAS, names, SMILES, InChI, data points and an input substance
 * type. Its hash and CAS handling come from BaseSubstance. A static side table links substance
 * instances to a UUID string. A translator maps InputSubstanceType onto the general SubstanceType
 * used for hashing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Chemical;
using Toolbox.General.ChemId;
using Toolbox.General.Substance.Data;

namespace Toolbox.General.Substance
{
    public static class InputSubstanceToIUCLIDUUIDHelper
    {
        /// <summary>
        /// Keys match by instance, because no class in this hierarchy overrides Equals or
        /// GetHashCode.
        /// </summary>
        private static readonly ConcurrentDictionary<InputSubstance,string> 
            InputSubstanceToIUCLIDSource = new ConcurrentDictionary<InputSubstance, string>();

        public static void AddUUID(this InputSubstance subst,string uuid)
        {
            // Adds the UUID, or replaces any UUID already stored for this instance.
            InputSubstanceToIUCLIDSource.AddOrUpdate(subst,invsubsst=>uuid,(invsubsst,oldStr)=>uuid);
        }

        public static string GetUUID(this InputSubstance subst)
        {
            string uuid;
            // Reading removes the entry, so a second call returns "" and so does a substance that
            // was never added.
            return InputSubstanceToIUCLIDSource.TryRemove(subst, out uuid) ? uuid : "";
        }
    }
    /// <summary>
    /// Class represents input substance data couple CAS and SMILES 
    /// </summary>
    [Serializable]
    public class InputSubstance : AbstractSubstance<string, string>, IChemicalNames,IEquatable<IChemicalNames>
    {
        /// <summary>
        /// Data is copied into a new list, but the list items and the Composition are shared with
        /// the source. The names come through AllNames and are added as synonyms, and the source
        /// ids are merged on top of the CAS id added by the base constructor.
        /// </summary>
        public InputSubstance(InputSubstance other) 
            : this((int)other.Cas, other.AllNames, other.Smiles)
        {
            Data = other.Data.ToList();
            SubstanceType = other.SubstanceType;
            InChi = other.InChi;
            Composition = other.Composition;
            AddIDs(other.ChemIDs);
        }
        private readonly NamesCollection _names =new NamesCollection();

        private List<InputDataPoint> _data = new List<InputDataPoint>();

        private string _inChi;

        private InputSubstanceType _substanceType;

        /// <summary>
        /// The base constructor records a CAS id of 0.
        /// </summary>
        public InputSubstance(string smiles):base(smiles)
        {
            Smiles = smiles;
        }

        public InputSubstance(int cas, string name, string smiles) : base(cas,smiles)
        {
            Names.ChemicalName = name;
        }

        /// <summary>
        /// Delegates to the names collection with the given separator.
        /// </summary>
        public void FilterNames(string listSeparator)
        {
            Names.Filter(listSeparator);
        }

        public InputSubstance(int cas, IEnumerable<string> names, string smiles) : base(cas, smiles)
        {
            Names.AddSynonims(names);
        }

        public List<InputDataPoint> Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public InputSubstanceType SubstanceType
        {
            get { return _substanceType; }
            set { _substanceType = value; }
        }

        public NamesCollection Names => _names;

        /// <summary>
        /// Supplies the structure text that BaseSubstance hashes.
        /// </summary>
        public override string StructureAsSmiles => Smiles;
        /// <summary>
        /// Throws for any InputSubstanceType value outside the six that are mapped.
        /// </summary>
        public override SubstanceType SubstanceTypeTB => _substanceType.ToSusbtanceType();

        public string InChi
        {
            get { return _inChi; }
            set { _inChi = value; }
        }

        public string ChemicalName => _names.ChemicalName;

        public string IupacName => _names.IupacName;

        public IEnumerable<string> Synonims => _names.Synonims;

        public IEnumerable<string> AllNames => _names.AllNames;

        /// <summary>
        /// Compares only the names and ignores CAS, SMILES and data.
        /// </summary>
        public bool Equals(IChemicalNames other)
        {
            return _names.Equals(other);
        }

        public override string Smiles
        {
            get
            {
                return base.Smiles;
            }
            // Goes through SetSmiles to store the value in the base field.
            protected set { SetSmiles(value); }
        }
    }

    public static class InputSubstanceTypeTraslate
    {
        public static SubstanceType ToSusbtanceType(this InputSubstanceType substanceType)
        {
            // Maps each of the six known values one to one.
            switch(substanceType)
            {
                case InputSubstanceType.Unknown:
                    return SubstanceType.Unknown;
                case InputSubstanceType.MonoConstituent:
                    return SubstanceType.MonoConstituent;
                case InputSubstanceType.MultiConstituent:
                    return SubstanceType.MultiConstituent;                
                case InputSubstanceType.Polymer:
                    return SubstanceType.Polymer;
                case InputSubstanceType.Uvcb:
                    return  SubstanceType.Uvcb;
                case InputSubstanceType.Other:
                    return SubstanceType.Other;
                default:
                    // Any other value, such as an out-of-range integer cast, throws with parameter
                    // name "substanceType".
                    throw new ArgumentOutOfRangeException($"substanceType");
            }
        }
    }
}
