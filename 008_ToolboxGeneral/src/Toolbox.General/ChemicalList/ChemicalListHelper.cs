using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.ChemicalList
{
    /// <summary>
    /// Type of the list - say what is it for and if it is possible to change
    /// it target and/or gather data for.
    /// </summary>
    [Serializable]
    public enum ChemListType {
        /// <summary>
        /// List which was loaded with no content.
        /// </summary>
        DummyList = 0,
        /// <summary>
        /// This list is in progress - content could be changed in any way.
        /// </summary>
        WorkList = 1,
        /// <summary>
        /// List with structures drawn in the 2D Editor without considering stereo configuration.
        /// </summary>
        Document2D = 2,
        /// <summary>
        /// List with structures drawn in the 2.5D Editor (possibly with considering stereo configuration).
        /// </summary>
        Document25D = 3,
        /// <summary>
        /// List with structures drawn in the 2.5D Editor where tautomeric bonds were detected.
        /// </summary>
        DocumentTautoSet = 4,
        /// <summary>
        /// List with structures loaded from the database.
        /// </summary>
        Database = 5,
        /// <summary>
        /// List with structures loaded from the inventory.
        /// </summary>
        Inventory = 6,
        /// <summary>
        /// List with structures loaded from the file (imported from the file).
        /// </summary>
        File = 7,
        /// <summary>
        /// Result of the search by CAS number.
        /// </summary>
        SearchByCas = 8,
        /// <summary>
        /// Result of the search by structure.
        /// </summary>
        SearchByStructure = 9,
        /// <summary>
        /// Result of the search by SMART.
        /// </summary>
        SearchBySmart = 10,
        /// <summary>
        /// Result of the search by name.
        /// </summary>
        SearchByName = 11,
        /// <summary>
        /// Result of the search by query tool.
        /// </summary>
        SearchQueryTool = 12,
        /// <summary>
        /// Result of the search by substance.
        /// </summary>
        SearchBySubstance = 13,
        /// <summary>
        /// List created by the user when selecting structures
        /// Lists with these types cannot be renamed and structures cannot be inserted nor deleted.
        /// </summary>
        UserSelection = 14,
        /// <summary>
        /// List with default content for workflow.
        /// </summary>
        WorkflowRootList = 15,
        /// <summary>
        /// List created after merging lists.
        /// </summary>
        ListMerge = 16,
        /// <summary>
        /// List of clusters.
        /// </summary>
        Cluster = 17,
        /// <summary>
        /// Gap filling list.
        /// </summary>
        GapFilling = 18,
        /// <summary>
        /// Gap filling list for sub-categorization by using gap-filling mode.
        /// </summary>
        GapFillSubCategory = 19,
        /// <summary>
        /// Metabolites gap filling list for sub-categorization by using gap-filling mode.
        /// </summary>
        GapFillSubCategoryMetabo = 20,
        /// <summary>
        /// Gap filling list designed as a data filter for sorting substances within the predicted data without possibility
        /// to save any data.
        /// </summary>
        GapFillDataFilter = 21,
        /// <summary>
        /// Training set for the QSAR modules.
        /// </summary>
        TrainingSet = 22,
        /// <summary>
        /// Test set for the QSAR modules.
        /// </summary>
        TestSet = 23,

        /// <summary>
        /// True Mixture - metabolism would happen in all isomers at once.
        /// </summary>
        MixtureList = 24,

        /// <summary>
        /// Metabolites coming out of the metabolism simulator, do not make any combinations and
        /// run each metabolite separately.
        /// </summary>
        Metabolites = 25,

        /// <summary>
        /// Tautomers coming out of the tautomer simulator, do not make any combinations and
        /// run each metabolite separately.
        /// </summary>
        Tautomers = 26,

        /// <summary>
        /// List created by the merging of different type of lists (i.e. JChem Document and Database lists etc.).
        /// </summary>
        MixtureItem = 27,

        /// <summary>
        /// Categories division list.
        /// </summary>
        Category = 28,
        /// <summary>
        /// Sub-categories division list.
        /// </summary>
        SubCategory = 29,
        /// <summary>
        /// Sub-categories division list for metabolites.
        /// </summary>
        SubCategoryMetabo = 30,
        /// <summary>
        /// Lists generated for a custom category.
        /// </summary>
        CustomCategory = 31,

        /// <summary>
        /// This type is used to detect that gathering data from a list operation should
        /// not make DB commits.
        /// </summary>
        MakeOrphan = 32,
        /// <summary>
        /// List generated from labels.
        /// </summary>
        LabelList = 33,

        /// <summary>
        /// Products of the converted metabolism simulator (see <see cref="Metabolites"/>).
        /// </summary>
        ConvertedMetabolism = 34,

        /// <summary>
        /// Components of a mixture (<see cref="MixtureList"/>).
        /// </summary>
        Composition = MixtureList,
        /// <summary>
        /// Products of the metabolism simulator (<see cref="Metabolites"/>).
        /// </summary>
        Metabolism = Metabolites,
        /// <summary>
        /// The list of one component of a mixture (<see cref="MixtureItem"/>).
        /// </summary>
        SpeciesOfReaction = MixtureItem,
    }

    /// <summary>
    /// Helper class for applying tools on the ChemListType.
    /// </summary>
    public static class ChemListTypeHelper {
        /// <summary>
        /// Get the ChemListType from the specified stereo mode.
        /// </summary>
        /// <param name="stereoMode"></param>
        /// <returns></returns>
        public static ChemListType DocumentTypeFromStereoMode(StereoMode stereoMode) {
            // Only three stereo modes map to a document list type. AsItIs (and its alias Original)
            // and any cast number outside the enum throw ArgumentOutOfRangeException.
            switch (stereoMode) {
                // Stereo configuration is kept, so this maps to the 2.5D document type rather than
                // the 2D one.
                case StereoMode.AccountStereo:
                    return ChemListType.Document25D;
                case StereoMode.IgnoreStereo:
                    return ChemListType.Document2D;
                case StereoMode.TautomericSet:
                    return ChemListType.DocumentTautoSet;
                default:
                    // The second argument records the rejected value as ActualValue for
                    // diagnostics.
                    throw new ArgumentOutOfRangeException("stereoMode", stereoMode, null);
            }
        }

        /// <summary>
        /// tells if the list contains lists - flattening functions use this.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool ListContainsComponentsLists(this ChemListType listType) {
            // Every predicate below that ends in a throwing default lists its members one by one.
            // A member added to ChemListType must get a case in each of them, or calls with it
            // throw ArgumentOutOfRangeException at run time. MakeOrphan appears in none of these
            // switches, so every throwing predicate throws for it, just as for (ChemListType)99.
            // Composition, Metabolism and SpeciesOfReaction share the values of MixtureList,
            // Metabolites and MixtureItem, so they land in those cases. Adding a case for an alias
            // next to its target would be a duplicate case label and would not compile.
            switch (listType) {
                // These four are the lists made of component lists. The same four are the only
                // false results of CanDoSubcategorization and GatherDataForTarget.
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                    return true;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Default target in the list is multiplied - used by the WFEngine to decide
        /// into which substances attach the results.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool ListTypeTargetIsMultiplied(this ChemListType listType) {
            // Unlike the other predicates this switch has no throwing default. Only Tautomers
            // returns true; every other value returns false, including MakeOrphan and undefined
            // numbers.
            switch (listType) {
                case ChemListType.Tautomers:
                    return true;
                // These explicit false cases return the same as the default would.
                case ChemListType.MixtureList:
                    return false;

                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                    return false;

                default: return false;
            }
        }

        /// <summary>
        /// Of the document types only DocumentTautoSet returns true. Of the category types
        /// SubCategoryMetabo and CustomCategory return true, while Category and SubCategory return
        /// false.
        /// </summary>
        public static bool CanBeMultipliedByTarget(this ChemListType listType)
        {
            switch (listType)
            {
                // The four component-list types are never multiplied by target here, together with
                // the 2D and 2.5D documents, Category, SubCategory and LabelList.
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.LabelList:
                    return false;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                    return true;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Tells whether the list can gather data.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanGatherData(this ChemListType listType) {
            // False for the three document types, the four gap-filling types and LabelList. The
            // gap-filling part is exactly the true set of IsGapFillingList.
            switch (listType) {
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.LabelList:
                    return false;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                    return true;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Whether the list can define group: it is insensitive to, whether the structure is repeated.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanDefineGroup(this ChemListType listType) {
            // True for the three document types, File, the six search types, UserSelection,
            // WorkflowRootList, MixtureItem and LabelList. Database and Inventory return false
            // although File returns true.
            switch (listType) {
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.MixtureItem:
                case ChemListType.LabelList:
                    return true;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Whether the list could hold substat - definition of the groups.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanDoSubcategorization(this ChemListType listType) {
            // For every member the result is the negation of ListContainsComponentsLists: false
            // only for MixtureList, Metabolites, ConvertedMetabolism and Tautomers.
            switch (listType) {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return true;
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                    return false;

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }

        }

        /// <summary>
        /// whether the list could be sent into clustering.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanDoClustering(this ChemListType listType) {
            // False for the four gap-filling and the four component-list types.
            // CanDeleteWithoutData gives the same result for every member.
            switch (listType) {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return true;
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Whether the list explicitly requires data in order to be deleted - this is related to the C&amp;K lists.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanDeleteWithoutData(this ChemListType listType) {
            // The same true and false split as CanDoClustering: only the gap-filling and
            // component-list types return false.
            switch (listType) {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return true;
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Category returns false while SubCategory and SubCategoryMetabo return true. The
        /// documents, DummyList, WorkList, the gap-filling lists and LabelList also return false.
        /// </summary>
        public static bool CanRunWorkflow(this ChemListType listType) {
            switch (listType) {
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                    return true;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.Category:
                case ChemListType.LabelList:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Only Cluster, MixtureItem and the four component-list types return true.
        /// </summary>
        public static bool CanSetDifferentTarget(this ChemListType listType) {
            switch (listType) {
                case ChemListType.Cluster:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                    return true;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// whether the Engine is allowed to delete chemicals (cannot delete structures from database f.e.).
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool CanDeleteChemicals(this ChemListType listType) {
            // Only File and CustomCategory return true; every other listed type, Database and
            // Inventory included, returns false.
            switch (listType) {
                case ChemListType.File:
                case ChemListType.CustomCategory:
                    return true;
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.LabelList:
                    return false;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Whether the list is multiplied by target.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool GatherDataForTarget(this ChemListType listType) {
            // False only for the four component-list types, the same split as
            // CanDoSubcategorization. This differs from CanBeMultipliedByTarget: Document2D,
            // Document25D, Category, SubCategory and LabelList return true here but false there.
            switch (listType) {
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                    return false;

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Whether this list is gap filling (or data filter) list.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public static bool IsGapFillingList(this ChemListType listType) {
            // True for GapFilling, GapFillSubCategory, GapFillSubCategoryMetabo and
            // GapFillDataFilter. CanGatherData, CanDoClustering, CanDeleteWithoutData and
            // CanRunWorkflow all return false for these four.
            switch (listType) {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.ConvertedMetabolism:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                    return false;
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                    return true;
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }
    }

    /// <summary>
    /// Purpose when asking list entry about creating a new list
    /// </summary>
    public enum ListCreatePurpose {
        /// <summary>
        /// Values are implicit (General = 0 up to LogicalCombination = 7), so inserting or
        /// reordering members changes the numbers of the members after it.
        /// default(ListCreatePurpose) and Undefined both mean General.
        /// </summary>
        General,
        ListSort,
        PrimaryGrouping,
        ChemicalFilter,
        DataFilter,
        GapFillingEnter,
        GapFillingRecalculation,
        LogicalCombination,

        /// <summary>
        /// No particular purpose (<see cref="General"/>).
        /// </summary>
        Undefined = General
    }
}
