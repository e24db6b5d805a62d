using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.QA;
using Toolbox.General.Substance.Id;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The CAS number of a chemical.
    /// </summary>
    [DataContract]
    public class CasResult : ToolboxResult
    {
        public CasResult(int casNo)
        {
            CasNo = casNo;
        }

        [DataMember]
        public int CasNo { get; private set; }
    }

    /// <summary>
    /// The names of a chemical.
    /// </summary>
    [DataContract]
    public class ChemicalNameResult : ToolboxResult
    {
        public ChemicalNameResult(IEnumerable<string> names)
        {
            Names = names.ToList();
        }

        [DataMember]
        public List<string> Names { get; private set; }
    }

    /// <summary>
    /// The additional ids (EC number, in-house ids ...) of a chemical.
    /// </summary>
    [DataContract]
    public class ChemicalIdsResult : ToolboxResult
    {
        public ChemicalIdsResult(IDCollection ids)
        {
            Ids = ids;
        }

        [DataMember]
        public IDCollection Ids { get; private set; }
    }

    /// <summary>
    /// The molecular formula of a chemical.
    /// </summary>
    [DataContract]
    public class MolFormulaResult : ToolboxResult
    {
        public MolFormulaResult(string formula)
        {
            Formula = formula;
        }

        [DataMember]
        public string Formula { get; private set; }
    }

    /// <summary>
    /// The SMILES of a chemical.
    /// </summary>
    [DataContract]
    public class SmilesResult : ToolboxResult
    {
        public SmilesResult(string smiles)
        {
            Smiles = smiles;
        }

        [DataMember]
        public string Smiles { get; private set; }
    }

    /// <summary>
    /// Marks the cell of the predefined substance type node; the client shows the type of the chemical.
    /// </summary>
    [DataContract]
    public class PredefinedSubstanceTypeResult : ToolboxResult
    {
    }

    /// <summary>
    /// The quality of the relation between the CAS number and the SMILES of a chemical.
    /// </summary>
    [DataContract]
    public class CasSmilesRelationResult : ToolboxResult
    {
        public CasSmilesRelationResult(RelationQuality quality)
        {
            Quality = quality;
        }

        [DataMember]
        public RelationQuality Quality { get; private set; }
    }
}
