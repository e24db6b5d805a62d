/*
 * Contract for reading the substances that belong to one source model as a sequence; the optional
 * flag chooses whether each substance's data is loaded along with it, and it defaults to true.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.DAL.Postgree.Database;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Newtonsoft.Json;
using NPoco;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using Toolbox3x.DAL;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.DatabaseCopy4.Tools
{
    public interface ISubstanceReader
    {
        IEnumerable<InventorySubstance2> GetSubstances(TbSourceModel source, bool loadSubstancedata = true);
    }
}
