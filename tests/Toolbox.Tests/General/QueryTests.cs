/*
 * Converts a designation into a data-point query of the Queries library and back again.
 * ToDataPointQuery builds a tree of path, endpoint and database nodes from the rigid path and the
 * Endpoint entry, turns the remaining string entries into text metadata, and turns value entries
 * into descriptors with qualified values. ToDataMatrixPosition rebuilds the rigid path and
 * description from the query. The second fact checks that min and max qualifiers and the unit
 * survive the round trip, and how ValueQueryDefinition reports ranges and defined values.
 */
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Extensions;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The data-point query of the Queries library and its conversion to and from a designation (008).</summary>
    public class QueryTests
    {
        [Fact]
        public void G16_DataPointQueryToAndFromDesignation()
        {
            // As in the designation tests, the units group is accessed before any REF17 parse.
            _ = UnitsContainer.Group;
            // Here LC50 comes from an [s]Endpoint entry rather than a path segment.
            var designation = DesignationHelper.FromREF17(
                "Ecotoxicological Information#Aquatic Toxicity#[s]Endpoint:LC50#[s]Effect:Mortality#[v]Duration:96 h");

            // The database name given here becomes a leaf under the endpoint node, as checked
            // below.
            var query = designation.ToDataPointQuery(true, new[] { "Aquatic OASIS" });

            // There is one root, and each deeper segment is a single child one level down.
            var root = Assert.Single(query.DataPath);
            Assert.IsType<EndpointPathTreeNode>(root);
            var toxicity = Assert.Single(root.Children);
            Assert.Equal("Aquatic Toxicity", toxicity.Name);
            // The Endpoint entry becomes an EndpointTreeNode under the last path segment, which is
            // why TextMetadata holds only Effect.
            var endpoint = Assert.IsType<EndpointTreeNode>(Assert.Single(toxicity.Children));
            Assert.Equal("LC50", endpoint.Name);
            Assert.Equal("Aquatic OASIS", Assert.IsType<DatabaseTreeNode>(Assert.Single(endpoint.Children)).Name);
            var effect = Assert.Single(query.TextMetadata);
            Assert.Equal(("Effect", "Mortality"), (effect.Name, Assert.Single(effect.Values).Label));
            var duration = Assert.Single(query.Descriptors);
            Assert.Equal("Duration", duration.Name);
            // "96 h" becomes an Equal mean value of 96.
            Assert.Equal((QualifierType.Equal, 96d), (duration.Value.MeanValue.Qualifier, duration.Value.MeanValue.Value));
            Assert.True(duration.Value.IsDefined());

            // On the way back the endpoint returns to the description as an Endpoint entry, so the
            // rigid path has two segments rather than three.
            var back = query.ToDataMatrixPosition();
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity" }, back.RigidPath);
            Assert.Equal("Mortality", back.Description.StringDescription["Effect"].Value);
            Assert.Equal("LC50", back.Description.StringDescription["Endpoint"].Value);
            var backDuration = back.Description.ValueDescription["Duration"];
            Assert.Equal((96d, DataQualifier.Equal), (backDuration.OwnValue, backDuration.Qualifier));
            // The unit must survive the round trip unchanged.
            Assert.Equal(designation.Description.ValueDescription["Duration"].Unit, backDuration.Unit);

            // a path without an endpoint comes back as it went
            var meltingPoint = DesignationHelper.FromREF17("Physical Chemical Properties#Melting Point");
            // Without an Endpoint entry, both segments stay in the rigid path.
            Assert.Equal(new[] { "Physical Chemical Properties", "Melting Point" },
                meltingPoint.ToDataPointQuery().ToDataMatrixPosition().RigidPath);
        }

        [Fact]
        public void DataPointQuery_QualifiersMapBothWaysAndRangesUseBoundaries()
        {
            var designation = new Designation(new RigidPath(new[] { "Physical Chemical Properties", "Water Solubility" }),
                new Description());
            var hours = UnitsContainer.Group.Unit("h");
            // The first value and qualifier are left unset; min 5 uses GreaterOrEqual and max 9
            // uses Lower, both in hours.
            var duration = new ToolboxData(null, DataQualifier.None, hours, 5, DataQualifier.GreaterOrEqual, 9, DataQualifier.Lower);
            ((Description)designation.Description).AddNumericalMetaData("Duration", duration);

            // With no mean set, MeanValue is null; GreaterOrEqual maps to HigherEqual and Lower
            // maps to Lower.
            var value = Assert.Single(designation.ToDataPointQuery().Descriptors).Value;
            Assert.Null(value.MeanValue);
            Assert.Equal((QualifierType.HigherEqual, 5d), (value.MinValue.Qualifier, value.MinValue.Value));
            Assert.Equal((QualifierType.Lower, 9d), (value.MaxValue.Qualifier, value.MaxValue.Value));

            // The back conversion restores the same bounds, qualifiers and the hours unit.
            var back = designation.ToDataPointQuery().ToDataMatrixPosition().Description.ValueDescription["Duration"];
            Assert.Equal((5d, DataQualifier.GreaterOrEqual, 9d, DataQualifier.Lower),
                (back.MinValue, back.MinQualifier, back.MaxValue, back.MaxQualifier));
            Assert.Equal(hours, back.Unit);

            // Of the two qualifiers checked, only Range counts as a range.
            Assert.True(QualifierType.Range.IsRange());
            Assert.False(QualifierType.LowerEqual.IsRange());
            // A Range qualifier with no value is not defined, while a lone MinBoundary is enough.
            Assert.False(new ValueQueryDefinition(QualifierType.Range, null).IsDefined());
            Assert.True(new ValueQueryDefinition { MinBoundary = 5 }.IsDefined());
        }
    }
}
