/*
 * Tests mixture decomposition and weight checks in MixtureTools, and the explicit chemical and
 * data filters. Mixture builds a multi-constituent input of ethanol and water with amounts in
 * weight % and registers it like any other substance, so decomposition yields the same unified
 * SMILES the test compares against. The weight check runs with a task proxy whose members return
 * null, except ObjectSource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENDALOR.Toolbox.Interfaces;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Filters;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using RENDALOR.Toolbox.ServiceImplement;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The task the mixture tools are handed: its object source offers no calculator.</summary>
    public class NoCalculatorTask : DispatchProxy
    {
        /// <summary>
        /// Every task member returns null except ObjectSource, which is itself a proxy of this
        /// class, so calls on that object source return null too.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            targetMethod.Name == "get_ObjectSource" ? Create<IObjectSource, NoCalculatorTask>() : null;
    }

    /// <summary>Jobs S12 (mixture tools) and S13 (explicit filters) of 011.</summary>
    public class MixtureAndFilterTests
    {
        private readonly StructureUnifier _unifier = new StructureUnifier(new ToolboxSmilesIntepreter());

        /// <summary>
        /// Each constituent carries an Equal-qualified weight in weight %. The other quantity slots
        /// are left empty, with DataQualifier.None and null.
        /// </summary>
        private RegisteredSubstance Mixture(float ethanolWeight, float waterWeight)
        {
            var input = new InputSubstance(0, "ethanol water", "") { SubstanceType = InputSubstanceType.MultiConstituent };
            input.Composition = new Composition<AbstractSubstance<string, string>, string>();
            input.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(new InputSubstance(64175, "ethanol", "CCO"),
                DataQualifier.None, null, DataQualifier.None, null, DataQualifier.Equal, ethanolWeight, "weight %", null));
            input.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(new InputSubstance(7732185, "water", "O"),
                DataQualifier.None, null, DataQualifier.None, null, DataQualifier.Equal, waterWeight, "weight %", null));
            return new InventorySubstance2(input, new DummyNameAnalyzer(), _unifier, UnitsContainer.Group).ToRegisteredSubstance(StereoMode.AccountStereo);
        }

        [Fact]
        public void S12_DecomposesAMixtureAndChecksItsWeights()
        {
            var mixture = Mixture(70, 30);
            // Components come back in the order they were added. The quantities dictionary, keyed
            // by component, holds each one's value and unit.
            var components = MixtureTools.DecomposeMixture(mixture, out var quantities, out var names);

            Assert.Equal(new[] { _unifier.Unify("CCO"), _unifier.Unify("O") }, components.Select(x => x.RSmiles));
            Assert.Equal(new double?[] { 70, 30 }, components.Select(x => quantities[x].Value));
            Assert.Equal(UnitsContainer.Group.Unit("weight %"), quantities[components[0]].Unit);
            Assert.True(MixtureTools.HasComponents(mixture));
            // A constituent returned by decomposition has no components of its own.
            Assert.False(MixtureTools.HasComponents(components[0]));

            var task = DispatchProxy.Create<IToolboxTask, NoCalculatorTask>();
            // 80 and 30 weight % sum to 110 %, more than the whole mixture. No relative quantities
            // come back, and the error text reports the excess.
            MixtureTools.ValidateMixtureQuantities(task, Mixture(80, 30), false, out var relative, out var error);
            Assert.Null(relative);
            Assert.Equal("Sum of relevant mixture components' weights exceeds 1 and it exceeds allowed error margin", error);
        }

        [Fact]
        public void S13_ExplicitFiltersMarkTheListedChemicalsAndData()
        {
            var ethanol = new RENDALOR.Toolbox.Server.Declarations.Substance.Smiles("CCO");
            var chemicals = new ExplicitChemicalsFilterSettings(null, "Selected", ChemListType.UserSelection) { Chemicals = new IStructure[] { ethanol } };
            var filter = new ExplicitChemicalsFilter();

            // A chemical in the Chemicals array passes and is marked. Water, which is not in the
            // array, still passes but is not marked.
            Assert.True(filter.FilterChemical(chemicals, ethanol, out var marked));
            Assert.True(marked);
            Assert.True(filter.FilterChemical(chemicals, new RENDALOR.Toolbox.Server.Declarations.Substance.Smiles("O"), out marked));
            Assert.False(marked);

            // The same ScalarData instance is put in the settings and then tested. With null
            // settings FilterData returns false and leaves the value unmarked.
            var value = new ScalarData(5, UnitsContainer.Group.Unit("mg/L"));
            var data = new ExplicitDataFilterSettings(null, "Selected data", ChemListType.GapFillDataFilter) { Data = new IScalarData[] { value } };
            Assert.True(new ExplicitDataFilter().FilterData(data, value, out marked));
            Assert.True(marked);
            Assert.False(new ExplicitDataFilter().FilterData(null, value, out marked));
            Assert.False(marked);
        }
    }
}
