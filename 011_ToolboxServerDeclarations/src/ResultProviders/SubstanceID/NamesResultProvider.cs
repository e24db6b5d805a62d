/*
 * Supplies chemical names for structures as a substance identification tree node. Names come from
 * an IChemicalNamesRepository that is resolved from the container and disposed after use. The
 * static GetNames reads one structure, while GetResults reads all result keys in one call. In both
 * paths, AddNonPersistedAndFilter merges the repository names with a registered substance's
 * not-persisted names, removes blank entries and case-insensitive duplicates, and sorts what
 * remains. The empty substance always yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///<see cref="ResultProvider"/> implementation providing database names for chemical substances.
  ///</summary>
  public class NameResultProvider : ResultProvider, ITreeNodeChemicalName
  {
    public static IEnumerable<string> GetNames(IDomainTask task, IStructure structure)
    {
      // Unlike GetResults, this path resolves the repository from task.Container.With(...) using
      // the task's stereo mode.
      using (var dataSource = task.Container.With(StereoModes.ToStereoMode(task.StereoMode)).GetInstance<IChemicalNamesRepository>())
      {
        // The empty-substance check runs inside the using block, so the repository is resolved and
        // disposed even when no lookup follows.
        if (structure.UniqueId == ToolboxConsts.EmptySubstance)
          return new List<string>();
        var ChemicalNames=dataSource.GetNames(structure);
        return AddNonPersistedAndFilter(structure, ChemicalNames);
      }
    }

    #region ResultProvider implementation

    public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, 
                                       System.Collections.Generic.IDictionary<IStructure, System.Collections.Generic.List<ToolboxResult>> results)
    {
      IDomainObjectSource source = task.DomainObjectSource;
      List<IStructure> structs = results.Keys.ToList();

      using (var dataSource = source.Container.GetInstance<IChemicalNamesRepository>())
      {
        // The second argument is passed as null, and the returned name lists are matched to
        // structs by position.
        var names = dataSource.GetNames(structs, null);

        // Zip stops at the shorter sequence, so a structure without a matching list would get no
        // result appended.
        foreach (var pair in names.Zip(structs, (a, b) => new {a, b}))
        {
          var namesFiltered = AddNonPersistedAndFilter(pair.b, pair.a);
          results[pair.b].Add(new ChemicalNameResult(namesFiltered));
        }
      }
    }

    private static IReadOnlyList<string> AddNonPersistedAndFilter(IStructure struc, IReadOnlyList<string> persisted)
    {
      if (struc.UniqueId != ToolboxConsts.EmptySubstance)
      {
        // The case-insensitive set keeps whichever spelling is added first. Persisted names go in
        // before not-persisted ones, so for "Benzene" from the repository and "benzene" from the
        // substance, "Benzene" stays.
        var allNames = new HashSet<string>(persisted, System.StringComparer.InvariantCultureIgnoreCase);
        var rs = struc as RegisteredSubstance;
        if (rs != null)
          allNames.UnionWith(rs.NotPersistedNames);

        // Null and whitespace-only names are dropped here. List.Sort then orders the remaining
        // names with the default, culture-sensitive string comparison.
        var outList = allNames.Where(n => !string.IsNullOrWhiteSpace(n)).Distinct().ToList();
        outList.Sort();
        return outList;
      }

      return new List<string>();
    }

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeChemNameTransport(this, GetNodeStatistic(theList));
    }

    public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
    {
      return null;
    }

    public override string Caption
    {
      get { return Resource1.TreeNodeCategory_SubstanceId_ChemicalName; }
    }

    public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
    {
      return true;
    }
    #endregion
    public NameResultProvider(ResultProvider parent)
      : base(parent)
    {
    }
  }
}
