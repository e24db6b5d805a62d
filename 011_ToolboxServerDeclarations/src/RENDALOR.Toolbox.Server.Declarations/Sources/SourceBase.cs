/*
 * Holds the identity shared by sources: a nullable numeric id, a name that only subclasses can
 * set, and a quality flag. Json.NET writes Id and Name under the keys ID and Name.
 */
using System;
using Newtonsoft.Json;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    [Serializable]
    public class SourceBase:ISubstanceSource
    {
        
        string _name;
        [JsonProperty("ID")]
        public int? Id
        {
            get;
            set;
        }

        [JsonProperty("Name")]
        public string Name
        {
            get { return _name; }
            protected set { _name = value; }
        }

        public SubstanceSourceQaFlag QAFlag
        {
            get;
            set;
        }

        /// <summary>
        /// Starts without an id (null until assigned) and with the quality flag None.
        /// </summary>
        protected SourceBase()
        {
            Id = null;
            QAFlag = SubstanceSourceQaFlag.None;
        }

     
    }
}
