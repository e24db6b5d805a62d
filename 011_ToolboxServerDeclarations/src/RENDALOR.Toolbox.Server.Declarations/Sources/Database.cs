/*
 * Extends a registered source with optional database statistics. When Statistics is set, the
 * about-information inherited from Source gains three extra entries: the total data count, the
 * distinct endpoint names, and a listing of endpoint paths. When Statistics is null, the inherited
 * entries are returned unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class Database : RegisteredSource
    {

        public DatabaseStat Statistics { get; set; }


        public Database(string name, SubstanceSourceQaFlag qaFlag) : base(name, qaFlag)
        {
        }

        public Database(Source other) :base(other)
        {
        }

        IReadOnlyList<AboutTextPair> GetAditionalInfo()
        {
            var itemsOrg=base.AdditionalInfo;
            IReadOnlyList<AboutTextPair> retItems;
            if (Statistics != null)
            {
                // The inherited entries are copied into a new list so the extra entries can be
                // appended without touching the read-only list.
                var items = new List<AboutTextPair>(itemsOrg);
                    items.Add(new AboutTextPair("Data",Statistics.DataCount.ToString()));
                items.Add(new AboutTextPair("Endpoints", string.Join(",",Statistics.Endpoints)));
                // Any exception while building the path listing is swallowed. The Paths entry is
                // then left out, while the Data and Endpoints entries stay.
                try
                {
                    items.Add(new AboutTextPair("Paths",
                        string.Join(",",new[] {string.Join("\n", Statistics.EndpointPaths.Select(x=>x.DelimitedString("#")))})));
                }
                catch 
                {
                }

                retItems = items;
            }
            else retItems = itemsOrg;
            return retItems;
        }

        public override IReadOnlyList<AboutTextPair> AdditionalInfo => GetAditionalInfo();
    }
}
