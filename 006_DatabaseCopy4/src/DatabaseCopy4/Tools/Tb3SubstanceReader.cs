using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using NPoco;
using StructureMap;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.General;
using Toolbox.General.Metadata;
using Toolbox.General.Substance;
using Toolbox3x.DAL;
using UoM = RENDALOR.UoM;

namespace Toolbox.DatabaseCopy4.Tools
{
    /// <summary>
    /// Converts substances and data points read through Tb3Reader into InventorySubstance2 objects,
    /// resolving units and scales through the family group.
    /// </summary>
    public class Tb3SubstanceReader : ISubstanceReader
    {
        private IContainer _container;
        private Tb3Reader _reader;

        private IEndpointPathRepository _endpointPathRepository;


        protected IStructureUnifier StrucUnifier;

        protected ISubstanceTypeAnalyzerByName TypeAnalyzerByName;

        protected UoM.Interfaces.IFamilyGroup FamilyGroup;

        private IDictionary<int, UoM.Interfaces.ScaleDeclarations.ScaleDeclaration> _scaleList = new Dictionary<int, UoM.Interfaces.ScaleDeclarations.ScaleDeclaration>();

        public Tb3SubstanceReader(IContainer strContainer, IStructureUnifier strucUnifier,
            UoM.Interfaces.IFamilyGroup familyGroup, IEndpointPathRepository epathRepository,
            ISubstanceTypeAnalyzerByName nameAnalyzerByName, Tb3Reader reader)
        {
            StrucUnifier = strucUnifier;
           
            FamilyGroup = familyGroup;

            TypeAnalyzerByName = nameAnalyzerByName;

            _reader = reader;

            _endpointPathRepository = epathRepository;

            _container = strContainer;
            
            // Scale declarations are cached by ID once, at construction. Dictionary.Add throws on
            // a duplicate ID, so the constructor fails if the reader returns an ID twice.
            var rees = reader.GetScaleDeclarations();
            foreach (var r in rees)
            {
                _scaleList.Add(r.ID, r.Scale);
            }

            
        }

