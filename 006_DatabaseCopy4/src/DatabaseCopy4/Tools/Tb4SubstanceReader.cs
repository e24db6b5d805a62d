/*
 * Reads the substances of one source through the source container and yields each one with its IDs
 * cleared. When data loading is on, it also saves into the destination any custom unit family of a
 * data point that the destination's family group lacks. The method is an iterator, so all reading
 * happens while the caller enumerates, and the substance repository stays open until enumeration
 * ends or the enumerator is disposed.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using StructureMap;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace Toolbox.DatabaseCopy4.Tools
{
    public class Tb4SubstanceReader : ISubstanceReader
    {
        /// <summary>
        /// Containers that resolve repositories for the database being read and for the one that
        /// receives custom families.
        /// </summary>
        private IContainer _containerSource;
        private IContainer _containerDestination;

        public Tb4SubstanceReader(IContainer sourceContainer, IContainer destinationContainer)
        {
            _containerSource = sourceContainer;
            _containerDestination = destinationContainer;

        }

        /// <summary>
        /// Clears the substance ID and every endpoint path ID, then recurses into each constituent,
        /// additive and impurity component, each cast to InventorySubstance2; without a composition
        /// only the top level is cleared.
        /// </summary>
        private void ResetSubstanceIDs(InventorySubstance2 substance)
        {
            substance.Id = null;

            foreach (var dataPoint in substance.DataPoints)
            {
                dataPoint.EndpointPath.Id = null;
            }

            if (substance.Composition != null)
            {
                foreach (var constituent in substance.Composition.Constituents)
                {
                   ResetSubstanceIDs((InventorySubstance2)constituent.Component);
                }
                foreach (var constituent in substance.Composition.Additives)
                {
                    ResetSubstanceIDs((InventorySubstance2)constituent.Component);
                }

                foreach (var constituent in substance.Composition.Impurities)
                {
                    ResetSubstanceIDs((InventorySubstance2)constituent.Component);
                }
            }

        }

        public IEnumerable<InventorySubstance2> GetSubstances(TbSourceModel source, bool loadSubstancedata = true)
        {
            // Nothing here runs until the first MoveNext; the source is fetched by ID and its
            // repository disposed before any substances are read.
            Source s;

            using (ISourceRepository srepo = _containerSource.GetInstance<ISourceRepository>())
            {
                s = srepo.GetByID(source.ID);
            }

            using (ISubstanceRepository srepo = _containerSource.GetInstance<ISubstanceRepository>())
            {
                // Resolved once per enumeration and updated below, so it also tracks families
                // added during this run.
                IFamilyGroup familyGroup = _containerDestination.GetInstance<IFamilyGroup>();

                var substances = srepo.GetAll(null, new ISubstanceSource[] {s});

                foreach (var substance in substances)
                {

                    if (loadSubstancedata)
                    {
                        // A new data repository for each substance, disposed once that substance's
                        // data points are checked.
                        using (IDataRepository drepo = _containerSource.GetInstance<IDataRepository>())
                        {
                            drepo.LoadData(substance);

                            for (int i = 0; i < substance.DataPoints.Count; i++)
                            {
                                var dataPoint = substance.DataPoints[i];

                                // Only custom families whose name the group lacks are stored;
                                // because each is then added to the group, three data points
                                // sharing one new family cause one AddOrUpdate, not three.
                                if (dataPoint.Unit.Family is ICustomFamily customfamily &&
                                    !familyGroup.ContainsFamily(customfamily.Name))
                                {
                                    using (ICustomFamilyRepository dfamilyrepo =
                                        _containerDestination.GetInstance<ICustomFamilyRepository>())
                                    {
                                        dfamilyrepo.AddOrUpdate(customfamily);
                                        familyGroup.AddCustomFamilies(new List<ICustomFamily>() { customfamily });
                                    }
                                }

                            }
                        }
                    }

                    // Runs whether or not data was loaded.
                    ResetSubstanceIDs(substance);
                  



                    yield return substance;
                }
            }
        }

    }
}
