using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public static class SimpleDataHelper
    {
        /// <summary>
        /// How <paramref name="data"/> was collected for its chemical: as recorded with it, else by SMILES.
        /// </summary>
        public static SubstanceMode DataCollectMode(IDataWithId data)
        {
            return data is SimpleDataWithId simple ? simple.Mode : SubstanceMode.BySmiles;
        }
    }
}
