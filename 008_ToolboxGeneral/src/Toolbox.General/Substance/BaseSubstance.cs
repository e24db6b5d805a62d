/*
 * Gives every substance an id collection, created only when needed, and a 128-bit CityHash
 * identity used as a Guid. The hash input is the CAS value, a structure key and the substance
 * type, appended in that order with no separators. Hash computes this on first access and caches
 * it in HashedSubstance, where Guid.Empty means not yet computed. ResetHash clears it. Subclasses
 * choose the structure text through StructureAsSmiles or GetStringHash. The CityHash extensions
 * hash the UTF-8 bytes of a string and return a Guid or its hex form.
 */
using System;
using System.Data.HashFunction;
using System.Runtime.Serialization;
using System.Text;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Chemical;
using Toolbox.General.ChemId;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.Substance
{
    [DataContract]
    public abstract class BaseSubstance : ICasRegistred, ISubstanceIdentity
    {
        /// <summary>
        /// Shared empty collection returned by ChemIDs while no id has been added, so reads never
        /// see null. Writes always go to _idCollection.
        /// </summary>
        private static readonly IIdCollection EmptyId = new IDCollection();

        /// <summary>
        /// Serialized under the name "ChemicalIDs" and left out while still null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "ChemicalIDs", EmitDefaultValue = false)]
        private IDCollection _idCollection;
        protected IIdCollection ChemIDs => _idCollection??EmptyId;

        protected Guid HashedSubstance = Guid.Empty;

        protected BaseSubstance(int? cas)
        {
            // A null CAS becomes 0, which still has a value, so every substance stores a CAS
            // entry.
            AddIntId(ToolboxConsts.ChemIdCas,cas??0);
        }

        public void AddIntId(string idName, int? idValue)
        {       
            // A null value adds nothing, and the collection is created only on the first real add.
            if(!idValue.HasValue)
                return;
            if (_idCollection == null)
                _idCollection = new IDCollection();
            _idCollection.AddIntId(idName, idValue);
        }

        public void AddStringId(string idName, string idValue)
        {
            // Null, empty or whitespace-only values are ignored.
            if(string.IsNullOrWhiteSpace(idValue))
                return;
            if (_idCollection == null)
                _idCollection = new IDCollection();
            _idCollection.AddStringId(idName,idValue);
        }

        public void AddIDs(IIdCollection ids)
        {
            // A null or empty source leaves this substance unchanged.
            if(ids == null || ids.IsEmpty)
                return;
            if(_idCollection == null)
                _idCollection = new IDCollection();
            _idCollection.Add(ids);
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens or braces.
        /// </summary>
        public string HashString => Hash.ToString("N");

        public virtual Guid Hash
        {
            get
            {
                // A computed hash that happened to equal Guid.Empty would be recomputed on every
                // access.
                if (!HashedSubstance.Equals(Guid.Empty))
                    return HashedSubstance;
                // Passes GetStringHash as the structure key, so an override of it changes the
                // hash.
                HashedSubstance = ComputeHash(GetStringHash);
                return HashedSubstance;
            }
            
        }

        public virtual void FillKeyData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {        
            // CAS, structure text and type are concatenated directly. For example, with CAS text
            // "50000", structure "C=O" and type text "MonoConstituent", the input is
            // "50000C=OMonoConstituent".
            sBuilder.Append(Cas.Value);
            sBuilder.Append(structKeySelector(this));
            sBuilder.Append(SubstanceTypeTB);
        }

        /// <summary>
        /// By default the full data is the same as the key data, and subclasses may append more.
        /// </summary>
        public virtual void FillFullData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
            FillKeyData(sBuilder,structKeySelector);
        }

        protected void ResetHash()
        {
            HashedSubstance =Guid.Empty;
        }

        protected Guid ComputeHash(Func<BaseSubstance, string> structKeySelector)
        {
            var data = new StringBuilder();
            FillKeyData(data,structKeySelector);
            // A 128-bit hash gives exactly the 16 bytes that the Guid(byte[]) constructor needs.
            var hasher = new CityHash(128);
            return hasher.ComputeHashGuid(data.ToString());
        }

        protected virtual string GetStringHash(BaseSubstance substance)
        {
            return substance.StructureAsSmiles;
        }

        public abstract string StructureAsSmiles { get; }

        /// <summary>
        /// Read through ChemIDs, so it works even when no id was ever added.
        /// </summary>
        public CasNumber Cas => ChemIDs.Cas;

        public IIdCollection SubstanceIDs => ChemIDs;

        public abstract SubstanceType SubstanceTypeTB { get; }
    }

    public static class CitiHashExtensions
    {
        public static string ComputeHash(this CityHash hasher, string s)
        {
            // Hex form of the Guid without hyphens.
            return ComputeHashGuid(hasher, s).ToString("N");
        }

        public static Guid ComputeHashGuid(this CityHash hasher, string s)
        {
            var hash = hasher.ComputeHash(Encoding.UTF8.GetBytes(s));
            // Guid(byte[]) requires exactly 16 bytes, which the 128-bit hasher supplies.
            var guid = new Guid(hash);
            return guid;
        }

        public static string ComputeHash(this CityHash hasher, StringBuilder sb)
        {
            return ComputeHash(hasher, sb.ToString());
        }
    }


}
