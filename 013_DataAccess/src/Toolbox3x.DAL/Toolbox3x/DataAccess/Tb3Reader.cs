/*
 * Reads sources, substances, scale declarations and measured data points from a Firebird database
 * through NPoco. The constructor fills three ID-to-text lookup dictionaries once, for endpoints,
 * units and predefined endpoint paths. ReadData then resolves each raw datalink row against these
 * dictionaries instead of joining those tables per row. ReadData is lazy: rows are read and their
 * metadata queried only while the caller enumerates. Enumeration must therefore finish before
 * Dispose, which disposes the Database passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using System.Data.OleDb;
using Toolbox3x.DAL.DataAccess;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace Toolbox3x.DAL
{
    public class Tb3Reader:IDisposable
    {
        string _connectionString;
        Database _database;
        /// <summary>
        /// Two-column projection that LoadCaches uses for every ID-to-text query.
        /// </summary>
        private class StringData
        {
            public int ID { get; set; }
            public string SValue { get; set; }
        }

        /// <summary>
        /// Each Add throws if a query returns the same ID twice, so IDs must be unique per table.
        /// Endpoint text is ENDPOINT followed directly by ENDPOINTDESC, with no separator between
        /// them.
        /// </summary>
        private void LoadCaches()
        {
            foreach(StringData sd in _database.Fetch<StringData>("select e.ENDPOINTID as ID, (e.ENDPOINT || e.ENDPOINTDESC) as SValue  from ENDPOINT e;",new object[] { }))
            {
                Endpoints.Add(sd.ID, sd.SValue);

            }
            foreach (StringData sd in _database.Fetch<StringData>("select e.DIMID as ID, e.DIMVALUE as SValue  from DIMENSION e;", new object[] { }))
            {
                Units.Add(sd.ID, sd.SValue);

            }
            // Joins up to five HANGDATA texts with '#'. Level 1 is required by the inner join, and
            // a missing deeper level adds nothing. For example, LVL1 'A', LVL2 'B' and the rest
            // null give 'A#B'.
            foreach(StringData sd in _database.Fetch<StringData>("select hp.Hangid as ID ,  "+
                "( hd1.HANGDT ||   "+
                "case " +
                "		when  hd2.HANGDT is null then '' " +
                "		else  '#' || hd2.HANGDT "+
                "	        end   || "+
                "	CASE " +
                "	   when  hd3.HANGDT is null then '' "+
                "        else '#' || hd3.HANGDT " +
                "	    END ||  " +
                "	CASE " +
                "	   when  hd4.HANGDT is null then '' " +
                "	   else '#' || hd4.HANGDT "+
                "	  END || "+
                "	CASE "+
                "	   when  hd5.HANGDT is null then '' "+
                "	   else  '#' || hd5.HANGDT " +
                "	  END  "+
                " ) AS SValue " +
                " from HANGPATH hp  inner join HANGDATA hd1 on hd1.HANGDATAID=hp.LVL1  "+
                " left outer join HANGDATA hd2 on hd2.HANGDATAID=hp.LVL2  "+
                " left outer join HANGDATA hd3 on hd3.HANGDATAID=hp.LVL3  " +
                " left outer join HANGDATA hd4 on hd4.HANGDATAID=hp.LVL4  "+
                " left outer join HANGDATA hd5 on hd5.HANGDATAID=hp.LVL5;",new object[] {}) )
            {
                // Splitting on '#' turns the joined string back into the level list, so 'A#B'
                // becomes the segments A and B.
                PredefinedPaths.Add(sd.ID, sd.SValue.Split('#'));
            }
        }

        /// <summary>
        /// These dictionaries are filled once by LoadCaches, so later changes to the tables are not
        /// seen by this instance.
        /// </summary>
        protected  Dictionary<int, string> Endpoints=new Dictionary<int, string>();
        protected Dictionary<int, string> Units=new Dictionary<int, string>();
        protected Dictionary<int, IEnumerable<string>> PredefinedPaths = new Dictionary<int, IEnumerable<string>>();
        /// <summary>
        /// The reader takes ownership of database, and Dispose disposes it. Loading the caches here
        /// means construction runs three queries.
        /// </summary>
        public Tb3Reader(Database database)
        {
            _database = database;
            LoadCaches();
        }
        public  IList<Tb3Source> GetUserSources()
        {
            // Only sources with Quality 0 and SID above 1 are returned. The aliases scount, dcount
            // and Inv match the Column attributes on Tb3Source.
            List<Tb3Source> ret = _database.Fetch<Tb3Source>("select s.sid,s.name,s.Descr ,s.records as scount, s.datacount as dcount,s.inv as Inv from source s where s.Quality=0 and s.sid>1;", new object[] { });
            return ret;
        }
        public  IList<Tb3Substance> GetSubstances(int sourceID)
        {
            // Name is a subquery that joins every chemname of the substance with Firebird LIST
            // using ';'. Each entry is HN followed by QN, with nulls read as empty. The left join
            // on IMPORTSMILES leaves Smiles null when there is none, and gives one row per SMILES
            // row when there are several.
            List<Tb3Substance> ret = _database.Fetch<Tb3Substance>(" select c.chemid,c.cas,im.smiles, " +
                                                                        "( select " +
                                                                        " list( coalesce(hn.HN,'') || coalesce(qn.QN,''),';' )" +
                                                                        "from chemname ch " +
                                                                        "  left outer join NAME n on n.NID=ch.nid" +
                                                                        "  left outer join hname hn on n.hNID=HN.HNID" +
                                                                        "  left outer join qname qn on n.QNID=qN.QNID" +
                                                                        " where ch.chemid=c.CHEMID) " +
                                                                        " as Name " +
                                                                        " from chemical c" +
                                                                        "  left outer join IMPORTSMILES im on c.chemid=im.chemid" +
                                                                        "  where c.sid=@0", sourceID);
            return ret;
        }

        public IList<TB3Scale> GetScaleDeclarations()
        {
            // The parser is created once and reused for every row.
            Tb3ScalesReader reader = new Tb3ScalesReader();
            List<TB3Scale> ret = new List<TB3Scale>();
            
            
            List<dynamic> lst = _database.Fetch<dynamic>("select scaleid,data from scales;", new object[] { });
            foreach (var dr in lst)
            {

                dynamic data = reader.ScaleDeclarationFromDelphiOASISString(dr.data);
                // Rows whose data the parser turns into null are dropped, so the result can be
                // shorter than the scales table.
                if (data != null)
                {
                    ret.Add(new TB3Scale() { ID = dr.scaleid, Scale = data });
                }

            }
            return ret;
        }
        /// <summary>
        /// Forwards to the ID overload with source.ID.
        /// </summary>
        public IList<Tb3Substance> GetSubstances(Tb3Source source)
        {
            return GetSubstances(source.ID);
        }

        /// <summary>
        /// Lazy: the datalink query and each per-point query run only as the caller enumerates.
        /// </summary>
        public IEnumerable<Tb3DataPoint> ReadData(Tb3Substance substance)
        {
            IEnumerable<Tb3RawDataPoint> datapoints=_database.Query<Tb3RawDataPoint>("select dl.chemid as ChemicalID, dl.DATAID as ID, dl.endid  as EndpointID," +
                                                                                " dl.durationid as DurationID," +
                                                                                " dl.HangID as PredefinedEndpointPathID, " +
                                                                                " dl.catid as ScaleID, " +
                                                                                " dl.catindex as Category, " +
                                                                                " dl.dimid as UnitID, " +
                                                                                " dl.MEANVALUE as MeanValue, dl.DOWNVALUE as MinValue, dl.UPVALUE as MaxValue " +
                                                                                " from datalink dl" +
                                                                                " where dl.chemid=@0",substance.ID);
            
            // Metadata queries use a second Database on the same connection string, so they can
            // run while the outer Query result is still being read. It is disposed when
            // enumeration ends or the enumerator is disposed.
            using (Database metadataDB = new Database(_database.ConnectionString, (DatabaseType)_database.DatabaseType, FirebirdSql.Data.FirebirdClient.FirebirdClientFactory.Instance))
            {

                foreach (Tb3RawDataPoint rawdataPoint in datapoints)
                {
                    IEnumerable<string> endpointPath = null;
                    string unit = null;
                    string endpoint= null;
                    // TryGetValue leaves the out value null on a miss, so an unknown path, unit or
                    // endpoint gives null rather than an exception. A null UnitID or EndpointID is
                    // looked up as -1.
                    PredefinedPaths.TryGetValue(rawdataPoint.PredefinedEndpointPathID, out endpointPath);
                    Units.TryGetValue(rawdataPoint.UnitID?? -1, out unit);
                    Endpoints.TryGetValue(rawdataPoint.EndpointID ?? -1, out endpoint);
                    List<Tb3TextMetaData> metalist = metadataDB.Fetch<Tb3TextMetaData>("select mn.\"NAME\" as Name,"+
                        "md.\"DATA\" as \"Value\" "+
                        "from datalink dl"+ 
                        "  inner join mdt m on m.DATAID=dl.DATAID" +
                        "  inner join MDTNAME mn on mn.MDTNAMEID=m.MDNAMEID" +
                        "  inner join MDTDATA md on md.MDTDATAID=m.MDTDATAID" +
                        " where dl.DATAID=@0", rawdataPoint.ID);
                    // When the endpoint text is found, it is appended to the text metadata as an
                    // extra entry named Endpoint.
                    if (Endpoints.TryGetValue(rawdataPoint.EndpointID??-1, out endpoint))
                    {
                        metalist.Add(new Tb3TextMetaData("Endpoint", endpoint));
                    }
                    // One query returns the descriptor values for the point (@0) plus one Duration
                    // row from DURATION (@1). When DurationID is null, the second branch matches
                    // no row, because a comparison with null is not true.
                    List<Tb3NumericalMetaData> numericalList = metadataDB.Fetch<Tb3NumericalMetaData>("select ds.\"DESCRIPTOR\" as Name," +
                        "d.MEANVALUE as MeanValue,d.DOWNVALUE as MinValue ,  " +
                        " d.UPVALUE as MaxValue, " +
                        "d.DIMID as UnitID "+
                        "from DATADESC d " +
                        " inner join DESCRIPTORs ds on ds.DESCRIPTORID=d.DATADESCID " +
                        "where d.DATAID=@0 "+
                        "union all "+
                        "select 'Duration' as Name, dur.MEANVALUE as MeanValue,dur.DOWNVALUE as MinValue , "+
                        "dur.UPVALUE as MaxValue,  "+
                        "dur.DIMID as UnitID "+
                        "from DURATION dur "+
                        "where dur.DURATIONID=@1;", rawdataPoint.ID, rawdataPoint.DurationID);
                    foreach (Tb3NumericalMetaData numericValue in numericalList)
                    {
                        string descUnit;
                        // A null UnitID is looked up as 0 here, not -1 as above.
                        Units.TryGetValue(numericValue.UnitID.GetValueOrDefault(), out descUnit);
                        numericValue.Unit = descUnit;
                    }
                    // ScaleID comes from catid and ScaleIndex from catindex. The raw ID and
                    // ChemicalID are not carried over.
                    Tb3DataPoint dp = new Tb3DataPoint()
                    {
                        EndpointPath = endpointPath,
                        MaxValue = rawdataPoint.MaxValue,
                        MinValue = rawdataPoint.MinValue,
                        MeanValue = rawdataPoint.MeanValue,
                        ScaleID = rawdataPoint.ScaleID,
                        ScaleIndex = rawdataPoint.Category,
                        Unit = unit,
                        MetaData = metalist,
                        NumericalMetaData=numericalList
                    };
                      
                    yield return dp; 
                }
            }
        }

        /// <summary>
        /// Disposes the Database given to the constructor, so results of ReadData must be
        /// enumerated before this is called.
        /// </summary>
        public void Dispose()
        {
            _database.Dispose();
        }
    }
}
