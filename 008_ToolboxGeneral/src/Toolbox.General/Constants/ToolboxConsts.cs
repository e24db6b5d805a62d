/*
 * Gathers the application-wide constants in one static class: labels and placeholder strings,
 * Guids that identify calculators, profilers and simulators, timeouts, registry and service names,
 * taxonomy ranks, and configuration-derived paths and endpoints. Several static readonly fields
 * run resource strings or raw captions through MetaDataUnifyHelper.UnifyCaption once, when the
 * class is initialised. Static initialisers run in textual order, and some later fields read
 * earlier ones. The URI region reads WCF client endpoints and appSettings from the application
 * configuration. The named-pipe address and the config folder are read on first access and cached
 * in private fields, and every file path is built by plain concatenation onto ConfigDirectory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ServiceModel.Configuration;
using System.Web.Configuration;
using System.Linq;
using Toolbox.General.Helper;

namespace Toolbox.General
{
    public static class ToolboxConsts
    {
        public const string ToolboxRepositoryUninstallAll = "UninstallAll";

        public const string ECHACHEMEULACheckedRegistryKey = "ECHACHEMEULAAccepted";

        public static readonly Guid EmptySubstance = new Guid("9fa8e950b761fe536c0ebf7cdd35d1d1");
        public static readonly int EchaChemAllowedChemicals = 200;
        /// <summary>
        /// Computed once at type initialisation. ToolboxTaxonomyRanks further down reads this value
        /// through ToolboxRank, so this field must stay declared above those fields, or it would
        /// still be null when they are built.
        /// </summary>
        public static readonly string SpeciesStringConstant = MetaDataUnifyHelper.UnifyCaption("Test organisms (species)");

        public const bool RemovePreviousProfilingResults = false;
        public const string MultiStringMetadataValueSeparator = "<OR>"; 
        public const string DataContractSerializationNamespace = "http://schemas.datacontract.org/2004/07/";
        public const int ToolboxClientStartingServerWaitTimeInSec = 600;

        public const string CurrentToolboxVersion = "4.4.1";
        public const string CurrentToolboxVersionModifier = "";
        public const string CurrentToolboxVersionYear = "2020";

        /// <summary>
        /// A four-character marker, chosen so it will not collide with ordinary separators such as
        /// commas or semicolons.
        /// </summary>
        public const string AboutListsSeparator = "$$$$";
        public const string CurrentDisplayVersion = "4.4.1";

        /// <summary>
        /// The registry paths are separate literals. AddinRegistryKey repeats this base key with
        /// "\Addins" appended, so a change to one path has to be made to both.
        /// </summary>
        public const string ToolboxServerBaseKey = @"Software\QSAR Toolbox\QSAR Toolbox 4.4";
        public const string AddinRegistryKey = @"Software\QSAR Toolbox\QSAR Toolbox 4.4\Addins"; 
        /// <summary>
        /// The "Global\" prefix puts a named Windows kernel object in the global namespace. That
        /// lets processes in different sessions open it by the same name.
        /// </summary>
        public const string ToolboxServerServiceOpenedEvent = @"Global\744A6F53-A800-48AE-B2F8-EE7EDB721EBF";
        
        public const string ToolboxRemoteServer = "RemoteServer";
        public const string RemoteConnectTemplate = "net.tcp://{0}:{1}/WcfRequestProcessor";
        
        /// <summary>
        /// Cache for NamedPipeAddress. It stays null until the first read.
        /// </summary>
        private static string _namedPipeAddress;
        /// <summary>
        /// Cache for ConfigDirectory. A null appSetting leaves this null, so the lookup is retried
        /// on every access.
        /// </summary>
        private static string _configFolder;

        public const string TimeoutString = "TIMEOUT";
        public const string ProfilerTimeoutCategory = "PROFILING TIMEOUT";
        /// <summary>
        /// Holds the same text as Error below, so a comparison by value cannot tell the two apart.
        /// </summary>
        public const string ProfilerErrorCategory = "ERROR!";
        public const string ProfilerOverlapCategory = "Overlapped groups";
        public const string ProfilerUndefinedCategory = "Undefined";
        public const int ProfilingTimeoutInSeconds = 300;
        public const int CalcTimeoutInSeconds = 300;
        /// <summary>
        /// The char and string forms must stay equal. The tree-node paths below use '#' to join
        /// their segments.
        /// </summary>
        public const char RigidPathDelimiter = '#';
        public const string RigidPathDelimiterStr = "#";
        public const string PreferredUnitsContextDataMatrix = "Data Matrix";
        public const string PreferredUnitsContextGapFilling = "Gap filling";
        /// <summary>
        /// This and the next several "no value" labels share the text "N/A". A string comparison
        /// against any one of them matches all of them.
        /// </summary>
        public const string ProfilerNACategory = "(N/A)";
        public const string MetabolismNotApplicable = "N/A";
        public const string CalculatorNotApplicable = "N/A";
        public const string CalculatorNoValue = "N/A";
        public const string CalculatorCannotCalculate = "Cannot calculate";
        public const string DataNoValue = "N/A";
        public const string DataCannotConvert = "Cannot convert";
        public const string PredictionNoValue = "N/A";
        public const string InfoNotAvailable = "N/A";
        public const string Error = "ERROR!";
        public const string DataBaseMetaDataLabel = "Database";
        public const string AssignedSmiMetadatLabel = "Assigned SMILES";

        public const string NoStructure = "No structure";

        public const string LogKowCalculatorName = "log Kow";
        public const string MolWeightCalculatorName = "Molecular Weight";
        public const string BoilingPointCalculatorName = "Boiling point";
        public const string VaporPressureCalculatorName = "Vapor Pressure (Antoine method)";
        public const string WaterSolubilityCalculatorName = "Water Solubility";

        public const string OrganicFunctionalGroupsProfilerName = "Organic functional groups";
        
        public const string TreeNodePhysicalChemicalProperties = "Physical Chemical Properties";
        public const string TreeNodeEnvironmentalFateAndTransport = "Environmental Fate and Transport";
        public const string TreeNodeEcotoxicologicalInformation = "Ecotoxicological Information";
        public const string TreeNodeHumanHealthHazards = "Human Health Hazards";
        public const string TreeNodeBiodegradation = "Biodegradation";
        public const string TreeNodeBioaccumulationAquatic = "Bioaccumulation: aquatic";
        public const string TreeNodeBioaccumulationTerrestrial = "Bioaccumulation: terrestrial";
        public const string TreeNodeAquaticToxicity = "Aquatic Toxicity";
        /// <summary>
        /// Each segment is a node name joined by RigidPathDelimiter. This path splits into
        /// "Physical Chemical Properties" and "Boiling point".
        /// </summary>
        public const string TreeNodePhysicalChemicalProperties_BoilingPoint = "Physical Chemical Properties#Boiling point";
        /// <summary>
        /// Splits into three segments: "Physical Chemical Properties", "Partition Coefficient:" and
        /// "N-Octanol/Water".
        /// </summary>
        public const string TreeNodePhysicalChemicalProperties_LogKow = "Physical Chemical Properties#Partition Coefficient:#N-Octanol/Water";
        public const string TreeNodePhysicalChemicalProperties_VaporPressure = "Physical Chemical Properties#Vapour pressure";
        public const string TreeNodePhysicalChemicalProperties_WaterSolubility = "Physical Chemical Properties#Water solubility";

        public const string TreeNodeLC50 = "LC50";
        
        public const string DoNotAccountMetabolism = "Do not account metabolism";
        public const string PercentDegradation = "% Degradation";
        /// <summary>
        /// Like the other category captions below, this is read from Resource1 and unified once,
        /// when the class is initialised. The stored value does not follow later changes to the
        /// resource lookup.
        /// </summary>
        public static readonly string TreeNodeCategoryEffect = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Effect);
        public static readonly string TreeNodeCategoryEndpoint = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Endpoint);
        public static readonly string TreeNodeCategoryDuration = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Duration);
        public static readonly string TreeNodeCategoryStrain = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Strain);
        public static readonly string TreeNodeCategoryGuideline = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Guideline);
        public static readonly string TreeNodeCategoryReference = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Reference);
        public static readonly string TreeNodeCategoryYear = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Year);
        public static readonly string TreeNodeCategoryMetaboActivation = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_MetaboActivation);
        public static readonly string TreeNodeCategoryMetabolismTransformation = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_MetabolismTransformation);
        public static readonly string TreeNodeCategoryTestType = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_TestType);
        public static readonly string TreeNodeCategoryTypeOfMethod = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_TypeOfMethod);
        public static readonly string TreeNodeCategoryAssay = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Assay);
        public static readonly string TreeNodeCategoryProfileName = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_ProfilerName);
        public static readonly string TreeNodeCategoryMetabolismName = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_MetabolismName);
        public static readonly string TreeNodeCategoryPredefined = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Predefined);
        public static readonly string TreeNodeCategoryParameters = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Parameters);
        public static readonly string TreeNodeCategoryStructureInfo = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_SubstanceId);
        public static readonly string TreeNodeCategoryProfiling = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_Profiling);
        public static readonly string ChemIdCas = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeCategory_SubstanceId_CasNumber);
        public static readonly string ChemIdEc = MetaDataUnifyHelper.UnifyCaption("EC Number");
        public static readonly string ChemIDMeti = MetaDataUnifyHelper.UnifyCaption("MITI Number");
        /// <summary>
        /// Plain literals without UnifyCaption, unlike the captions above.
        /// </summary>
        public static readonly string Unsolphonated = "Unsulphonated";
        public static readonly string ERB = "ERB";
        public static readonly string ValueUndefined = MetaDataUnifyHelper.UnifyCaption(Resource1.TreeNodeUndefinedValue);
        public static readonly string AopInfoDefaultFont = "Segoe UI";
        public static readonly double AopInfoDefaultFontSize = 12;

        public static readonly string PredictionApproachMetadataLabel = "Prediction approach";
        public static string SandBoxedConfigurationFile = "SandBoxedItems.config";
        public static string LoggedToolboxObjectsConfigurationFile = "LoggedToolboxObjects.config";

        public static readonly string ScaleUnitInconcistencyName = Resource1.ScaleUnitInconcistencyName;
        public static readonly string ParentChemical = Resource1.ParentChemical;
        public static readonly string Tautomerism = "Tautomerism";
        public static readonly string Cramer = "Cramer";
        public static readonly string CramerQ31 = "Cramer_Q31";

        /// <summary>
        /// A single shared instance, created during type initialisation.
        /// </summary>
        public static readonly EpiCalculatorGuids EpiCalculatorConsts = new EpiCalculatorGuids();
        
        public static string InfinitySymbol = "∞";
        
        public static int ResultRequestCount = 2;
        public static int MaxOrphanListPerDocument = 3;
        public static int SleepWhenWaitingResult = 300;
        public static int SessionConcurrenceLevel = 8;

        /// <summary>
        /// Sixty seconds between session checks, against a thirty-second timeout on the next line.
        /// The values are milliseconds, not seconds.
        /// </summary>
        public const double SessionCheckIntervalMilliseconds = 60000;
        public const double SessionTimeoutMilliseconds = 30000;
        /// <summary>
        /// Fifteen seconds, typed as long unlike the two double values above.
        /// </summary>
        public const long ClientKeepAliveMilliseconds = 15000;

        /// <summary>
        /// Fractions of 1, not percentages: 0.75 is 75% and 0.1 is 10%.
        /// </summary>
        public const double HighMemoryUsageThreshold = 0.75;
        public const double LowFreeMemoryThreshold = 0.1;

        public static string ServiceAttachArgument = "AttachService";
        public static string WindowsServiceName = "QSARToolbox4.4Server";
        public static string WindowsServiceDisplayName = "QSAR Toolbox 4.4 Server";

        public static readonly Guid pKaOASISModelBasicCalculatorGuid = new Guid("{DA603E59-EA68-4463-8812-5E50FD5BE075}");
        public static readonly Guid pKaOASISModelAcidicCalculatorGuid = new Guid("{4D7A420A-DBFE-4EAF-B57E-05FF7D3C8AB1}");
        public static readonly Guid pKaOASISModelProfilerGuid = new Guid("{44B351AD-A55A-46B0-88B7-A48129F314EA}");
        public static readonly Guid SubstanceTypeProfilerIdentity = new Guid("FF16AF4C-EFE9-4A7E-8A2F-A172104C2614");
        public static readonly Guid TautoMetaboGuid = new Guid("E34410C8-F01E-4120-B316-DF2DB447A864");

        public static readonly Guid InVivoRatMetabolismSimulatorGuid = new Guid("bfd4dcfb-3868-44B8-af29-688330146de6");
        public static readonly Guid RatLiverS9MetabolismSimulatorGuid = new Guid("cc97d91b-441e-434d-a826-1be584e15238");
        public static readonly Guid ObservedRatLiverS9MetabolismGuid = new Guid("15d7ae50-b437-4361-b8ac-62c9d5cd9bb6");
        public static readonly Guid ObservedRatInVivoMetabolismGuid = new Guid("80936612-482e-4ac1-b923-acfd3c7cb88a");
        public static readonly Guid ObservedRatLiverMetabolismWithQuantitativeDataGuid = new Guid("bf12b06c-35c0-40cc-b1fe-291aa2927323");

        public static readonly Guid DissociationSimulatorGuid = new Guid("EFBC6766-CEF9-4789-A2C6-37266F78FC46");
        public static readonly Guid DatabaseProfilerGuid = new Guid("DFD344A8-775A-4999-9CCC-2CDC94FDF785");
        public static readonly Guid InventoryProfilerGuid = new Guid("3E8E16A0-7723-4649-80CD-90C21F39CA01");
        public static readonly Guid PkaAcidicCalculator = new Guid("{6FF39F26-51A1-4B6A-B088-0515958BCAA7}");
        public static readonly Guid PkaBasicCalculator = new Guid("{AF55961B-ADC3-438C-8925-CB06F84839FD}");
        public static readonly Guid HalfLifeCalculator = new Guid("7F667B37-8996-459D-BCD5-C1EA5F6B49C1");

        public static readonly Guid CalculatorAsProfilerGetParameter = new Guid("763EF6FD-6250-4246-A02D-4B1EA11B5FF2");
        public static readonly Guid DataAsProfilerGetData = new Guid("53694D89-5EA4-4CD0-8508-339B9B03A674"); 

        /// <summary>
        /// Compared with OrdinalIgnoreCase, so "echa reach" matches "ECHA REACH". Because the
        /// comparison is ordinal, no culture-specific case rules apply.
        /// </summary>
        public static readonly HashSet<string> RestrictedDatabasesList = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ECHA REACH",
            "REACH SKIN SENSITISATION DATABASE (NORMALISED)",
            "NICNAS",
            "REACH BIOACCUMULATION DATABASE (NORMALISED)"
        };

        //Keep ranks order
        private const string RankListDelimited = "Kingdom,Subkingdom,Infrakingdom,Superdivision,Superphylum,Division,Phylum,Subphylum,Subdivision,Infradivision,Infraphylum,Parvdivision,Parvphylum,Superclass,Class,Subclass,Infraclass,Superorder,Order,Suborder,Infraorder,Section,Subsection,Superfamily,Family,Subfamily,Tribe,Subtribe,Genus,Subgenus,Species,Subspecies,Variety,Form,Race,Subvariety,Stirp,Morph,Aberration,Subform,Unspecified";
        /// <summary>
        /// The split keeps the order of the delimited string, so Superclass lands at index 13 and
        /// Class at 14. Trim only guards against spaces after commas, because the literal has none.
        /// </summary>
        public static readonly IReadOnlyList<string> TaxonomyRanks = RankListDelimited.Split(',').Select(r => r.Trim()).ToList();
        /// <summary>
        /// Same length and order as TaxonomyRanks, so index i refers to the same rank in both
        /// lists. The single difference is that "Species" is replaced by SpeciesStringConstant.
        /// </summary>
        public static readonly IReadOnlyList<string> ToolboxTaxonomyRanks = TaxonomyRanks.Select(ToolboxRank).ToList();
        /// <summary>
        /// An exact, case-sensitive match. Only the literal "Species" is swapped, and "Subspecies"
        /// or "species" are returned unchanged.
        /// </summary>
        private static string ToolboxRank(string itisRank) { return itisRank == "Species" ? SpeciesStringConstant : itisRank; }
        /// <summary>
        /// Both values must match entries in RankListDelimited exactly, including case.
        /// </summary>
        public const string RankSuperClass = "Superclass";
        public const string RankClass = "Class";

        private const string _mainTextMetadata = "Age,Assay,Assay name,Assay provider,Effect,Endpoint,Entrez gene name,Metabolic activation,Organ,Organ(Tissue),Route,Route of administration,Strain,Test condition,Test guideline,Test organisms (species),Test type,Type of method";
        private const string _mainValueMetadata = "Duration";
        /// <summary>
        /// The HashSet uses the default case-sensitive comparer. It holds the raw captions as
        /// written, with no UnifyCaption applied, so lookups must use that same raw form.
        /// </summary>
        public static readonly IReadOnlyCollection<string> MainTextMetadata = new HashSet<string>(_mainTextMetadata.Split(',').Select(r => r.Trim()));
        /// <summary>
        /// A single-element set that holds only "Duration".
        /// </summary>
        public static readonly IReadOnlyCollection<string> MainValueMetadata = new HashSet<string>(_mainValueMetadata.Split(',').Select(r => r.Trim()));
        public static readonly string IUCLIDPurposeflagString = "Purpose flag";
        public static string IUCLIDTestmaterialequivalenttosubmissionsubstanceidentityString = "Test material equivalent to submission substance identity";
        public static string IUCLIDReliabilityString = "Reliability";
        public static string IUCLIDStudyResultTypeString = "Study result type";
        public static string IUCLIDNotSpecifiedString = "NOT_SPECIFIED";

		public static readonly Guid MolWeightCalculatorGuid = new Guid("5201C805-E2C7-49A2-BB50-D2DFC7EB8F16");

        /// <summary>
        /// Stored lower-cased with ToLower, which uses the current culture. Callers must lower-case
        /// a root name before looking up its position, so that physical-chemical comes first and
        /// human health fourth.
        /// </summary>
        public static readonly ReadOnlyCollection<string> EndpointRootsOrder = new ReadOnlyCollection<string>(
                                                                                new List<string>
                                                                                {
                                                                                    TreeNodePhysicalChemicalProperties.ToLower(),
                                                                                    TreeNodeEnvironmentalFateAndTransport.ToLower(),
                                                                                    TreeNodeEcotoxicologicalInformation.ToLower(),
                                                                                    TreeNodeHumanHealthHazards.ToLower()
                                                                                });

        public static string MonoConstituent = "Mono constituent (predefined)";
        public static string UndefinedSubstance = "Unspecified (predefined)";
        public static string PertinanceDelimiter = "|";

        public static string DonatorRENDALOR = "Sample Modeling Group, Exampletown";
        public static string RENDALORWebSite = "http://modeling.example/";

		public static Guid ServerSingleInstance = new Guid( "{02CAA793-7D00-4AD8-8D07-A2466D156263}");
		public static Guid ClientSingleInstance = new Guid("{5565CF89-A56C-421C-9296-0106E49E655C}");

        #region URIs

#pragma warning disable 1591
        public static string DefaultToolboxServerHost
        {
            get 
            {
                var endpointName = "Agatha_IWcfRequestProcessor";
                var clientSection = WebConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
                var urlstr = clientSection.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(x => x.Name == endpointName)?.Address.OriginalString;
                return urlstr == null ? "" : new Uri(urlstr).Host;
            }
        }

        /// <summary>
        /// True when the LocalConnect key is absent or exactly "1". Any other text, including "0",
        /// "true" or " 1", gives false.
        /// </summary>
        public static bool LocalConnectDefaultValue
        {
            get
            {
                var appSetting = ConfigurationManager.AppSettings["LocalConnect"];
                return appSetting == null || appSetting == "1";
            }
        }

        public static int DefaultToolboxPort
        {
            get
            {
                var endpointName = "Agatha_IWcfRequestProcessor";
                var clientSection = WebConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
                var urlstr = clientSection.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(x => x.Name == endpointName)?.Address.OriginalString;
                return urlstr == null ? 0 : new Uri(urlstr).Port;
            }
        }

        /// <summary>
        /// Returns the endpoint address string unparsed. When the named-pipe endpoint is absent, it
        /// returns an empty string instead of null.
        /// </summary>
        private static string GetNamedPipeAddress()
        {
            var endpointName = "Agatha_IWcfRequestProcessor_NamedPipes";
            var clientSection = WebConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            var urlstr = clientSection.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(x => x.Name == endpointName)?.Address.OriginalString;
            return urlstr == null ? "" : urlstr;
        }

        public static string NamedPipeAddress
        {
            // Cached on first access, so configuration changes after that are not seen. An empty
            // result is cached too, because only null triggers a reread.
            get => _namedPipeAddress ?? ( _namedPipeAddress = GetNamedPipeAddress() );
        }

        public static string ConfigDirectory
        {
            // The ConfigFolder value is used as-is. The paths below append segments without
            // inserting a separator, so the value must end with a backslash.
            get => _configFolder ?? ( _configFolder = ConfigurationManager.AppSettings["ConfigFolder"] );
        }

#pragma warning restore 1591

        public static string OtherSubdirectory => "Other\\";

        public static string AddinsSubdirectory => "Addins\\";

        public static string AddinProfilersSubdirectory => "RENDALOR.Toolbox.Server.Profiling\\";

        /// <summary>
        /// Built as ConfigDirectory + "Other\\" + file name. With ConfigFolder "D:\\cfg\\" this
        /// gives "D:\\cfg\\Other\\DataCalculators.calculator.plugin.config". If ConfigDirectory is
        /// null, C# concatenation treats it as empty and the path becomes relative.
        /// </summary>
        public static string DataCalculatorsFilePath => QsarsFolder + "DataCalculators.calculator.plugin.config";

        public static string QsarsFilePath_Ecosar => QsarsFolder + "Qsars_Ecosars.qsar.plugin.config";

        public static string QsarsFilePath_Calculator => QsarsFolder + "Qsars_Calculator.qsar.plugin.config";

        public static string QsarsFilePath_Profilers => QsarsFolder + "Qsars_Profilers.qsar.plugin.config";

        public static string QsarsFilePath_Danish => QsarsFolder + "Qsars_Danish.qsar.plugin.config";

        /// <summary>
        /// Computed on each access from the cached ConfigDirectory. Every Qsars and AboutInfo path
        /// in this region builds on it.
        /// </summary>
        public static string QsarsFolder => ConfigDirectory + OtherSubdirectory;

        public static string AboutInfoFilePath_Ecosar => QsarsFolder + "ECOSAR_QSAR_About.xml";

        public static string AboutInfoFilePath_Danish => QsarsFolder + "Danish_QSAR_About.xml";

        /// <summary>
        /// Three concatenated segments: ConfigDirectory, then "Addins\\", then the profiling
        /// subdirectory. The result ends with a backslash.
        /// </summary>
        public static string ProfilersAddinFolder => ConfigDirectory + AddinsSubdirectory + AddinProfilersSubdirectory;

        public static string ProfilesEndpointsFilePath => ConfigDirectory + "Profiles_Endpoints.xlsx";

        public static string EndpointTreeInfoFilePath => ConfigDirectory + "EndpointTree_Info.xlsx";

        public static string ProfilerEcosarConst => "Aquatic toxicity classification by ECOSAR";

        /// <summary>
        /// Appends " [category]" to the name, so "Ionization" becomes "Ionization [category]". A
        /// null name gives " [category]".
        /// </summary>
        public static string CategoricalProfilingProducer(string profName) => profName + " [category]";

#endregion
    }


}
