/*
 * Splits a chemical into component structures, either from its composition records (constituents,
 * then additives, then impurities) or from a metaboliser's products, and builds StructureLists
 * from them. DecomposeChemical picks the route from the multiplication type. The composition route
 * goes through both DecomposeMixture overloads, which gather components, quantities and generated
 * names. InitialiseComponentsList then turns the components into a list, optionally with one child
 * list per component. ValidateMixtureQuantities decomposes or receives components and their
 * quantities, checks that the units agree, converts them to molar amounts, can fill in missing
 * shares, and normalises the result so it sums to one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Properties;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance;
using StructureMap;
using RENDALOR.Math.Base;

namespace RENDALOR.Toolbox.Server.Declarations.Tools
{
    public static class MixtureTools
    {
        /// <summary>
        /// Finds the child list that targets the given component. The list itself is used if its
        /// type holds component lists; otherwise the nearest ancestor of that type is used. The
        /// child is matched by reference on TargetChemical. Returns null if no ancestor qualifies
        /// or no child targets the component.
        /// </summary>
        public static StructureList GetComponentListByChemical(StructureList candidateMixtureList, IStructure component)
        {
            StructureList compList;
            if (ChemListTypeHelper.ListContainsComponentsLists(candidateMixtureList.ListType))
            {
                compList = candidateMixtureList;
            }
            else
            {
                // The first step up uses ParentList and later steps use ParentStructureList. A
                // parent that is not a StructureList becomes null through the `as` cast, which
                // ends the walk with a null result.
                compList = candidateMixtureList.ParentList as StructureList;
                while (compList != null && !ChemListTypeHelper.ListContainsComponentsLists(compList.ListType))
                {
                    compList = compList.ParentStructureList as StructureList;
                }
            }
            if (compList == null) return null;
            return compList.ChildLists.FirstOrDefault(l => l.TargetChemical == component);
        }

        /// <summary>
        /// Adds one quantity per composition record, keyed by the record's component, using the
        /// first case that applies. The typical proportion keeps its own qualifier and typical
        /// unit. Otherwise the real min and max give their midpoint with Equal, a lone min gives
        /// MoreThanOrEqual, and a lone max gives LessThanOrEqual, all with the real unit. A record
        /// without proportions still gets an entry with a null value if its real unit is set.
        /// </summary>
        private static void AppendCompositionQuantities(IEnumerable<CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>> compositionItems,
            IDictionary<IStructure, IScalarData> quantities)
        {
            foreach (CompositionRecord<AbstractSubstance<Substance.Smiles, IUnitInfo>, IUnitInfo> item in compositionItems)
            {
                float? quantity = null;
                DataQualifier qualifier = DataQualifier.Equal;
                IUnitInfo unit = item.UnitReal;
                if (item.ProportionTypical != null)
                {
                    quantity = item.ProportionTypical;
                    qualifier = item.TypicalQualifier;
                    unit = item.UnitTypical;
                }
                else if (item.ProportionRealMin != null && item.ProportionRealMax != null)
                {
                    // Midpoint of the real range: min 10 and max 20 give 15 with the Equal
                    // qualifier.
                    quantity = (float)(item.ProportionRealMin.Value + item.ProportionRealMax.Value) / 2;
                }
                else if (item.ProportionRealMin != null)
                {
                    quantity = item.ProportionRealMin;
                    qualifier = DataQualifier.MoreThanOrEqual;
                }
                else if (item.ProportionRealMax != null)
                {
                    quantity = item.ProportionRealMax;
                    qualifier = DataQualifier.LessThanOrEqual;
                }
                
                // Records whose chosen unit is null get no entry at all, so the quantity
                // dictionary can have fewer keys than the component list; callers check with
                // ContainsKey.
                if (unit == null) continue;
                quantities.Add(item.Component as IStructure, new ScalarData(quantity, qualifier, unit));
            }
        }

        /// <summary>
        /// Writes one generated name per record, numbered from 1 within its category: two
        /// constituents give "Constituent #1" and "Constituent #2". A null collection means the
        /// caller wants no names.
        /// </summary>
        private static void AddNames(ICollection<string> componentNames,
            IReadOnlyList<CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>> components,
            string name)
        {
            if (componentNames == null) return;
            for (int i = 0; i < components.Count; i++)
            {
                componentNames.Add(string.Format("{0} #{1}", name, i + 1));
            }
        }

        /// <summary>
        /// Builds a StructureList from the components. The parent chemical is optionally placed
        /// first and set as the target, producers are extracted from the database, and quantities
        /// are applied when given. With createChildSubLists, one single-structure child list is
        /// added per component. Returns null when there are no components.
        /// </summary>
        private static StructureList InitialiseComponentsList(Document document, AbstractListContainer parentList, IStructure parentChem, 
            bool includeParentChemical, bool createChildSubLists, IReadOnlyList<IStructure> components, IReadOnlyList<string> strucLitName, 
            IReadOnlyDictionary<IStructure, IScalarData> quantities, string resultListName, IDomainTask task, ChemListType chemListType, ListMultiplicationOptions options)
        {
            // An empty component list yields null. DecomposeChemical passes this null straight
            // back to its caller, for example for a composition with no records or a metaboliser
            // with no products.
            if (!components.Any()) return null;

            List<IStructure> finalList = new List<IStructure>();
            if (includeParentChemical) finalList.Add(parentChem);
            finalList.AddRange(components);
            // A null parent list gives a null base for the creation options; the new list takes
            // its name and type from the arguments.
            var listCreationOptions = new GeneralChemicalGroup(parentList?.CreateOptions, resultListName, chemListType, PredefinedResultProviderType.All);
            // Display names must stay index-aligned with the structures. Components [A, B] named
            // ["Constituent #1", "Constituent #2"] with the parent included become structures [P,
            // A, B] and names [ParentChemical, "Constituent #1", "Constituent #2"].
            List<string> strucLitNameExtended = new List<string>(strucLitName);
            if (includeParentChemical) strucLitNameExtended.Insert(0, ToolboxConsts.ParentChemical);
            StructureList workList = new StructureList(listCreationOptions, document, parentList, finalList,
                task, strucLitNameExtended) { MultiplicationOptions = options };
            if (includeParentChemical) workList.SetTargetChemical(parentChem);
            // The work list's producers are extracted here, before the loop, because each child
            // below is built with PositionalDataSource.UseParentProducers and this list as its
            // parent.
            workList.UpdateProducers(task, null, PositionalDataSource.ExtractFromDb);
            if (quantities != null) workList.SetQuantities(quantities);

            if (createChildSubLists)
            {
                for (int i = 0; i < components.Count; i++)
                {
                    // Indexes the original name list, not the extended one, so name i matches
                    // components[i] whether or not the parent chemical was prepended. The parent
                    // chemical never gets a child list.
                    var childListCreationOptions = new GeneralChemicalGroup(listCreationOptions, strucLitName[i], ChemListType.SpeciesOfReaction, PredefinedResultProviderType.All);
                    StructureList childList = new StructureList(childListCreationOptions, document, workList,
                        new List<IStructure>() { components[i] }, task);
                    childList.SetTargetChemical(components[i]);
                    childList.UpdateProducers(task, null, PositionalDataSource.UseParentProducers);
                    workList.AddChildList(childList);
                }
            }

            return workList;
        }

        /// <summary>
        /// Flattens a composition into one list: constituents first, then additives, then
        /// impurities. componentNames is index-aligned with the returned list. quantities has an
        /// entry only for components whose record had a usable unit. Throws ArgumentException when
        /// the structure is not an AbstractSubstance&lt;Smiles, IUnitInfo&gt;. A null Composition
        /// gives an empty list and empty outputs.
        /// </summary>
        public static List<IStructure> DecomposeMixture(IStructure structure, out Dictionary<IStructure, IScalarData> quantities, out List<string> componentNames)
        {
            if (!(structure is AbstractSubstance<Smiles, IUnitInfo> mixture)) 
                throw new ArgumentException($"The target structure is not a composition: {structure}");

            var resultList = new List<IStructure>();
            quantities = new Dictionary<IStructure, IScalarData>();
            componentNames = new List<string>();
            List<IStructure> constituents = new List<IStructure>();
            Dictionary<IStructure, IScalarData> constituentsQuantities = new Dictionary<IStructure, IScalarData>();
            List<IStructure> additives = new List<IStructure>();
            Dictionary<IStructure, IScalarData> additivesQuantities = new Dictionary<IStructure, IScalarData>();
            List<IStructure> impurities = new List<IStructure>();
            Dictionary<IStructure, IScalarData> impuritiesQuantities = new Dictionary<IStructure, IScalarData>();
            List<string> constituentsNames = new List<string>();
            List<string> additivesNames = new List<string>();
            List<string> impuritiesNames = new List<string>();

            // Fills the per-category collections in the other overload, which clears them first
            // and gives each category its own name numbering.
            DecomposeMixture(mixture, constituents, constituentsQuantities,
                additives, additivesQuantities, impurities, impuritiesQuantities,
                constituentsNames, additivesNames, impuritiesNames);
            
            resultList.AddRange(constituents);
            // Components whose record had no unit have no quantity entry, hence the ContainsKey
            // check. The names are taken by the same index because the other overload writes
            // exactly one name per record in component order.
            for (int i = 0; i < constituents.Count; i++)
            {
                if (constituentsQuantities.ContainsKey(constituents[i]))
                    quantities.Add(constituents[i], constituentsQuantities[constituents[i]]);
                componentNames.Add(constituentsNames[i]);
            }

            resultList.AddRange(additives);
            for (int i = 0; i < additives.Count; i++)
            {
                if (additivesQuantities.ContainsKey(additives[i]))
                    quantities.Add(additives[i], additivesQuantities[additives[i]]);
                componentNames.Add(additivesNames[i]);
            }

            resultList.AddRange(impurities);
            for (int i = 0; i < impurities.Count; i++)
            {
                if (impuritiesQuantities.ContainsKey(impurities[i]))
                    quantities.Add(impurities[i], impuritiesQuantities[impurities[i]]);
                componentNames.Add(impuritiesNames[i]);
            }
            
            return resultList;
        }

        /// <summary>
        /// Expands one chemical into a list of related structures according to options.Type.
        /// Composition decomposition builds a "Composition list" of type Composition. Both
        /// metabolism types run the metaboliser chosen by options.MetaboliserGuid and build a list
        /// captioned with the metaboliser's caption. Any other type throws
        /// ArgumentOutOfRangeException. The result can be null when nothing was produced.
        /// </summary>
        public static StructureList DecomposeChemical(this Document workDoc, StructureList parentList, IStructure structure, 
            ListMultiplicationOptions options, bool includeParentChemical, bool createChildSubLists, IDomainTask task)
        {
            Dictionary<IStructure, IScalarData> quantities;
            List<string> componentNames;
            switch (options.Type)
            {
                case MultiplicationType.CompositionDecomposition:
                    List<IStructure> result = DecomposeMixture(structure, out quantities, out componentNames);
                    if (result == null) return null;
                    var list = InitialiseComponentsList(workDoc, parentList, structure, includeParentChemical, createChildSubLists, 
                        result, componentNames, quantities, "Composition list", task, ChemListType.Composition, options);
                    return list;
                case MultiplicationType.ConvertedMdMetabolism:
                case MultiplicationType.MdMetabolism:
                    // Metabolism product amounts are reported in the "mol" unit of the container's
                    // IFamilyGroup.
                    IUnitInfo mol = RENDALOR.StructureMap.StructureMapContainer.Container.GetInstance<IFamilyGroup>().Unit("mol");
                    IToolboxMetaboliser metaboliser = task.ObjectSource.GetObject<IToolboxMetaboliser>(options.MetaboliserGuid);
                    MetabolismResult metaboResult = MetabolizeHelper.GetMetaboResult(structure, metaboliser, task);
                    // A missing result or product set becomes an empty list, which later makes
                    // InitialiseComponentsList return null.
                    List<IStructure> products = metaboResult?.Products?.ToList() ?? new List<IStructure>();
                    quantities = new Dictionary<IStructure, IScalarData>();
                    componentNames = new List<string>();
                    for (int i = 0; i < products.Count; i++)
                    {
                        string name = $"{metaboliser.ProductName} #{i + 1}";
                        // A product whose RSmiles string equals the target's is replaced by the
                        // target object itself and marked "(target)". With ProductName
                        // "Metabolite", the second product matching the target is named
                        // "Metabolite #2 (target)".
                        if (structure.RSmiles.Equals(products[i].RSmiles)) // check if it is one of the products
                        {
                            products[i] = structure; // put the original structure in order to get the correct synonyms
                            name = $"{name} (target)";
                        }
                        componentNames.Add(name);
                        // ProductsQuantities is read at the same index as Products, so the two
                        // must be parallel. A missing amount stores a null value under the
                        // product's key, unlike the composition route, which omits the key.
                        var qty = metaboResult?.ProductsQuantities?[i] != null ? new ScalarData(metaboResult.ProductsQuantities[i], mol) : null;
                        quantities.Add(products[i], qty);
                    }
                    // ConvertedMdMetabolism produces a ConvertedMetabolism list; MdMetabolism
                    // produces a Metabolism list.
                    ChemListType clt = options.Type == MultiplicationType.ConvertedMdMetabolism
                        ? ChemListType.ConvertedMetabolism : ChemListType.Metabolism;
                    StructureList metaboList = InitialiseComponentsList(workDoc, parentList, structure, includeParentChemical, createChildSubLists,
                        products, componentNames, quantities, metaboliser.Caption, task, clt, options);
                    return metaboList;
                default:
                    throw new ArgumentOutOfRangeException($"Multiplication type {options.Type} is not implemented.");
            }
        }

        /// <summary>
        /// Clears every output collection first, so callers can reuse them. Then, if the
        /// composition exists, it fills each category in record order. The components, quantities
        /// and names for a category all come from the same record sequence. The name lists are
        /// optional and skipped when null.
        /// </summary>
        public static void DecomposeMixture(AbstractSubstance<Smiles, IUnitInfo> mixture,
            List<IStructure> constituents, Dictionary<IStructure, IScalarData> constituentsQuantities,
            List<IStructure> additives, Dictionary<IStructure, IScalarData> additivesQuantities,
            List<IStructure> impurities, Dictionary<IStructure, IScalarData> impuritiesQuantities,
            List<string> constituentsNames = null, List<string> additivesNames = null,
            List<string> impuritiesNames = null)
        {
            constituents.Clear();
            additives.Clear();
            impurities.Clear();
            constituentsQuantities.Clear();
            additivesQuantities.Clear();
            impuritiesQuantities.Clear();
            constituentsNames?.Clear();
            additivesNames?.Clear();
            impuritiesNames?.Clear();

            // With no composition every output stays empty, which the single-argument overload
            // turns into an empty result.
            if (mixture.Composition == null) return;

            List<CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>> list =
                mixture.Composition.Constituents.ToList();
            // Components are cast directly to IStructure here, while AppendCompositionQuantities
            // uses an `as` cast for its keys.
            constituents.AddRange(list.Select(c => (IStructure)c.Component));
            AppendCompositionQuantities(mixture.Composition.Constituents, constituentsQuantities);
            AddNames(constituentsNames, mixture.Composition.Constituents, "Constituent");

            list = mixture.Composition.Additives.ToList();
            additives.AddRange(list.Select(c => (IStructure)c.Component));
            AppendCompositionQuantities(mixture.Composition.Additives, additivesQuantities);
            AddNames(additivesNames, mixture.Composition.Additives, "Additive");

            list = mixture.Composition.Impurities.ToList();
            impurities.AddRange(list.Select(c => (IStructure)c.Component));
            AppendCompositionQuantities(mixture.Composition.Impurities, impuritiesQuantities);
            AddNames(impuritiesNames, mixture.Composition.Impurities, "Impurity");
        }

        /// <summary>
        /// True only for a composition with at least one record in any category. A non-composition
        /// makes DecomposeMixture throw ArgumentException, which is caught and read as false. Any
        /// other ArgumentException raised while decomposing is also read as false.
        /// </summary>
        public static bool HasComponents(IStructure chemical)
        {
            try
            {
                List<IStructure> components = DecomposeMixture(chemical, out _, out _);
                return components.Any();
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true at the first chemical that has components; an empty sequence gives false.
        /// </summary>
        public static bool HaveComponents(IEnumerable<IStructure> chemicals)
        {
            foreach (IStructure chemical in chemicals)
            {
                if (HasComponents(chemical)) return true;
            }
            return false;
        }

        /// <summary>
        /// Decomposes the mixture into its flattened components and quantities, then runs the full
        /// validation. A non-composition throws ArgumentException from DecomposeMixture, which this
        /// overload does not catch.
        /// </summary>
        public static void ValidateMixtureQuantities(IToolboxTask task, IStructure mixture, bool allowAssigningMissingQuantities,
            out IReadOnlyDictionary<IStructure, double?> relativeComponentsQuantities, out string error)
        {
            // Decompose input structure to obtain the information about the components
            IReadOnlyList<IStructure> entryComponents = DecomposeMixture(mixture, out var entryComponentsQuantities, out _);
            ValidateMixtureQuantities(task, entryComponents, entryComponentsQuantities, allowAssigningMissingQuantities,
                out relativeComponentsQuantities, out error);
        }

        /// <summary>
        /// Turns component quantities into mole fractions that sum to one. On success error is ""
        /// and relativeComponentsQuantities holds the fractions. On any failure error holds a
        /// resource message and the output stays null. A quantity key that is not among the
        /// components throws instead. The steps are: unit checks, a sum for percentages, conversion
        /// to molar amounts, optional filling of missing shares, and normalisation.
        /// </summary>
        public static void ValidateMixtureQuantities(IToolboxTask task, IEnumerable<IStructure> entryComponents,
            IReadOnlyDictionary<IStructure, IScalarData> entryComponentsQuantities, bool allowAssigningMissingQuantities,
            out IReadOnlyDictionary<IStructure, double?> relativeComponentsQuantities, out string error)
        {
            relativeComponentsQuantities = null;
            error = "";
            // Checking consitency between the components and the components quantities
            var relativeComponentsQuantitiesDict = new Dictionary<IStructure, double?>();
            // Materialises the sequence once so it is not enumerated twice. The dictionary gets
            // one null slot per distinct structure; a null slot marks a component with no usable
            // amount yet.
            IStructure[] entryComponentsArray = entryComponents as IStructure[] ?? entryComponents.ToArray();
            foreach (IStructure structure in entryComponentsArray)
                if (!relativeComponentsQuantitiesDict.ContainsKey(structure))
                    relativeComponentsQuantitiesDict.Add(structure, null);

            // Calculator for molecular weight
            IToolboxCalculator calculator = task.ObjectSource.GetCalculatorForParameter("Molecular Weight", task);
            // The dictionary with the molecular weights of the components of entry structure
            Dictionary<IStructure, IScalarData> molWeights = new Dictionary<IStructure, IScalarData>();

            // Families and units to convert
            IFamilyGroup familyGroup = RENDALOR.StructureMap.StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            IUnitInfo uMole = familyGroup.Unit("mol");
            IUnitInfo uMoleByLitre = familyGroup.Unit("mol/l");

            IUnitInfo uMolePercent = familyGroup.Unit("mole %");
            IUnitInfo uGram = familyGroup.Unit("g");
            IUnitInfo uWeightPercent = familyGroup.Unit("weight %");

            IUnitInfo uMoleByGram = familyGroup.Unit("mol/g");
            IUnitInfo uMoleByMole = familyGroup.Unit("mol/mol");

            // Counter for the number of structures with missing quantity
            int countMissing = entryComponentsArray.Length;
            // Inspect entry components quantities to determine the units family
            IUnitFamily units = null;
            // The first non-null quantity fixes the reference unit family, and every later
            // quantity must convert to it. For example, weight % on one component and mol/l on
            // another returns the incompatible-units error. Null quantities are skipped and
            // counted as missing later.
            foreach (IStructure structure in entryComponentsQuantities.Keys)
            {
                if (!relativeComponentsQuantitiesDict.ContainsKey(structure))
                    throw new Exception($"Inconsistency between entry components and entry components quantities");

                IScalarData quantity = entryComponentsQuantities[structure];
                // If there is no quantity there is nothing to do
                if (quantity == null) continue;
                // Check that quantity has unit defined
                if (quantity.Unit == null)
                {
                    error = Resources.Exception_MissingMixtureComponentUnit;
                    return;
                }

                // Set or check units
                if (units == null) units = quantity.Unit.Family;
                // It also governs pure numbers cases
                if (!quantity.Unit.Family.CanConvertTo(units))
                {
                    // Reports the reference family and the offending family by name, then stops
                    // before any conversion.
                    error = string.Format(Resources.Exception_IncompatibleMixtureComponentsUnits,
                        units.Name, quantity.Unit.Family.Name);
                    return;
                }                
            }

            // Preliminary checks and preparation for units conversion for quantities in mass or volume fraction
            double? popularity = null;
            double? remaining = null;
            // For percentage families the values are summed as fractions and rounded to two
            // decimals. For example, 40 and 35 weight % give 0.75, leaving remaining 0.25. Three
            // shares of 33.333 % sum to 0.99999, which rounds to 1.00, so remaining is 0. Shares
            // of 60 and 50 give 1.10 and an error quoting 110.
            if (units != null && (units.CanConvertTo(uMolePercent.Family, null) || units.CanConvertTo(uWeightPercent.Family, null)))
            {
                popularity = 0.0;
                foreach (IScalarData quantity in entryComponentsQuantities.Values.Where(v => v.Value != null))
                    popularity = popularity + quantity.Value / 100.0;
                popularity = System.Math.Round(popularity.Value, 2);
                // Test for exceeding 100 %
                if (MathBase.GreaterThanZero(popularity.Value - 1.0))
                {
                    error = string.Format(Resources.Exception_MixtureComponentsWeightsExceed, 
                        100.0 * popularity);
                    return;
                }
                // remaining is set only on this percentage route; elsewhere it stays null until
                // missing shares are filled.
                remaining = 1.0 - popularity;
            }
            
            // Convert the quantities which are mass or volume fractions to mol/mol or wt/wt
            var intermediateQuantitiesDictV = new Dictionary<IStructure, IScalarData>();
            // The copy is relabelled below without touching the caller's dictionary, whose
            // original units are still used in the error message.
            foreach (IStructure structure in entryComponentsQuantities.Keys)
                intermediateQuantitiesDictV.Add(structure, entryComponentsQuantities[structure]);
            if (units != null && (units.CanConvertTo(uMolePercent.Family, null) || units.CanConvertTo(uWeightPercent.Family, null)))
            {
                // Percentage values keep their number and take a unit from the matching absolute
                // family: 40 weight % becomes 40 g, and 25 mole % becomes 25 mol. Because the
                // values are normalised at the end, only their ratios matter. The reference family
                // is then switched in the same way.
                foreach (IStructure structure in entryComponentsQuantities.Keys.ToList())
                {
                    // weight % to wt/wt
                    if (units.CanConvertTo(uWeightPercent.Family, null)) // Order is important !
                        intermediateQuantitiesDictV[structure] = new ScalarData(intermediateQuantitiesDictV[structure].Value, uGram);
                    // mole % to mol/mol
                    if (units.CanConvertTo(uMolePercent.Family, null)) // Order is important !
                        intermediateQuantitiesDictV[structure] = new ScalarData(intermediateQuantitiesDictV[structure].Value, uMole);
                }
                if (units.CanConvertTo(uWeightPercent.Family, null)) units = uGram.Family;
                if (units.CanConvertTo(uMolePercent.Family, null)) units = uMole.Family;
            }
            
            // Conversion to mol/mol
            foreach (IStructure structure in intermediateQuantitiesDictV.Keys)
            {
                // Each quantity is converted to a unit in the reference family, and the
                // structure's RSmiles is passed to the conversion. When several family checks
                // match, the last one wins because each assignment overwrites the previous one. A
                // quantity with no converted result returns an error naming its original unit.
                IScalarData quantity = intermediateQuantitiesDictV[structure];
                // Quantity is either not specified or will be converted to mol/mol
                if (quantity == null || units == null) continue;

                IScalarData quantityMoleByMole = null;
                if (units.CanConvertTo(uMole.Family))
                {
                    quantityMoleByMole = ToolboxGeneralDataTools.ConvertScalar(quantity, uMole, structure.RSmiles);
                }
                if (units.CanConvertTo(uMoleByLitre.Family))
                {
                    // Convert the concentration to mole fraction
                    quantityMoleByMole = ToolboxGeneralDataTools.ConvertScalar(quantity, uMoleByLitre, structure.RSmiles);
                }
                if (units.CanConvertTo(uMoleByGram.Family))
                {
                    quantityMoleByMole = ToolboxGeneralDataTools.ConvertScalar(quantity, uMoleByGram, structure.RSmiles);
                }
                if (units.CanConvertTo(uMoleByMole.Family))
                {
                    quantityMoleByMole = ToolboxGeneralDataTools.ConvertScalar(quantity, uMoleByMole, structure.RSmiles);
                }

                if (quantityMoleByMole != null)
                {
                    // For composition X, mole fraction is double number X / 1; percentile is double number X
                    // It has to be converted to proper units for calculations
                    relativeComponentsQuantitiesDict[structure] = quantityMoleByMole.Value;
                    // After the loop, countMissing counts the entries that got no converted
                    // amount, starting from the number of entries in the array.
                    countMissing--;
                }
                else
                {
                    error = string.Format(Resources.Exception_CannotConvertMixtureComponentsUnitsToMollarFraction,
                        entryComponentsQuantities[structure].Unit.Unit);
                    return;
                }
            }

            // Fill in the missing quantities
            if (countMissing > 0 && allowAssigningMissingQuantities)
            {
                // If no units or moles
                if (units == null || (units.CanConvertTo(uMole.Family) && popularity != null))
                {
                    // Covers inputs with no units at all and mole-percentage inputs. The
                    // unassigned share is split equally among the missing components. With mole %
                    // values of 50 and 25 and two missing components, each missing one gets 0.125.
                    // With no units every component is missing, so four components get 0.25 each.
                    // Setting remaining to zero lets the completeness check pass.
                    if (remaining == null) remaining = 1.0;
                    double unwanted = (double)remaining / countMissing;
                    foreach (IStructure structure in relativeComponentsQuantitiesDict.Keys.ToList())
                    {
                        // NOTE: unreasonably low numbers of moles might appear due to roundoffs
                        // even if exact total is achieved !
                        if (relativeComponentsQuantitiesDict[structure] == null)
                            relativeComponentsQuantitiesDict[structure] = System.Math.Max(0.0, unwanted);
                    }
                    remaining = 0.0;
                }
                // For mass-based amounts, missing components share the unassigned mass in
                // proportion to their molecular weights, and given amounts are divided by their
                // molecular weights. Example: A is stored as 60 with a molecular weight of 100, B
                // is missing with 50, and remaining is 0.4. That gives unwanted 0.008 and a factor
                // of 1/(0.6 + 0.008) ≈ 1.645. B then becomes about 0.013 and A about 0.987, which
                // sum to one.
                if (units != null && units.CanConvertTo(uGram.Family))
                {
                    // Get the molecular weights
                    if (remaining == null) remaining = 1.0;
                    double delta = 0.0;
                    double missingMoles = 0.0;
                    foreach (IStructure key in relativeComponentsQuantitiesDict.Keys)
                    {
                        // A molecular weight is needed for every component, given or missing. The
                        // first one that cannot be calculated returns an error naming its RSmiles.
                        IScalarData mw = calculator.Calculate(task.GetWorkBasket(key));
                        if (mw?.Value == null)
                        {
                            error = string.Format(Resources.Exception_CannotCalculateMolecularWeight, key.RSmiles);
                            return;
                        }
                        molWeights.Add(key, mw);
                        if (relativeComponentsQuantitiesDict[key] == null)
                        {
                            delta += mw.Value.Value;
                        }
                        else
                        {
                            missingMoles += relativeComponentsQuantitiesDict[key].Value / mw.Value.Value;
                        }
                    }
                    // Fill in the missing moles
                    double unwanted = (double)remaining / delta;
                    // missingMoles now holds a scale factor: the inverse of the given molar
                    // amounts plus countMissing times the missing share.
                    missingMoles = 1.0 / (missingMoles + countMissing * unwanted);
                    foreach (IStructure key in relativeComponentsQuantitiesDict.Keys.ToList())
                    {
                        if (relativeComponentsQuantitiesDict[key] == null)
                        {
                            relativeComponentsQuantitiesDict[key] = System.Math.Max(0.0, unwanted * missingMoles);
                        }
                        else
                        {
                            relativeComponentsQuantitiesDict[key] = System.Math.Max(0.0,
                                relativeComponentsQuantitiesDict[key].Value * missingMoles / molWeights[key].Value.Value);
                        }
                    }
                    remaining = 0.0;
                }
            }

            // The checks run in this order. First come missing amounts that may not be filled.
            // Then comes an incomplete percentage total; remaining can only be non-zero when it
            // was set from popularity, so popularity has a value there. Then come any slots that
            // are still null, for example a unit family that neither filling route handles. Only
            // when all pass are the values normalised.
            if (countMissing > 0 && !allowAssigningMissingQuantities)
            {
                error = Resources.Exception_MissingMixtureComponentsWeights;
            }
            else if (units != null && remaining != null && !MathBase.EqualToZero(remaining.Value))
            {
                error = string.Format(Resources.Exception_MixtureComponentsWeightsNotComplete, 
                    DataValueTools.FormatDouble(100.0 * popularity.Value, 3));
            }
            else if (relativeComponentsQuantitiesDict.Any(x => x.Value == null))
            {
                error = Resources.Exception_MissingRequiredMixtureComponentsWeights;
            }
            else
            {
                // Calculate the sum of all fractions
                double sum = 0.0;
                // The fractions are divided by their sum so they total one: amounts 2 and 6 become
                // 0.25 and 0.75.
                foreach (IStructure structure in relativeComponentsQuantitiesDict.Keys)
                    sum += relativeComponentsQuantitiesDict[structure].Value;
                // And normalize the fractions
                foreach (IStructure structure in relativeComponentsQuantitiesDict.Keys.ToList())
                    relativeComponentsQuantitiesDict[structure] = relativeComponentsQuantitiesDict[structure].Value / sum;

                // Done
                relativeComponentsQuantities = relativeComponentsQuantitiesDict;
            }
        }
    }
}
