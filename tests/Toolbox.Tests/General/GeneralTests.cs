/*
 * Exercises the general helpers with one xUnit fact per area: REF17 designation strings and
 * description matching, QMRF availability text, chemical name filtering, taxonomy rank ordering,
 * similarity bins, chemical list type rules, and profiling category sorting and shortening. Each
 * fact builds its inputs inline and compares results by exact equality, so every expected array
 * also fixes the order. The category sort needs a profiler, which Profiler creates as a
 * DispatchProxy; Set must fill its state before the sort calls any member. Members other than the
 * three the proxy answers throw NotSupportedException, so a sort that reads more of the profiler
 * fails loudly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.ChemicalList;
using Toolbox.General.Metadata;
using Toolbox.General.Helper;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Qsars;
using Toolbox.General.Substance;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The jobs of Toolbox.General (008): QMRF, chemical names, taxonomy and similarity, chemical lists, profiling categories.</summary>
    public class GeneralTests
    {
        [Fact]
        public void G7_Ref17Designation_RoundTripsAndDescriptionCovers()
        {
            // The value is discarded because only the access matters, and it has to come before
            // the first FromREF17 call in this fact.
            _ = UnitsContainer.Group; // the units registry in the container, as the program has it
            // As the asserts below show, plain '#' segments form the rigid path, while "[s]" marks
            // a string entry and "[v]" a value entry with a number and unit, each written as
            // Caption:Value.
            const string ref17 = "Ecotoxicological Information#Aquatic Toxicity#LC50#[s]Effect:Mortality#[v]Duration:96 h";
            var designation = DesignationHelper.FromREF17(ref17);
            Assert.Equal(new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50" }, designation.RigidPath);
            // Captions keep the order in which they appear in the text, so Effect comes before
            // Duration.
            Assert.Equal(new[] { "Effect", "Duration" }, designation.DescriptionOrdered.OrderedCaptions);
            // The round trip must rebuild the exact input, so ToREF17 writes segments back in the
            // order they were read.
            Assert.Equal(ref17, designation.ToREF17());
            // A value entry whose number cannot be read makes FromREF17 return null rather than
            // throw.
            Assert.Null(DesignationHelper.FromREF17("Aquatic Toxicity#[v]Duration:ninety h"));

            // A description holding only Effect:Mortality is covered by the designation's
            // description, and Satisfied is asserted as the same relation seen from the other
            // side.
            var mortality = new Description();
            mortality.AddStringMetaData("Effect", "Mortality");
            Assert.True(designation.Description.Covers(mortality));
            Assert.True(mortality.Satisfied(designation.Description));
            // In this designation LC50 sits in the rigid path, not in the description, so an
            // Endpoint entry is something the description lacks and Covers turns false.
            mortality.AddStringMetaData("Endpoint", "LC50");
            Assert.False(designation.Description.Covers(mortality));
        }

        [Fact]
        public void G11_QmrfModelAvailabilityInfo_JoinsLocationAndAvailability()
        {
            var qmrf = new ToolboxQmrfData { ContentLocation = "qmrf/bcf.pdf", ModelInformationAvailability = "Non-proprietary" };
            // With both fields set, the result is the location, then a newline, then the
            // availability; Environment.NewLine makes the expectation follow the platform.
            Assert.Equal("qmrf/bcf.pdf" + Environment.NewLine + "Non-proprietary", ToolboxQmrfTools.QmrfModelAvailabilityInfo(qmrf));
            // Without a location only the availability comes back, with no leading newline.
            Assert.Equal("Non-proprietary", ToolboxQmrfTools.QmrfModelAvailabilityInfo(new ToolboxQmrfData { ModelInformationAvailability = "Non-proprietary" }));
            // The third constructor argument fills the location, and since no availability is
            // given only the location is returned.
            Assert.Equal("qmrf/bcf.pdf", ToolboxQmrfTools.QmrfModelAvailabilityInfo(new ToolboxQmrf("BCF base-line model", new Version(1, 0), "qmrf/bcf.pdf")));
        }

        [Fact]
        public void G12_FilterChemName_StripsControlCharactersAndKeepsQuotedNames()
        {
            // The input mixes tab, CR, LF and a bell character; the expected result strips them,
            // trims each name, keeps the quoted name whole with its quotes even though it holds
            // the separator, and drops " benzene " as a repeat of "Benzene".
            var names = "Benzene\t\r\n;\"1,2-dichloro;ethane\"; benzene ;Acetone\u0007".FilterChemName(";").ToList();
            Assert.Equal(new[] { "Benzene", "\"1,2-dichloro;ethane\"", "Acetone" }, names);
            // The space and tab between the words become one space, and the outer whitespace and
            // newline are trimmed.
            Assert.Equal("Sodium chloride", "  Sodium \tchloride\n ".FilterControlChars());
            // Entries left empty after filtering are dropped, so two whitespace-only strings give
            // an empty result.
            Assert.Empty(new[] { "\r\n", " " }.FilterControlChars());
        }

        [Fact]
        public void G13_Taxonomy_KeepsRanksInOrder()
        {
            // Non-rank names such as Effect are removed, and the remaining ranks keep their input
            // order, not rank order.
            Assert.Equal(new[] { "Genus", "Kingdom" }, TaxonomyHelper.ExtractTaxonomy(new[] { "Genus", "Effect", "Kingdom" }));
            var names = new List<string> { "Endpoint", "Kingdom", "Genus" };
            // Family ranks between Kingdom and Genus, so it is inserted there; Duration is not a
            // rank and goes to the end: Endpoint, Kingdom, Family, Genus, Duration.
            TaxonomyHelper.AppendMetadataNamesKeepingTheTaxonomyOrder(names, new[] { "Family", "Duration" });
            Assert.Equal(new[] { "Endpoint", "Kingdom", "Family", "Genus", "Duration" }, names);
            // The merge returns ranks in taxonomic order, whichever argument or position they came
            // from.
            Assert.Equal(new[] { "Kingdom", "Class", "Genus" }, TaxonomyHelper.MergeTaxonomies(new[] { "Genus" }, new[] { "Class", "Kingdom" }));
        }

        [Fact]
        public void G13_SimilarityCategories_UpToThresholdAndGaps()
        {
            // The threshold 76 falls inside [70%,80%), so the list runs from [0%,10%) up to and
            // including that bin: eight bins, each ten points wide.
            Assert.Equal(new[] { "[0%,10%)", "[10%,20%)", "[20%,30%)", "[30%,40%)", "[40%,50%)", "[50%,60%)", "[60%,70%)", "[70%,80%)" },
                SimilarityHelper.DissimilaritySimilarCategories(76));
            // [0%,10%) and [20%,30%) are chosen without [10%,20%) between them, which counts as a
            // gap whatever the input order.
            Assert.True(SimilarityHelper.HasSimilarityCategoriesGap(new[] { "[20%,30%)", "[0%,10%)" }));
            // A second list holding the same two bins turns the answer to false, so the result
            // depends on that list and not only on the selection.
            Assert.False(SimilarityHelper.HasSimilarityCategoriesGap(new[] { "[20%,30%)", "[0%,10%)" }, new[] { "[0%,10%)", "[20%,30%)" }));
            // Only the top bin, closed at 100%, counts as most similar; [80%,90%) does not.
            Assert.True(SimilarityHelper.MostSimilarIsSelected(new[] { "[90%,100%]" }));
            Assert.False(SimilarityHelper.MostSimilarIsSelected(new[] { "[80%,90%)" }));
        }

        [Fact]
        public void G14_ChemListTypeRules()
        {
            // AccountStereo maps to the 2.5D document type and IgnoreStereo to 2D, while AsItIs
            // has no document type and throws.
            Assert.Equal(ChemListType.Document25D, ChemListTypeHelper.DocumentTypeFromStereoMode(StereoMode.AccountStereo));
            Assert.Equal(ChemListType.Document2D, ChemListTypeHelper.DocumentTypeFromStereoMode(StereoMode.IgnoreStereo));
            Assert.Throws<ArgumentOutOfRangeException>(() => ChemListTypeHelper.DocumentTypeFromStereoMode(StereoMode.AsItIs));
            Assert.True(ChemListType.Metabolites.ListContainsComponentsLists());
            Assert.False(ChemListType.WorkList.ListContainsComponentsLists());
            Assert.False(ChemListType.Document2D.CanBeMultipliedByTarget());
            Assert.True(ChemListType.Database.CanBeMultipliedByTarget());
            Assert.True(ChemListType.Tautomers.ListTypeTargetIsMultiplied());
            Assert.Equal(ChemListType.TestSet, QsarChemicalSetType.TestSet.GetListType());
            // ToText gives the display text, with a space and a lower-case second word.
            Assert.Equal("Training set", QsarChemicalSetType.TrainingSet.ToText());
        }

        [Fact]
        public void G15_ProfilingCategories_SortWithCounterLastAndFormatPath()
        {
            // Without a preset order the names sort alphabetically and the counter category moves
            // to the end.
            var categories = new List<string> { "Not categorized", "ketones", "Aldehydes" };
            // A null preordered list makes ReturnsPreorderedResults false, which selects the sort
            // by name.
            Profiler("Not categorized", null).SortCategories(categories);
            Assert.Equal(new[] { "Aldehydes", "ketones", "Not categorized" }, categories);
            // With a preset order, IndexOfCategory alone decides the positions, so "Not
            // categorized" stays second instead of being moved last.
            Profiler("Not categorized", new[] { "ketones", "Not categorized", "Aldehydes" }).SortCategories(categories);
            Assert.Equal(new[] { "ketones", "Not categorized", "Aldehydes" }, categories);

            // Arguments are caption, version, parent, color and a final unset value; the root has
            // no parent.
            var root = new ProfilingCategoryNode("Protein binding", 2, null, Color.Black, null);
            var leaf = new ProfilingCategoryNode("Michael addition", 3, root, Color.Red, null);
            // CategoryToString walks up through the parents and joins their captions with " >> ";
            // passing true appends "(vN)" with each node's version, while FullCaption holds only
            // the node's own caption.
            Assert.Equal("Protein binding >> Michael addition", leaf.CategoryToString());
            Assert.Equal("Protein binding (v2) >> Michael addition (v3)", leaf.CategoryToString(true));
            Assert.Equal("Michael addition", leaf.FullCaption);

            // With "Not categorized" named as the counter category, the children come out coloured
            // black and then red, in ChildList order.
            var counted = new ProfilingCategories(new[] { "Not categorized", "Aldehydes" }, counterCategory: "Not categorized");
            Assert.Equal(new[] { Color.Black, Color.Red }, counted.ChildList.Select(c => c.Color));
        }

        [Fact]
        public void G15_HierarchicalCategories_KeepJustEnoughLevelsToTellApart()
        {
            // The sample paths below write " >> " literally, so they only split correctly when
            // that matches this separator.
            var sep = HierarchicalProfilerCategoriesTools.HierarchicalCategorySeparator;
            var full = new List<string> { "Tox >> Acute >> Fish", "Tox >> Chronic >> Fish", "Tox >> Chronic >> Daphnia" };
            // Each full path maps to the shortest tail that still tells it apart: "Tox" is shared
            // by all three and dropped, "Fish" occurs twice so its parent level stays, and
            // "Daphnia" is unique on its own.
            var shortened = HierarchicalProfilerCategoriesTools.RemoveLessInformativeHierarchy(full);
            Assert.Equal("Acute" + sep + "Fish", shortened[full[0]]);
            Assert.Equal("Chronic" + sep + "Fish", shortened[full[1]]);
            Assert.Equal("Daphnia", shortened[full[2]]);
            // These two paths differ only at the top, so every level is kept and the values equal
            // the inputs, in input order.
            var deepest = new List<string> { "a >> x >> z", "b >> x >> z" };
            Assert.Equal(deepest, HierarchicalProfilerCategoriesTools.RemoveLessInformativeHierarchy(deepest).Values);
            // "a" is an upper level of "a >> b", so only the deeper result remains.
            Assert.Equal(new[] { "a >> b" }, HierarchicalProfilerCategoriesTools.StripUpperLevelProfilingResults(new[] { "a", "a >> b" }));
            // AsString and FromString round-trip the enum value.
            Assert.Equal(EnCategoryType.CtEndpointSpecific, EnCategoryType.CtEndpointSpecific.AsString().FromString());
        }

        /// <summary>
        /// DispatchProxy.Create returns an instance of ProfilerProxy, which is why the cast back
        /// works; Set has to run before the sort reaches any member.
        /// </summary>
        private static IProfilerToolboxObjectInfo Profiler(string counterProfile, IReadOnlyList<string> preordered)
        {
            var profiler = DispatchProxy.Create<IProfilerToolboxObjectInfo, ProfilerProxy>();
            ((ProfilerProxy)(object)profiler).Set(counterProfile, preordered);
            return profiler;
        }

        /// <summary>A profiler that answers the members the category sort asks for.</summary>
        public class ProfilerProxy : DispatchProxy
        {
            /// <summary>
            /// Returned for the CounterProfile getter.
            /// </summary>
            private string _counter;
            /// <summary>
            /// ReturnsPreorderedResults reports whether this is non-null, and IndexOfCategory reads
            /// it only in that case.
            /// </summary>
            private IReadOnlyList<string> _preordered;

            public void Set(string counter, IReadOnlyList<string> preordered)
            {
                _counter = counter;
                _preordered = preordered;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // Property getters arrive as methods named get_ plus the property name.
                switch (targetMethod.Name)
                {
                    case "get_CounterProfile": return _counter;
                    case "get_ReturnsPreorderedResults": return _preordered != null;
                    // A category missing from the list yields -1 from IndexOf.
                    case "IndexOfCategory": return _preordered.ToList().IndexOf((string)args[0]);
                    default: throw new NotSupportedException(targetMethod.Name);
                }
            }
        }
    }
}