        public IEnumerable<InventorySubstance2> GetSubstances(TbSourceModel source, bool loadSubstancedata = true)
        {
            var substances = _reader.GetSubstances(source.ID);
            foreach (var sub in substances)
            {
                InventorySubstance2 invetorySubstane;

                // If building a substance or any of its points throws, that substance is skipped
                // as a whole and none of its points are returned.
                try
                {
                invetorySubstane = new InventorySubstance2(new InputSubstance(sub.CAS, sub.Name, sub.Smiles),
                    TypeAnalyzerByName,
                    StrucUnifier,
                    FamilyGroup
                    );


                var rawpoints = _reader.ReadData(sub);
                foreach (var rawpoint in rawpoints)
                {
                    DataPoint dataPoint;

                    UoM.Interfaces.IUnitInfo dunit = null;


                    EndpointPath endpointpaht = new EndpointPath(rawpoint.EndpointPath);

                    // The endpoint path is registered even for points that are dropped further
                    // down for a missing scale or unit.
                    _endpointPathRepository.Add(endpointpaht);

                    // A positive ScaleID means the value lies on a stored scale. A null, zero or
                    // negative ID falls back to the unit text.
                    if (rawpoint.ScaleID != null && rawpoint.ScaleID > 0)
                    {
                        // A point that refers to a scale ID not in the cache is dropped.
                        if (!_scaleList.TryGetValue((int)rawpoint.ScaleID, out UoM.Interfaces.ScaleDeclarations.ScaleDeclaration scaleDeclaration))
                            continue;
                        UoM.Interfaces.ICustomFamily family = GetScale(_container, scaleDeclaration);

                        if (family is UoM.Interfaces.IQualitativeFamily qfamily)
                        {
                            // On a qualitative scale, ScaleIndex picks the label used as the unit;
                            // index 2 on labels [a, b, c] gives c. A null or out-of-range index
                            // leaves dunit null, so the point is dropped.
                            if (rawpoint.ScaleIndex != null && qfamily.Labels.Count > (int)rawpoint.ScaleIndex)
                            {
                                rawpoint.Unit = qfamily.Labels[(int)rawpoint.ScaleIndex];
                                dunit = FamilyGroup.Unit(family.InvCode, rawpoint.Unit);
                            }

                            // A qualitative point carries only its label, so any numeric values
                            // are cleared.
                            rawpoint.MeanValue = null;
                            rawpoint.MinValue = null;
                            rawpoint.MaxValue = null;
                        }
                        else
                        {
                            dunit = FamilyGroup.Unit(family.InvCode, rawpoint.Unit);
                        }
                    }
                    else
                    {
                        // An empty unit maps to UnknownDataType instead of a lookup.
                        if (String.IsNullOrEmpty(rawpoint.Unit))
                        {
                            dunit = UoM.Interfaces.NoUnit.UnknownDataType;
                        }
                        else
                        {
                            dunit = FamilyGroup.Unit(rawpoint.Unit);
                        }
                    }

                    // A point whose unit could not be resolved is not added.
                    if (dunit == null)
                        continue;

                    MeasuredData d = new MeasuredData("Data", dunit)
                    {
                        Value = rawpoint.MeanValue, MinValue = rawpoint.MinValue, MaxValue = rawpoint.MaxValue
                    };


                    dataPoint = new DataPoint(endpointpaht, d);


                    // Each numerical metadata entry becomes a descriptor with its own unit. An
                    // empty unit maps to UnknownDataType.
                    foreach (Tb3NumericalMetaData numerical in rawpoint.NumericalMetaData)
                    {


                        UoM.Interfaces.IUnitInfo unit;
                        if (String.IsNullOrEmpty(numerical.Unit))
                        {
                            unit = UoM.Interfaces.NoUnit.UnknownDataType;
                        }
                        else
                            unit = FamilyGroup.Unit(numerical.Unit);

                        
                        MeasuredData descriptor = new MeasuredData(numerical.Name, unit)
                        {
                            Value = numerical.MeanValue,
                            MaxValue =  numerical.MaxValue,
                            MinValue = numerical.MinValue
                        };
                        dataPoint.AddDataDescriptor(descriptor);
                    }

                    rawpoint.MetaData.ForEach(x => dataPoint.AddMetadata(x.Name, x.Value));

                    invetorySubstane.DataPoints.Add(dataPoint);


                    dunit = null;

                    }

                

                

                }
                catch (Exception e)
                {
                    continue;
                }

                // This stays outside the try, because C# allows no yield return inside a try block
                // that has a catch clause.
                yield return invetorySubstane;
            }
        }

        /// <summary>
        /// Returns the family registered under the scale's identity. An existing family with equal
        /// DefiningContent is returned as is. If the content differs and UpdateFamily succeeds, the
        /// new scale is persisted and returned; otherwise the existing one is kept. An unknown
        /// scale is added to both the group and the repository.
        /// </summary>
        public UoM.Interfaces.ICustomFamily GetScale(IContainer container,
    UoM.Interfaces.ScaleDeclarations.ScaleDeclaration scaleDecl)
        {
            
            UoM.Interfaces.IFamilyGroup familyGroup = container.GetInstance<UoM.Interfaces.IFamilyGroup>();


            UoM.Interfaces.ICustomFamilySerializator serializator =
                container.GetInstance<UoM.Interfaces.ICustomFamilySerializator>();
            UoM.Interfaces.ICustomFamily scale = serializator.FromScaleDeclaration(scaleDecl);

            ICustomFamilyRepository repository = container.GetInstance<ICustomFamilyRepository>();
            
            UoM.Interfaces.IUnitFamily family = null;

            if (familyGroup.ContainsFamily(scale.Identity))
                family = familyGroup.FamilyByGuid(scale.Identity);
            if (family != null)
            {
                if (((UoM.Interfaces.ICustomFamily) family).DefiningContent == scale.DefiningContent)
                {
                    return (UoM.Interfaces.ICustomFamily) family;
                }
                else if (familyGroup.UpdateFamily(scale))
                {
                    repository.AddOrUpdate(scale);
                    return scale;
                }
                else
                    return (UoM.Interfaces.ICustomFamily) family;
            }
            else
            {
                familyGroup.AddCustomFamilies(new List<UoM.Interfaces.ICustomFamily>() {scale});
                repository.Add(scale);
                return scale;
        }
        }

    }
}
