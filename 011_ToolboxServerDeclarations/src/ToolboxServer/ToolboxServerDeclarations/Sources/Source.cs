/*
 * Abstract base for sources that can describe themselves. It holds descriptive text fields, a
 * version, an adoption note and optional record statistics. AdditionalInfo turns the statistics,
 * adoption note and quality flag into display pairs. Creating a source by name derives its help
 * file path from the ConfigFolder app setting. The copy constructor carries every field across
 * from another source.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using RENDALOR.Toolbox.CS.Declarations.Tools;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;
using Toolbox.General.Tools;


namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    [Serializable]
    public abstract class Source : SourceBase, ITbObjectAbout
    {
        /// <summary>
        /// Longer description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Donator of the source
        /// </summary>
        public string Donator { get; set; }


        public string Disclaimer { get; set; }

        public string Authors { get; set; }

        public string Url { get; set; }

        public string HelpFile { get; set; }

        public virtual IReadOnlyList<AboutTextPair> AdditionalInfo
        {
            get
            {
                // Adopted and the quality explanation are appended after any statistics pairs, so
                // they always come last. Without RecordsStat the list holds just these two
                // entries.
                var items = RecordsStat == null ? new List<AboutTextPair>() : RecordsStat.ToPairs();
                items.Add(new AboutTextPair("Adopted", Adopted));
                items.Add(new AboutTextPair("Source quality", SourceQaFlagHelpers.ExplainSourceQA(QAFlag)));
                return items;
            }
        }


        /// <summary>
        /// Version of the source
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// When source was added to Toolbox
        /// </summary>
        public string Adopted { get; set; }

        /// <summary>
        /// Basic info about the source
        /// </summary>
        public SourceStat RecordsStat { get; set; }

        protected Source()
        {
           
        }

        public static string ConfigFolder
        {
            get
            {
                var baseFolder =  ConfigurationManager.AppSettings["ConfigFolder"];
                var configDir = ConfigFolderDeploymentSubcategoryStrings.DeploymentSubcategoryToPhysicalFolderName(ConfigFolderDeploymentSubcategory.Docs);
                // No separator is inserted between the app setting and the Docs folder name, so
                // the setting must end with one. The result always ends with a directory
                // separator.
                return $"{baseFolder}{configDir}{Path.DirectorySeparatorChar}";
            }
        }

        protected Source(string name, SubstanceSourceQaFlag qaFlag)
        {
            Name = name;
            QAFlag = qaFlag;
            // Each source created by name reads ConfigFolder, so the ConfigFolder app setting is
            // consulted at construction.
            HelpFile =
                DocumentationTools.PrepareDocumentationFileNameFromObjectCaption(ConfigFolder,
                    name);
        }

        /// <summary>
        /// Copies every field, including Id and HelpFile. The help path is therefore taken from
        /// other rather than rebuilt from ConfigFolder.
        /// </summary>
        protected Source(Source other) : this()
        {
            Donator = other.Donator;
            Disclaimer = other.Disclaimer;
            Description = other.Description;
            Authors = other.Authors;
            Version = other.Version;
            Adopted = other.Adopted;
            QAFlag = other.QAFlag;
            Name = other.Name;
            Url = other.Url;
            RecordsStat = other.RecordsStat;
            Id = other.Id;
            HelpFile = other.HelpFile;
        }
    }
}
