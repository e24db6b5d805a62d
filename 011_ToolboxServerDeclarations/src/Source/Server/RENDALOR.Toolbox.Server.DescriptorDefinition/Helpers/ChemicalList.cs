namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    /// <summary>
    /// A chemical list as the data gathering sees it (<see cref="GatherDataHelper.ChemicalListTypeToGatherDataType"/>).
    /// </summary>
    public class ChemicalList
    {
        /// <summary>
        /// What the chemicals of a list are known by: the lists without structures gather data by name,
        /// the lists of structures by SMILES.
        /// </summary>
        public enum ChemListType
        {
            All,
            Other,
            ByName,
            NoStruct,
            Structures,
        }
    }
}
