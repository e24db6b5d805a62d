using System.Linq;
using RENDALOR.StructureMap;
using RENDALOR.ToolboxServer.UOM;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Units;
using Toolbox.General.Helper;
using Toolbox.General.Tools;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The container configured with the units registry, as the program does at start.</summary>
    internal static class UnitsContainer
    {
        private static readonly object Lock = new object();
        private static bool _configured;

        public static IFamilyGroup Group
        {
            get
            {
                lock (Lock)
                {
                    if (!_configured)
                    {
                        StructureMapContainer.Container.Configure(x => x.AddRegistry(new UnitsDefaultsRegistry()));
                        _configured = true;
                    }
                }
                return StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            }
        }
    }

    /// <summary>Jobs G1-G6 of the data model over the units library, and the units' rules they rest on.</summary>
    public class UnitsTests
    {
        private readonly IFamilyGroup Group = UnitsContainer.Group;

        [Fact]
        public void G5_ParsesValueAndUnit()
        {
            Assert.True(UnitOperations.TryParse("200 ug", out double? value, out IUnitInfo unit));
            Assert.Equal(200, value);
            Assert.Equal("µg", unit.Unit);
            Assert.Equal("Mass", unit.FamilyName);

            Assert.Null(UnitOperations.TryParse("abc"));
        }

        [Fact]
        public void SerializedUnit_IsInvCodeCaretUnit_AndReadsBack()
        {
            foreach (var unit in new[] { Group.Unit("mg/L"), Group.Unit("mol/l"), Group.Unit("weight %"), Group.Unit("-log(mol/L)"),
                         Group.FamilyByGuid(TbScale.GeneMutationI.Identity).BaseUnit, NoUnit.UnknownDataType })
            {
                string text = SerializableUnitInfo.SerializeUnit(unit);
                Assert.Equal(unit.Family.InvCode + "^" + unit.Unit, text);
                Assert.Equal(unit, SerializableUnitInfo.Deserialize(text));
            }
            Assert.Equal("Mass concentration^mg/L", SerializableUnitInfo.SerializeUnit(Group.Unit("mg/l")));
        }

        [Fact]
        public void OrdinalScale_KeepsItsLabelsInOrder()
        {
            var family = (IQualitativeFamily)Group.FamilyByGuid(TbScale.SkinSensitisationIII_LJMU.Identity);
            var labels = new[] { "Strongly sensitising", "Moderately sensitising", "Ambiguous", "Not sensitising" };

            Assert.Equal(labels, family.Labels);
            Assert.Equal(labels, family.Units.Select(u => u.Unit));
            Assert.True(family.Unit("Ambiguous", out IUnitInfo ambiguous));
            Assert.Same(family, ambiguous.Family);
            Assert.Equal(labels, ((RENDALOR.UoM.Interfaces.ScaleDeclarations.QualitativeScaleDeclaration)family.GetDeclaration()).Labels);
        }
    }
}
