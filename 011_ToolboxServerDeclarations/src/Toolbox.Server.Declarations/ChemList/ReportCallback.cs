namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    using System.Collections.Generic;

    using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

    /// <summary>
    /// Delegate used to obtain results from some complex calculation process. In contrary to HelpBits, these
    /// classes are supposed to provision smiles and accompanying Data.
    /// </summary>
    /// <param name="providers"></param>
    public delegate void ReportCallback(List<ResultProvider> providers);
}
