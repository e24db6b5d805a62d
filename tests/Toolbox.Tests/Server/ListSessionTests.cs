/*
 * Tests the server's list, result-provider tree, result, sorting, change-tracking and object-info
 * code against a real Document and StructureList. Interface members the server asks for are
 * answered by a DispatchProxy that reads them from a dictionary. Each test builds fresh chemicals
 * through Chemical and a fresh list through NewList, and both share the fixture's document, task
 * and structure unifier. The constructor puts TestPredefinedTree in a StructureMap container that
 * the task and the object source both expose, so lists take their predefined nodes from there.
 * Tests then find nodes by type and check their transport forms, results and statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Source;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.DynamicTree;
using RENDALOR.Toolbox.Server.Declarations.Extensions;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.List;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using StructureMap;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using RENDALOR.Toolbox.ServiceImplement;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Xunit;
using SortType = RENDALOR.Toolbox.CS.Declarations.Declarations.SortType;

namespace Toolbox.Tests
{
    /// <summary>A stand-in for an interface the server is handed: answers the members named, default for the rest.</summary>
    public class InterfaceDouble : DispatchProxy
    {
        /// <summary>
        /// Maps a member name to either a fixed return value or a Func&lt;object[], object&gt; that
        /// is called with the call's arguments; property names are stored without a get_ prefix.
        /// Create keeps a reference to the caller's dictionary, so entries added later by that
        /// caller are still seen, as the test constructor below relies on.
        /// </summary>
        private Dictionary<string, object> _members;

        /// <summary>
        /// DispatchProxy.Create returns an instance of a generated type derived from
        /// InterfaceDouble. The cast through object is needed to reach _members because T is
        /// unconstrained.
        /// </summary>
        public static T Create<T>(Dictionary<string, object> members)
        {
            T proxy = Create<T, InterfaceDouble>();
            ((InterfaceDouble)(object)proxy)._members = members;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // A property read reaches Invoke as its getter, a method named get_ plus the property
            // name, so the prefix is cut and the table can key on the property name. Ordinary
            // methods such as CreateSubDomainTask key on their own name, and overloads share one
            // key.
            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            // A stored Func is treated as behaviour and invoked with the call's arguments; any
            // other stored value, null included, is returned as is.
            if (_members.TryGetValue(name, out object value))
                return value is Func<object[], object> f ? f(args) : value;
            // Members that are not listed return a default: a zeroed instance for value-type
            // returns, so a bool reads false and an int reads 0, and null for reference types and
            // void.
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }

    /// <summary>The predefined endpoint tree the server takes from its container: substance ids, parameters, one endpoint.</summary>
    internal sealed class TestPredefinedTree : IPredefinedEndpointsTree
    {
        public TestPredefinedTree()
        {
            // The tree is wired both ways: the substance-id and parameter roots are created with
            // NonDataMasterRoot as their parent and are then set back on it.
            NonDataMasterRoot = new NonDataMasterRoot();
            SubstanceIdsRoot = new TreeNodeRootSubstanceId(NonDataMasterRoot);
            // CAS first, then SMILES: these are the two substance-id providers the tests later
            // find by type through Node.
            SubstanceIdsRoot.AddChildNode(new CasResultProvider(SubstanceIdsRoot));
            SubstanceIdsRoot.AddChildNode(new SmilesResultProvider(SubstanceIdsRoot));
            NonDataMasterRoot.SubstanceIdsRoot = SubstanceIdsRoot;
            ParametersRoot = new TreeNodeParametersRoot(NonDataMasterRoot);
            NonDataMasterRoot.ParametersRoot = ParametersRoot;
            DataMasterRoot = new DataMasterRoot();
            // The endpoint side is a separate root with one rigid-path child, Physical Chemical
            // Properties, which the S8 and S9 tests find by type and grow below.
            DataMasterRoot.AddChildNode(new DataResultProducerRigidPath(DataMasterRoot, "Physical Chemical Properties", false));
        }

        public NonDataMasterRoot NonDataMasterRoot { get; }
        public DataMasterRoot DataMasterRoot { get; }
        public TreeNodeRootSubstanceId SubstanceIdsRoot { get; }
        public TreeNodeParametersRoot ParametersRoot { get; }
        /// <summary>
        /// Any attempt to register or unregister a calculator during a test fails at once and
        /// leaves the tree unchanged.
        /// </summary>
        public CalculatorResultProvider RegisterNewCalculator(IToolboxCalculatorInfo newCalc) => throw new NotSupportedException();
        public CalculatorResultProvider UnRegisterCalculator(IToolboxCalculatorInfo delCalc) => throw new NotSupportedException();
    }

    /// <summary>Jobs S7-S11 and S15 of the server declarations: lists, the result-provider tree, results, sorting, changes, object infos.</summary>
    public class ListSessionTests
    {
        /// <summary>
        /// Combined flags passed to every GeneralChemicalGroup built in this class, asking for
        /// substance-id, parameter and endpoint producers together.
        /// </summary>
        private const PredefinedResultProviderType AllProducers =
            PredefinedResultProviderType.SubstanceId | PredefinedResultProviderType.Parameters | PredefinedResultProviderType.Endpoints;

        /// <summary>
        /// One unifier for all chemicals of a test, so their RSmiles and the values compared
        /// against them are unified the same way.
        /// </summary>
        private readonly StructureUnifier _unifier = new StructureUnifier(new ToolboxSmilesIntepreter());
        private readonly IDomainTask _task;
        private readonly Document _document;

        public ListSessionTests()
        {
            // The lambda creates a fresh TestPredefinedTree whenever the container builds one, so
            // predefined node objects are not handed out from a single shared tree.
            var container = new Container(c => c.For<IPredefinedEndpointsTree>().Use(() => new TestPredefinedTree()));
            // The object source answers only Container; every other member falls back to
            // InterfaceDouble's defaults.
            var objectSource = InterfaceDouble.Create<IDomainObjectSource>(new Dictionary<string, object> { ["Container"] = container });
            // Kept in a local because the sub-task entry can only be added once _task exists.
            var taskMembers = new Dictionary<string, object>
            {
                ["Container"] = container,
                ["DomainObjectSource"] = objectSource,
                ["Options"] = new ClientOptions { FormatOptions = new ToolboxFormatOptions { Conversion = new ConversionCollection() } },
                ["ParallelOptions"] = new System.Threading.Tasks.ParallelOptions(),
                ["Token"] = new ToolboxCancellationToken(System.Threading.CancellationToken.None),
                ["TbToken"] = new ToolboxCancellationToken(System.Threading.CancellationToken.None),
            };
            // Create keeps this same dictionary, so the CreateSubDomainTask entry added next still
            // reaches the proxy. Its lambda reads _task when invoked and so returns this task
            // itself.
            _task = InterfaceDouble.Create<IDomainTask>(taskMembers);
            // a sub-task works as its parent
            taskMembers["CreateSubDomainTask"] = (Func<object[], object>)(args => _task);
            // AccountStereo matches the Chemical helper, and the object source is the one whose
            // Container holds the predefined tree.
            _document = new Document(new DocCreationOptions { DocCaption = "Alcohols", StereoMode = StereoMode.AccountStereo }, objectSource);
        }

        /// <summary>
        /// Registers an input substance through InventorySubstance2 with the shared unifier and
        /// group units. S8 passes 0 as the CAS number, and the CAS node then counts only the other
        /// chemical.
        /// </summary>
        private RegisteredSubstance Chemical(int cas, string name, string smiles) =>
            new RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2(
                new InputSubstance(cas, name, smiles), new DummyNameAnalyzer(), _unifier, UnitsContainer.Group).ToRegisteredSubstance(StereoMode.AccountStereo);

        /// <summary>
        /// A work list owned by the shared document, which is also its parent. The null creation
        /// options are cast so that the GeneralChemicalGroup overload taking IListCreationOptions
        /// is chosen.
        /// </summary>
        private StructureList NewList(params IStructure[] chemicals) =>
            new StructureList(new GeneralChemicalGroup((IListCreationOptions)null, "Alcohols", ChemListType.WorkList, AllProducers),
                _document, _document, chemicals, _task);

        /// <summary>
        /// Single throws when AllTreeNodes holds no node of type T or several, so each lookup also
        /// checks that exactly one exists.
        /// </summary>
        private static ResultProvider Node<T>(StructureList list) => list.AllTreeNodes.Single(n => n is T);

        [Fact]
        public void S7_ChemicalListInADocumentIsTransported()
        {
            var ethanol = Chemical(64175, "ethanol", "OCC");
            var propanol = Chemical(71238, "1-propanol", "OCCC");
            var list = NewList(ethanol, propanol);
            // Adding the list to the document is what puts it into ToTransportDoc's ChildLists
            // below.
            _document.AddChildList(list);

            Assert.Equal(2, list.Count);
            var doc = _document.ToTransportDoc();
            var listRef = Assert.Single(doc.ChildLists);
            Assert.Equal(list.Id, listRef.Id);
            // Chemical references keep the order in which the chemicals were passed to NewList.
            Assert.Equal(new[] { ethanol.UniqueId, propanol.UniqueId }, listRef.ChemRefs.Select(c => c.Id));
            Assert.True(listRef.HasSubstanceIdNodes);
            Assert.Equal(2, listRef.Statistics.Chemicals);
            // help bits go only with a list the helpers have checked
            Assert.Throws<InvalidOperationException>(() => list.ToTransportList(ListChangeEnum.All));
        }

        [Fact]
        public void S8_ResultProviderTreeIsRegisteredAndTransported()
        {
            // Of these two chemicals only ethanol has a CAS number, so the CAS node's statistic
            // below counts 1 chemical, not 2.
            var list = NewList(Chemical(64175, "ethanol", "OCC"), Chemical(0, "unknown", "CCCCO"));
            var cas = Node<CasResultProvider>(list);
            var endpoint = Node<DataResultProducerRigidPath>(list);
            // The endpoint node found in the list hangs under the list's own DataMasterRoot.
            Assert.Same(list.DataMasterRoot, endpoint.Parent);

            // With ListChangeEnum.TreeNodes, ResultProducers holds only the endpoint node. The CAS
            // node is turned into its transport form on its own through ToTransportNode.
            var listRef = list.ToTransportList(ListChangeEnum.TreeNodes);
            var endpointNode = Assert.IsType<EndpointTreeNodeRigidPath>(Assert.Single(listRef.ResultProducers));
            Assert.Equal(endpoint.Id, endpointNode.Id);
            Assert.Equal("Physical Chemical Properties", endpointNode.PathCaption);

            var casNode = Assert.IsType<TreeNodeCasTransport>(cas.ToTransportNode(list, new TreeNodeTransporter()));
            Assert.Equal(cas.ParentId, casNode.ParentId);
            Assert.Equal(1, Assert.IsType<ChemicalCountStatistics>(casNode.Statistic).Chemicals);

            // a sub-list gets copies of the predefined endpoint nodes under the same ids
            var subList = new StructureList(new GeneralChemicalGroup((IListCreationOptions)null, "Ethanol", ChemListType.SubCategory, AllProducers),
                _document, list, list.Take(1), _task);
            // The sub-list is built from the first chemical with list as its parent. It gets its
            // own root object, yet the next assertion shows that its endpoint node keeps the same
            // id, so ids match nodes across a list and its sub-lists.
            Assert.NotSame(list.DataMasterRoot, subList.DataMasterRoot);
            Assert.Equal(endpoint.Id, Assert.Single(subList.DataMasterRoot.ChildNodes).Id);
        }

        /// <summary>
        /// ActionChanges subclass whose Transport method hands the test the output of
        /// GetTransportChanges, so the test can read which changes were recorded.
        /// </summary>
        private sealed class PredictAction : ActionChanges
        {
            public override string Caption => "Predict";
            public TransportActionChanges Transport() => GetTransportChanges(null);
        }

        [Fact]
        public void S8_PredictionsGrowTheEndpointTree()
        {
            var ethanol = Chemical(64175, "ethanol", "OCC");
            var list = NewList(ethanol);
            var physChem = Node<DataResultProducerRigidPath>(list);
            var bucket = new MultiValueResultBucket<IPositionalData>(Guid.NewGuid());
            // The path names the existing Physical Chemical Properties node and, after #, a child
            // Water Solubility that does not exist yet; the child's caption is taken from that
            // second part.
            var point = new DataPoint(new EndpointPath("Physical Chemical Properties#Water Solubility"),
                new MeasuredData("Water solubility", new ToolboxData(0.005, DataQualifier.Equal, UnitsContainer.Group.Unit("g/L"))), 7);
            bucket.AddResult(ethanol, point);
            var changes = new PredictAction();

            // Adds the missing child under the matching endpoint node, returns it among the
            // producers and records its creation in changes, as the assertions below check.
            var producers = list.AddPredictionBucket(bucket, _task, changes, false);

            var solubility = Assert.Single(physChem.ChildNodes);
            Assert.Equal("Water Solubility", solubility.Caption);
            Assert.Contains(solubility, producers);
            Assert.Contains(solubility, list.AllTreeNodes);
            // One change bucket for the one list, holding exactly one TreeNodesAddTransportChange
            // with the new node.
            var added = Assert.Single(Assert.Single(changes.Transport().Changes).Changes.OfType<TreeNodesAddTransportChange>());
            Assert.Equal(solubility.Id, Assert.Single(added.NewNodes).Id);
        }

        [Fact]
        public void S9_CellResultsOfSubstanceIdNodes()
        {
            var ethanol = Chemical(64175, "ethanol", "OCC");
            var list = NewList(ethanol);
            // Seeded with an empty list for ethanol. Each provider appends to it, so after both
            // calls index 0 holds the CAS result and index 1 the SMILES result.
            var results = new Dictionary<IStructure, List<ToolboxResult>> { [ethanol] = new List<ToolboxResult>() };

            Node<CasResultProvider>(list).GetResults(_task, list, false, results);
            Node<SmilesResultProvider>(list).GetResults(_task, list, false, results);

            Assert.Equal(64175, Assert.IsType<CasResult>(results[ethanol][0]).CasNo);
            Assert.Equal(ethanol.RSmiles, Assert.IsType<SmilesResult>(results[ethanol][1]).Smiles);
        }

        [Fact]
        public void S9_EndpointNodeAggregatesTheDataOfItsChildNodes()
        {
            var ethanol = Chemical(64175, "ethanol", "OCC");
            var list = NewList(ethanol);
            var physChem = (DataResultProducer)Node<DataResultProducerRigidPath>(list);
            var solubility = new DataResultProducerRigidPath(physChem, "Water Solubility", false);
            physChem.AddChildNode(solubility);
            var point = new DataPoint(new EndpointPath("Physical Chemical Properties#Water Solubility"),
                new MeasuredData("Water solubility", new ToolboxData(0.005, DataQualifier.Equal, UnitsContainer.Group.Unit("g/L"))), 7);
            // The value is stored on the child only; the parent holds no data of its own.
            solubility.AddData(ethanol, point);

            // Reads ethanol's results from the parent node, either its own data (false) or the
            // data aggregated from its child nodes (true).
            List<ToolboxResult> Results(bool aggregated)
            {
                var results = new Dictionary<IStructure, List<ToolboxResult>> { [ethanol] = new List<ToolboxResult>() };
                physChem.GetResults(_task, list, aggregated, results);
                return results[ethanol];
            }

            // An empty hidden set means every child is aggregated. Afterwards the parent's own
            // results are empty, the aggregated view holds the child's point, and the statistic
            // counts one chemical with a value and no own values.
            physChem.AggregateData(true, new HashSet<ResultProvider>());
            Assert.Empty(Results(false));
            Assert.Same(point, Assert.IsType<ToolboxDataPointResult>(Assert.Single(Results(true))).Data);
            Assert.Equal(1, physChem.DataStatistic.ChemicalsWithValue);
            Assert.Equal(0, physChem.DataStatistic.OwnValuesCount);

            // a database value as the list loads it and a QSAR prediction, in the same unit
            var stored = new DataPoint(new EndpointPath("Physical Chemical Properties#Water Solubility"),
                new MeasuredData("Water solubility", new ToolboxData(0.007, DataQualifier.Equal, UnitsContainer.Group.Unit("g/L"))), 8);
            // StripData with BySubstance gives the form in which a list loads a database value;
            // its results still report DataType.Measured.
            solubility.AddData(ethanol, stored.StripData(SubstanceMode.BySubstance));
            solubility.AddData(ethanol, new QsarDataPoint(new EndpointPath("Physical Chemical Properties#Water Solubility"),
                new MeasuredData("Water solubility", new ToolboxData(0.02, DataQualifier.Equal, UnitsContainer.Group.Unit("g/L")))));
            // Aggregating again picks up all three child values in the order they were added: two
            // measured values, then the QSAR prediction.
            physChem.AggregateData(true, new HashSet<ResultProvider>());
            Assert.Equal(new[] { DataType.Measured, DataType.Measured, DataType.PredictionQsar },
                Results(true).Select(r => Assert.IsType<ToolboxDataPointResult>(r).DataType));
            // Unlike the unfiltered call above, which was empty, Results(false) returns child
            // values once a filter is set. Experimental keeps 0.005 and 0.007, Estimated keeps the
            // QSAR value 0.02, and Maximum also gives 0.02, the largest of 0.005, 0.007 and 0.02.
            IEnumerable<double?> Filtered(ResultFilterType filter)
            {
                physChem.Filter = filter;
                return Results(false).Select(r => Assert.IsType<ToolboxDataPointResult>(r).Data.Value);
            }
            Assert.Equal(new double?[] { 0.005, 0.007 }, Filtered(ResultFilterType.Experimental));
            Assert.Equal(new double?[] { 0.02 }, Filtered(ResultFilterType.Estimated));
            Assert.Equal(new double?[] { 0.02 }, Filtered(ResultFilterType.Maximum));
            // Reset so the hidden-node check below runs without a filter.
            physChem.Filter = ResultFilterType.None;

            // data of a hidden node are not aggregated
            physChem.AggregateData(true, new HashSet<ResultProvider> { solubility });
            // With its only child hidden the parent has nothing to aggregate, and its statistic is
            // null rather than a zero count.
            Assert.Null(physChem.DataStatistic);
        }

        [Fact]
        public void S10_ChemicalsSortByCasNumber()
        {
            var ethanol = Chemical(64175, "ethanol", "OCC");
            var propanol = Chemical(71238, "1-propanol", "OCCC");
            var list = NewList(ethanol, propanol);
            var cas = Node<CasResultProvider>(list);

            // ComapreCAS takes both chemicals as units of comparison and reads the sort direction
            // from the domain. Comparing 64175 with 71238 gives a negative result ascending and a
            // positive one descending.
            int Compare(IStructure a, IStructure b, SortType mode) =>
                cas.ComapreCAS(new UnitOfComparison(a), new UnitOfComparison(b), new DomainOfComparison(list, _task, mode));

            Assert.True(Compare(ethanol, propanol, SortType.Ascending) < 0);
            Assert.True(Compare(ethanol, propanol, SortType.Descending) > 0);
        }

        /// <summary>
        /// Same shape as PredictAction; its caption is what the transported bucket must carry.
        /// </summary>
        private sealed class RenameAction : ActionChanges
        {
            public override string Caption => "Rename list";
            public TransportActionChanges Transport() => GetTransportChanges(null);
        }

        [Fact]
        public void S11_ChangesOfAnActionAreTransportedPerList()
        {
            var list = NewList(Chemical(64175, "ethanol", "OCC"));
            var cas = Node<CasResultProvider>(list);
            var smiles = Node<SmilesResultProvider>(list);
            var changes = new RenameAction();
            // Three changes on one list, in order: a rename, an update of both the CAS and SMILES
            // nodes, then the removal of the SMILES node.
            changes.AddChange(list, new ListRenameChange("Alcohols", "Primary alcohols"));
            changes.AddChange(list, new TreeNodeUpdateChange(new[] { cas, smiles }));
            changes.AddChange(list, new TreeNodesRemoveChange(new[] { smiles }));

            // The three changes are merged into one transport bucket per list, which carries the
            // action caption and the ids of the list and its document.
            var bucket = Assert.Single(changes.Transport().Changes);
            Assert.Equal("Rename list", bucket.Caption);
            Assert.Equal(list.Id, bucket.ListId);
            Assert.Equal(_document.Id, bucket.DocumentId);
            Assert.Equal("Primary alcohols", Assert.Single(bucket.Changes.OfType<ListRenameTransportChange>()).NewName);
            Assert.Equal(new[] { smiles.Id }, Assert.Single(bucket.Changes.OfType<TreeNodesDeleteTransportChange>()).DeletedNodeIds);
            // the update of a deleted node is dropped
            Assert.Equal(new[] { cas.Id }, Assert.Single(bucket.Changes.OfType<TreeNodesUpdateTransportChange>()).UpdatedNodes.Select(n => n.Id));
        }

        [Fact]
        public void S15_InventoryInfoForTheClient()
        {
            // The inventory supplies the caption, version and record counts; its Records2D of 100
            // is what RecordsInTwo2 must report.
            var inventory = new Inventory("Test inventory", SubstanceSourceQaFlag.None)
            {
                Version = new Version(1, 2),
                Adopted = "2024",
                RecordsStat = new SourceStat { Records = 120, Records2D = 100, TautomerRecords = 3 },
            };
            var guid = Guid.NewGuid();
            // The source returns the inventory as Origin, a fixed guid, the inventory's version
            // and an about object with no listed members; GetToolboxObjectInfo builds the client
            // info from these.
            var db = InterfaceDouble.Create<IToolboxSource>(new Dictionary<string, object>
            {
                ["Origin"] = inventory,
                ["Guid"] = guid,
                ["Version"] = inventory.Version,
                ["AboutInfo"] = InterfaceDouble.Create<ITbObjectAbout>(new Dictionary<string, object>()),
            });

            // The info is requested with a null argument, and the result must be of the database
            // kind.
            var info = Assert.IsType<DatabaseToolboxObjectInfo>(db.GetToolboxObjectInfo(null));

            Assert.Equal("Test inventory", info.Caption);
            Assert.Equal(guid, info.Guid);
            Assert.True(info.IsInventory);
            Assert.True(info.CanBeDeleted);
            Assert.Equal(100, info.RecordsInfo.RecordsInTwo2);
            // No data records were given, so the data count must be 0.
            Assert.Equal(0, info.DataInfo.Data);
        }
    }
}
