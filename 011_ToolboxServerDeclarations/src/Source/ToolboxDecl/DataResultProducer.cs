/*
 * Stores data points per chemical structure on an abstract node of a result-provider tree and
 * serves them back as own or child-aggregated results. AddData fills the node's own bucket, and
 * AggregateData merges child buckets upward into an aggregated bucket; aggregated reads only see
 * child data after it has run. Readers pick the own bucket for leaves and the aggregated bucket
 * for inner nodes when aggregation or filtering is asked for. GetResults wraps stored items into
 * result objects and may reduce them by experimental/estimated type or by Average, Minimum or
 * Maximum per unit group. Path and description properties walk Parent links and back equality and
 * ordering, while the statistics properties count from the same buckets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Roots;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
  [System.Diagnostics.DebuggerDisplay ("{Caption} ({DataStatistic})")]
  public abstract class DataResultProducer :
    ResultProvider, ITreeNodeEndpoint, IEquatable <IDesignation>
  {
    #region Equality stuff

    /// <summary>
    /// Two designations are equal only when both the rigid path and the description match, and a
    /// null argument gives false.
    /// </summary>
    public bool
      Equals (IDesignation other)
    {
      if (other == null)
        return false;

      return RigidPath.Equals (other.RigidPath) && Description.Equals (other.Description);
    }

    #endregion

    #region Endpoint path/sort naming

    /// <summary>
    /// Climbs Parent links while they are DataResultProducers and stops before a DataMasterRoot
    /// parent. The list is then reversed, so index 0 is the topmost producer and the last entry is
    /// this node.
    /// </summary>
    public IReadOnlyList <DataResultProducer>
      DataProducersPath ()
    {
      var result = new List <DataResultProducer> ();
      var current = this;
      while (current != null)
      {
        result.Add (current);
        current = current.Parent as DataResultProducer;
        if (current is DataMasterRoot)
        {
          break;
        }
      }

      result.Reverse ();

      return result;
    }

    /// <summary>
    /// Compares two nodes level by level: the top level by Id and deeper levels by caption,
    /// ignoring case. When one path is a prefix of the other, the shorter one sorts later. For
    /// example, a=[X] and b=[X,Y] tie at level 0, then a runs out at level 1 and the method returns
    /// 1, placing a node after its own descendants.
    /// </summary>
    public static int
      CompareDataProducers (DataResultProducer a, DataResultProducer b)
    {
      var aPath = a.DataProducersPath();
      var bPath = b.DataProducersPath();
      for (var i = 0; i < System.Math.Max (aPath.Count, bPath.Count); i++)
      {
        var aLevel = i < aPath.Count ? aPath [i] : null;
        if (aLevel == null)
          return 1;

        var bLevel = i < bPath.Count ? bPath [i] : null;
        if (bLevel == null)
          return -1;

        if (i == 0)
        {
          var cId = aLevel.Id.CompareTo (bLevel.Id);
          if (cId != 0)
            return cId;
        }
        else
        {
          var cCaption = string.Compare(aLevel.Caption, bLevel.Caption, StringComparison.InvariantCultureIgnoreCase);
          if (cCaption != 0)
            return cCaption;
        }
      }

      return 0;
    }

    #endregion

    #region Unit Filter

    /// <summary>
    /// None and ExperimentalAndEstimated pass the list through unchanged. Experimental and
    /// Estimated keep non-datapoint results plus the datapoints whose prediction flag matches the
    /// filter. Any other filter groups datapoints by unit and reduces each group to one result.
    /// </summary>
    private List <ToolboxResult> FilterResults (
      List <ToolboxResult> results, IStructure structure, IToolboxFormatOptions options)
    {
      if (Filter == ResultFilterType.None || Filter == ResultFilterType.ExperimentalAndEstimated) return results;
      if (Filter == ResultFilterType.Experimental || Filter == ResultFilterType.Estimated)
        return results.Where (r => !(r is ToolboxDataPointResult d) || d.DataType.IsPrediction () == (Filter == ResultFilterType.Estimated)).ToList ();

      var result = new List <ToolboxResult>();
      var groupsByFamily = new Dictionary <string, List <ImpersonationResult>> ();
      foreach (var toolboxResult in results)
      {
        var dataPointResult = toolboxResult as ToolboxDataPointResult;
        if (dataPointResult == null)
        {
          result.Add (toolboxResult);
          continue;
        }

        double? value;
        IUnitInfo unitInfo;
        // The value is converted to the preferred unit when one is configured, and the structure's
        // RSmiles is passed to the conversion; otherwise the stored unit and value are used.
        if (options.Conversion.GetPreferredUnit (dataPointResult.Data.Unit, out unitInfo))
        {
          value = dataPointResult.Data.Unit.ConvertTo(dataPointResult.Data.Value, unitInfo, structure.RSmiles);
        }
        else
        {
          unitInfo = dataPointResult.Data.Unit;
          value = dataPointResult.Data.Value;
        }

        // A value that cannot be obtained keeps its original result and takes no part in grouping.
        if (value == null)
        {
          result.Add(toolboxResult);
          continue;
        }

        var doubleValue = value.Value;
        // The grouping key joins the unit family code and the unit abbreviation, so only values in
        // the same (possibly converted) unit are combined.
        var key = unitInfo.Family.InvCode + "|" + unitInfo.Abreviation;
        var impersonation = new ImpersonationResult (toolboxResult, unitInfo, doubleValue);

        if(!groupsByFamily.ContainsKey(key))
        {
          groupsByFamily.Add (key, new List<ImpersonationResult>() { impersonation });
        }
        else
        {
          groupsByFamily[key].Add(impersonation);
        }
      }

      foreach (var familyGroup in groupsByFamily)
      {
        // A group with one member keeps its original result object.
        if (familyGroup.Value.Count == 1)
        {
          result.Add(familyGroup.Value[0].Result);
        }
        else
        {
          ToolboxResult preferred = null;
          switch(Filter)
          {
            case ResultFilterType.Average :
              // Because the key includes the abbreviation, every member shares the first member's
              // unit. For example, values 2, 4 and 6 give one aggregated result of 4 that records
              // a count of 3.
              var average = familyGroup.Value.Average(x=>x.Value);
              var first = familyGroup.Value.First();
              preferred = new ToolboxAggregatedDatapointResult (average, first.Unit, Filter, familyGroup.Value.Count);
              break;
            case ResultFilterType.Minimum :
              // The strict comparison keeps the earliest of equal minima and never selects NaN. If
              // every value is NaN, preferred stays null and the group adds nothing.
              var minimum = Double.PositiveInfinity;
              foreach (var df in familyGroup.Value)
              {
                if (!(df.Value < minimum))
                  continue;

                preferred = df.Result;
                minimum = df.Value;
              }

              break;
            case ResultFilterType.Maximum :
              var maximum = Double.NegativeInfinity;
              foreach (var df in familyGroup.Value)
              {
                if (!(df.Value > maximum))
                  continue;

                preferred = df.Result;
                maximum = df.Value;
              }
              break;
            default :
              // Reached for any filter value not handled above.
              throw new ArgumentOutOfRangeException ();
          }

          // Chosen results are inserted at the front, so they precede pass-through results, and
          // groups enumerated later end up earlier.
          if (preferred != null)
            result.Insert (0, preferred);
        }
      }

      return result;
    }

    #endregion
    #region Data containers

    /// <summary>
    /// Own data is what AddData stored on this node; aggregated data is own data merged with the
    /// children's data. Both buckets are created lazily, and null means no data.
    /// </summary>
    private IResultsBucket <IDataWithId> _ownData;
    private IResultsBucket <IDataWithId> _aggData;

    /// <summary>
    /// Double-checked creation under a lock on this, so concurrent AddData calls share a single
    /// bucket.
    /// </summary>
    private void
      CreateOwnContainer ()
    {
      if (_ownData != null)
        return;

      lock (this)
      {
        if (_ownData == null)
          _ownData = new RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets.MultiValueResultBucket <IDataWithId> (ServerConst.GatherDataGuid);
      }
    }

    private void
      CreateAggregatedContainer ()
    {
      if (_aggData != null)
        return;

      lock (this)
      {
        if (_aggData == null)
          _aggData = new RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets.MultiValueResultBucket <IDataWithId> (ServerConst.GatherDataGuid);
      }
    }

    public void
      AddData (IStructure structure, IDataWithId data)
    {
      CreateOwnContainer ();
      _ownData.AddResult (structure, data);
    }

    /// <summary>
    /// Rebuilds the aggregated bucket from scratch. With callChilds the children are re-aggregated
    /// first, depth first, so data from deeper levels flows up; without it, the children's existing
    /// aggregated buckets are used. A node with no children ends with no aggregated bucket, which
    /// is fine because readers use own data for leaves.
    /// </summary>
    public void
      AggregateData (bool callChilds, ISet <ResultProvider> nodesToSkip)
    {
      _aggData = null;
      if (ChildNodesCount == 0)
        return;

      foreach (var resultProvider in ChildNodes)
      {
        if (nodesToSkip.Contains(resultProvider)) continue;
        var child = resultProvider as DataResultProducer;
        if (child == null)
          continue;

        if (callChilds)
          child.AggregateData (true, nodesToSkip);

        // An inner child's aggregated bucket already contains its own data, so each child
        // contributes exactly one bucket.
        var container = child.ChildNodesCount == 0 ? child._ownData : child._aggData;
        if (container == null || container.IsEmpty)
          continue;

        CreateAggregatedContainer ();
        _aggData.AddOther (container);
      }

      if (_ownData == null || _ownData.IsEmpty)
        return;

      CreateAggregatedContainer ();
      _aggData.AddOther (_ownData);
    }

    public IReadOnlyList <IStructure>
      GetChemicalsWithData (bool aggregateFromChilds)
    {
      // The aggregated bucket is used only when it is requested and children exist; with no
      // bucket, the shared empty list is returned.
      var dataSource = aggregateFromChilds && ChildNodesCount > 0 ? _aggData : _ownData;
      return dataSource?.GetStructures ()??_emptyStrucs;
    }

    /// <summary>
    /// Lazily yields a pair only for the structures that have results. The bucket is chosen when
    /// enumeration starts, and nothing is yielded if it is missing.
    /// </summary>
    public IEnumerable <Tuple <IStructure, IReadOnlyList <IDataWithId>>>
      GetData (IEnumerable <IStructure> structures, bool aggregateFromChilds)
    {
      var dataSource = aggregateFromChilds && ChildNodesCount > 0 ? _aggData : _ownData;
      if (dataSource == null)
        yield break;

      foreach (var structure in structures)
      {
        IReadOnlyList <IDataWithId> dataList;
        if (dataSource.GetResultsOf (structure, out dataList))
          yield return new Tuple <IStructure, IReadOnlyList <IDataWithId>> (
            structure, dataList);
      }
    }

    /// <summary>
    /// Unlike GetData, this never merges: it yields each node's own data tagged with that node,
    /// first this node's entries and then each descendant producer's, depth first. Skipped nodes
    /// are not excluded here.
    /// </summary>
    public IEnumerable <Tuple <IStructure, IDesignation, IReadOnlyList <IDataWithId>>>
      GetDistributedData (IReadOnlyList <IStructure> structures)
    {
      if (_ownData != null)
      {
        foreach (var structure in structures)
        {
          IReadOnlyList <IDataWithId> dataList;
          if (_ownData.GetResultsOf (structure, out dataList))
            yield return new Tuple <IStructure, IDesignation, IReadOnlyList <IDataWithId>> (
              structure, this, dataList);
        }
      }

      foreach (var child in ChildNodes)
      {
        var dataChildProducer = child as DataResultProducer;
        if (dataChildProducer == null)
          continue;

        var childData = dataChildProducer.GetDistributedData (structures);
        foreach (var cData in childData)
        {
          yield return cData;
        }
      }
    }

    /// <summary>
    /// Flattens every list found for the single chemical; the result is empty when there is no
    /// data.
    /// </summary>
    public IReadOnlyList <IDataWithId>
      GetDataForChemical (IStructure chemical, bool aggregateFromChilds)
    {
      var result = new List <IDataWithId> ();
      var values = GetData (new [] {chemical}, aggregateFromChilds);
      foreach (var value in values)
      {
        result.AddRange (value.Item2);
      }

      return result;
    }

    public bool
      HasDataForChemical (IStructure chemical, bool aggregateFromChilds)
    {
      var values = GetData (new [] {chemical}, aggregateFromChilds);
      return values.Any ();
    }

    /// <summary>
    /// Drops both buckets; a later AddData recreates the own bucket.
    /// </summary>
    public void ClearData ()
    {
      _ownData = null;
      _aggData = null;
    }

    /// <summary>
    /// Lets callers take and later restore both buckets together; the setter replaces both fields
    /// at once.
    /// </summary>
    public DataProducerState DataState
    {
      get => new DataProducerState (_ownData, _aggData);
      set
      {
        _ownData = value.OwnData;
        _aggData = value.AggData;
      }
    }

    #endregion

    #region Tree endpoint implementation

    /// <summary>
    /// Collects the captions of this node and of predefined-endpoint ancestors up to the data
    /// master root, which is excluded. Other nodes are skipped but the walk continues, and the
    /// stack yields the captions root first.
    /// </summary>
    public IRigidPath RigidPath
    {
      get
      {
        var stack = new Stack <string> ();
        ResultProvider current = this;
        while (current != null)
        {
          if (current is ITreeNodeDataMasterRoot)
          {
            break;
          }

          if (current is ITreeNodePredefinedEndpoint)
            stack.Push (current.Caption);

          current = current.Parent;
        }

        var list = stack.ToList ();
        var rigidPath = new RigidPath (list);
        return rigidPath;
      }
    }

    /// <summary>
    /// Collects metadata names from the unbroken run of flexible endpoints starting at this node,
    /// root first. The list is empty if this node is not a flexible endpoint.
    /// </summary>
    public IReadOnlyList <string> FlexPathNames
    {
      get
      {
        var stack = new Stack <string> ();
        ResultProvider current = this;
        while (current != null)
        {
          if (current is ITreeNodeMasterRoot)
          {
            break;
          }

          var flexibleEndpoint = current as ITreeNodeFlexibleEndpoint;
          if (flexibleEndpoint == null)
          {
            break;
          }

          stack.Push (flexibleEndpoint.GetMetaData().Name);
          current = current.Parent;
        }

        var list = stack.ToList();
        return list;
      }
    }

    /// <summary>
    /// Collects captions from this node upward, stopping at the first predefined endpoint or master
    /// root, which is excluded; results are root first.
    /// </summary>
    public IReadOnlyList <string> FlexPathValues
    {
      get
      {
        var stack = new Stack<string>();
        ResultProvider current = this;
        while (current != null)
        {
          if (current is ITreeNodeMasterRoot)
          {
            break;
          }

          if (current is ITreeNodePredefinedEndpoint)
          {
            break;
          }

          stack.Push(current.Caption);
          current = current.Parent;
        }

        var list = stack.ToList();
        return list;
      }
    }

    /// <summary>
    /// Adds metadata from this node and its unbroken flexible ancestors, starting from this node
    /// and moving upward. The do-while relies on this being non-null for the first pass.
    /// </summary>
    public IDescription Description
    {
      get
      {
        var result = new Description();
        ResultProvider current = this;
        do
        {
          var flexibleEndpoint = current as ITreeNodeFlexibleEndpoint;
          if (flexibleEndpoint == null)
            break;

          var data = flexibleEndpoint.GetMetaData();
          result.AddMetaData(data);
          current = current.Parent;

        } while (current != null);

        return result;
      }
    }

    #endregion

    #region Statistics

    /// <summary>
    /// Returns null when neither bucket holds data. The "pure" figures come from own data, and the
    /// aggregated figures come from own data for a leaf or aggregated data otherwise.
    /// </summary>
    public Toolbox.CS.Declarations.EndpointTree.DatabaseNodeStatistic DataStatistic
    {
      get
      {
        if ((_ownData == null || _ownData.IsEmpty) && (_aggData == null || _aggData.IsEmpty))
          return null;

        // for counting records use 'own' or the 'aggregated' but you don't want AND them, so you use different objects
        var pureBucket = ChildNodesCount == 0 ? _ownData : _aggData;

        // Counts the entries whose Item2 is a prediction, and below counts the distinct Item1
        // values among those entries.
        var chemRecordsPure = _ownData?.Count(d => d.Item2.IsPrediction())??0;
        var chemRecordsAgg = pureBucket?.Count (d => d.Item2.IsPrediction ()) ?? 0;

        var dataRecordsPure = _ownData?.Where(d => d.Item2.IsPrediction()).Select(t => t.Item1).Distinct().Count() ?? 0;
        var dataRecordsAgg = pureBucket?.Where(d => d.Item2.IsPrediction()).Select (t => t.Item1).Distinct().Count() ?? 0;

        var result = new Toolbox.CS.Declarations.EndpointTree.DatabaseNodeStatistic
        (                
          _ownData?.ChemCount??0, dataRecordsPure, _ownData?.DataCount??0, chemRecordsPure,
          pureBucket?.ChemCount??0, dataRecordsAgg, pureBucket?.DataCount??0, chemRecordsAgg
        );

        return result;
      }
    }

    /// <summary>
    /// The list argument is not used; the same statistic is returned for any list.
    /// </summary>
    public override RENDALOR.Toolbox.CS.Declarations.EndpointTree.NodeStatistic GetNodeStatistic (
      RENDALOR.Toolbox.Server.Declarations.ChemList.AbstractListContainer forList)
    {
      return DataStatistic;
    }

    public bool HasData => (_aggData != null && !_aggData.IsEmpty) ||(_ownData != null && !_ownData.IsEmpty);

    public bool HasOwnData => _ownData != null && !_ownData.IsEmpty;

    public int OwnChemicalsCount => _ownData?.ChemCount ?? 0;

    public int OwnDataCount => _ownData?.DataCount ?? 0;

    #endregion

    /// <summary>
    /// Appends results only for structures already present as keys in results. The aggregated
    /// bucket is used when aggregation is requested or any filter is active, provided there are
    /// children.
    /// </summary>
    public override void
      GetResults (
        Server.Declarations.DomainObjects.IDomainTask task,
        Server.Declarations.ChemList.StructureList chemList, 
        bool aggregated,
        IDictionary<IStructure, List<ToolboxResult>> results
      )
    {
      var dataSource = (aggregated || Filter != ResultFilterType.None) && ChildNodesCount > 0 ? _aggData : _ownData;
      if (dataSource == null)
        return;

      // Keys are snapshotted into an array because results[key] is reassigned below, and doing
      // that while enumerating Keys directly would break the enumeration.
      var keys = results.Keys as IStructure[] ?? results.Keys.ToArray();
      foreach (var key in keys)
      {
        IReadOnlyList <IDataWithId> cResults;
        if (!dataSource.GetResultsOf (key, out cResults))
        {
          continue;
        }

        foreach (var res in cResults)
        {
          var definedDataType = res as IDefinedDataType;
          // Items that do not declare a data type are marked NotDefined.
          var dataType = definedDataType?.DataType ?? DataType.NotDefined;

          var prediction = res as IToolboxQsarPrediction;
          var toolboxQsarPrediction = prediction;
          // QSAR predictions become QsarDataPointResult, carrying their QSAR info and error
          // message; other items become plain datapoint results.
          var qpd = prediction != null
            ? new QsarDataPointResult (
              toolboxQsarPrediction.QsarInfo, res, dataType, toolboxQsarPrediction.ErrorMessage)
            : new ToolboxDataPointResult (res, dataType);

          results [key].Add (qpd);
        }

        // The filter runs over the whole list for the key, including results that were already
        // there before this call.
        if (Filter != ResultFilterType.None)
        {
          if (results[key].Any())
          {
            var options = task.Options.FormatOptions;
            results[key] = FilterResults(results[key], key, options);
          }
        }
      }
    }

    protected DataResultProducer (ResultProvider parent) : base (parent)
    {
    }

    /// <summary>
    /// Only the children that are DataResultProducerRigidPath are cloned under the new node. The
    /// data buckets are not carried over, so the copy starts without data.
    /// </summary>
    protected DataResultProducer (DataResultProducer copyFrom, ResultProvider newParent)
      : base (copyFrom, newParent)
    {
      foreach (var resultProvider in copyFrom.ChildNodes)
      {
        var resultProducerRigidPath = resultProvider as DataResultProducerRigidPath;
        if (resultProducerRigidPath != null)
          AddChildNode (resultProducerRigidPath.CloneRigidPath (this));
      }
    }

    /// <summary>
    /// Records the last compared pair on the domain before delegating the scalar comparison.
    /// </summary>
    public override int
      Compare (UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
    {
      domain.LastA = a;
      domain.LastB = b;

      return RENDALOR.Toolbox.Server.Declarations.Helpers.ResultProviderSortHelper.CompareScalarData (
        this, a, b, domain);
    }

    public override bool
      CanWorkDirectly (
        IStructure structure, Server.Declarations.DomainObjects.IDomainTask myTask)
    {
      return true;
    }

    public override void
      GetExplainableResults (
        List <ServerExplainableResult> expResult,
        IStructure chemical, Server.Declarations.ChemList.StructureList chemHolderList, 
        Server.Declarations.ChemList.StructureList dataHolderList,
        Server.Declarations.ChemList.StructureList orphanListRoot,
        bool aggregated,
        Server.Declarations.DomainObjects.IDomainTask objectSource
      )
    {
      // Adds a single explainable entry when the chosen bucket has data for the chemical; the data
      // items themselves are not attached.
      var dataSource = aggregated && ChildNodesCount > 0 ? _aggData : _ownData;
      IReadOnlyList <IDataWithId> data;
      if (dataSource == null || !dataSource.GetResultsOf (chemical, out data))
        return;


      var res = new ServerExplainableResult (
        this, chemical, chemHolderList, "Data",
        "Data",
        "EXPLAIN-DATAPOINT-D1FB4AE8-43F7-4412-957D-511C40FBE3A5", null);
      expResult.Add (res);
    }

    /// <summary>
    /// Shared empty list returned by GetChemicalsWithData when no bucket exists.
    /// </summary>
    private static readonly IReadOnlyList <IStructure> _emptyStrucs = new List <IStructure> ();
  }
}
