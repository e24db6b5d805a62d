/*
 * Builds a throwaway Firebird database file in the temporary folder, runs Script against it over
 * one connection, and hands out the connection string or an NPoco Database for the code under
 * test. The rows are chosen so that each source, chemical and data link hits a different case of
 * the reader and copier. Dispose clears the client's pools and then deletes the file.
 */
using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using NPoco;

namespace Toolbox.Tests
{
    /// <summary>
    /// A small Toolbox 3.x database (Firebird, opened by the embedded engine of the Debian packages that .ci/run installs):
    /// the 19 tables the TB3 reader queries, with one database source of three substances, phenol with a fish LC50 (96 h, 12 degC,
    /// rainbow trout) and an ordinal skin irritation category, benzene with an LC50 range, toluene with a category of a scale
    /// whose declaration is cut short, an inventory of ethanol and aniline without CAS and with a SMILES cut short, and sources
    /// the reader must skip.
    /// </summary>
    internal sealed class Tb3Database : IDisposable
    {
        /// <summary>
        /// Stored as SCALES row 1, with its fields joined by "/\" (written "/\\" in C#). Its
        /// identity is SkinIdentity of Tb4CopyTests and its last three fields are the labels, so
        /// phenol's category index 0 in DATALINK row 2 reads back as "Positive", as D5 asserts.
        /// </summary>
        private const string SkinScale = "0/\\{84EF419F-A60C-423A-AC7E-F02A26F99431}/\\Skin irritation (in-house)/\\Irritation of the skin \\/ after 4 h/\\/\\1/\\1/\\Skin/\\3/\\Positive/\\Equivocal/\\Negative";
        /// <summary>
        /// Stored as SCALES row 2 with several empty fields; no DATALINK row refers to it, since
        /// the CATIDs used are 1 and 3.
        /// </summary>
        private const string BiodegScale = "0/\\6bad4afe-3a5c-4b2e-9c1d-893e6e376469/\\Biodeg/\\Ready biodegradation/\\%/\\2/\\/\\/\\";

        /// <summary>
        /// CHEMICAL.SID places phenol, benzene and toluene (CHEMID 1, 2, 4) in source 2, the three
        /// that D5 counts, and ethanol and aniline (3, 5) in source 3, whose INV is 1; sources 1
        /// and 4 own no chemicals. DATALINK rows 1 and 3 reach Fish via HANGPATH 1 and a 96 h
        /// DURATION; rows 2 and 4 reach Skin via HANGPATH 2 and take category index 0 of SCALES 1
        /// and 3. MDT and DATADESC hang the species and the 12 °C temperature on DATAID 1.
        /// </summary>
        private static readonly string[] Script =
        {
            "create table SOURCE (SID integer not null primary key, NAME varchar(200), DESCR varchar(500), RECORDS integer, DATACOUNT integer, INV integer, QUALITY integer)",
            "create table CHEMICAL (CHEMID integer not null primary key, SID integer, CAS integer)",
            "create table IMPORTSMILES (CHEMID integer not null primary key, SMILES varchar(1000))",
            "create table HNAME (HNID integer not null primary key, HN varchar(500))",
            "create table QNAME (QNID integer not null primary key, QN varchar(500))",
            "create table NAME (NID integer not null primary key, HNID integer, QNID integer)",
            "create table CHEMNAME (CHEMID integer, NID integer)",
            "create table ENDPOINT (ENDPOINTID integer not null primary key, ENDPOINT varchar(100), ENDPOINTDESC varchar(200))",
            "create table DIMENSION (DIMID integer not null primary key, DIMVALUE varchar(50))",
            "create table HANGDATA (HANGDATAID integer not null primary key, HANGDT varchar(200))",
            "create table HANGPATH (HANGID integer not null primary key, LVL1 integer, LVL2 integer, LVL3 integer, LVL4 integer, LVL5 integer)",
            "create table SCALES (SCALEID integer not null primary key, DATA blob sub_type text)",
            "create table DURATION (DURATIONID integer not null primary key, MEANVALUE double precision, DOWNVALUE double precision, UPVALUE double precision, DIMID integer)",
            "create table DATALINK (DATAID integer not null primary key, CHEMID integer, ENDID integer, DURATIONID integer, HANGID integer, CATID integer, CATINDEX integer, DIMID integer, MEANVALUE double precision, DOWNVALUE double precision, UPVALUE double precision)",
            "create table MDTNAME (MDTNAMEID integer not null primary key, \"NAME\" varchar(100))",
            "create table MDTDATA (MDTDATAID integer not null primary key, \"DATA\" varchar(1000))",
            "create table MDT (DATAID integer, MDNAMEID integer, MDTDATAID integer)",
            "create table DESCRIPTORS (DESCRIPTORID integer not null primary key, \"DESCRIPTOR\" varchar(100))",
            "create table DATADESC (DATAID integer, DATADESCID integer, MEANVALUE double precision, DOWNVALUE double precision, UPVALUE double precision, DIMID integer)",

            "insert into SOURCE values (1, 'Toolbox', 'system source', 0, 0, 0, 0)",
            "insert into SOURCE values (2, 'Aquatic ECOTOX', 'http://www.epa.gov/ecotox/', 3, 4, 0, 0)",
            "insert into SOURCE values (3, 'EINECS', 'European inventory', 2, 0, 1, 0)",
            "insert into SOURCE values (4, 'Training set', 'QSAR training set', 5, 5, 0, 1)",
            "insert into CHEMICAL values (1, 2, 108952)",
            "insert into CHEMICAL values (2, 2, 71432)",
            "insert into CHEMICAL values (3, 3, 64175)",
            "insert into CHEMICAL values (4, 2, 108883)",
            "insert into CHEMICAL values (5, 3, 0)",
            "insert into IMPORTSMILES values (1, 'Oc1ccccc1')",
            "insert into IMPORTSMILES values (2, 'c1ccccc1')",
            "insert into IMPORTSMILES values (3, 'CCO')",
            "insert into IMPORTSMILES values (4, 'Cc1ccccc1')",
            "insert into IMPORTSMILES values (5, 'c1ccc(N')",
            "insert into HNAME values (1, 'Phenol')",
            "insert into HNAME values (2, 'Carbolic acid')",
            "insert into HNAME values (3, 'Benzene')",
            "insert into HNAME values (4, 'Ethanol')",
            "insert into HNAME values (5, 'Aniline')",
            "insert into NAME values (1, 1, null)",
            "insert into NAME values (2, 2, null)",
            "insert into NAME values (3, 3, null)",
            "insert into NAME values (4, 4, null)",
            "insert into NAME values (5, 5, null)",
            "insert into CHEMNAME values (1, 1)",
            "insert into CHEMNAME values (1, 2)",
            "insert into CHEMNAME values (2, 3)",
            "insert into CHEMNAME values (3, 4)",
            "insert into CHEMNAME values (5, 5)",
            "insert into ENDPOINT values (1, 'LC50', '')",
            "insert into ENDPOINT values (2, 'Skin irritation', '')",
            "insert into DIMENSION values (1, 'mg/L')",
            "insert into DIMENSION values (2, 'h')",
            "insert into DIMENSION values (3, '°C')",
            "insert into HANGDATA values (1, 'Ecotoxicological Information')",
            "insert into HANGDATA values (2, 'Aquatic Toxicity')",
            "insert into HANGDATA values (3, 'Fish')",
            "insert into HANGDATA values (4, 'Human Health Hazards')",
            "insert into HANGDATA values (5, 'Irritation / Corrosion')",
            "insert into HANGDATA values (6, 'Skin')",
            "insert into HANGPATH values (1, 1, 2, 3, null, null)",
            "insert into HANGPATH values (2, 4, 5, 6, null, null)",
            "insert into SCALES values (1, '" + SkinScale + "')",
            "insert into SCALES values (2, '" + BiodegScale + "')",
            "insert into SCALES values (3, '1/\\{5D2B5AF8-46D7-4A63-9E5B-6E0E7C2E1A10}/\\Truncated')",
            "insert into DURATION values (1, 96, null, null, 2)",
            "insert into DATALINK values (1, 1, 1, 1, 1, null, null, 1, 12.5, null, null)",
            "insert into DATALINK values (2, 1, 2, null, 2, 1, 0, null, null, null, null)",
            "insert into DATALINK values (3, 2, 1, 1, 1, null, null, 1, null, 5, 20)",
            "insert into DATALINK values (4, 4, 2, null, 2, 3, 0, null, null, null, null)",
            "insert into MDTNAME values (1, 'Species')",
            "insert into MDTDATA values (1, 'Oncorhynchus mykiss')",
            "insert into MDT values (1, 1, 1)",
            "insert into DESCRIPTORS values (1, 'Temperature')",
            "insert into DATADESC values (1, 1, 12, null, null, 3)",
        };

        /// <summary>
        /// The file's path, kept for Dispose to delete.
        /// </summary>
        private readonly string _file;

        /// <summary>
        /// Embedded-engine connection string to the file, used by the constructor and by Open; D5
        /// writes it into the application configuration as the "Toolbox 3.x" entry.
        /// </summary>
        public string ConnectionString { get; }

        public Tb3Database()
        {
            // A new Guid in the name gives each instance its own file, so tests do not share or
            // see each other's data.
            _file = Path.Combine(Path.GetTempPath(), "tb3-" + Guid.NewGuid().ToString("N") + ".fdb");
            // The embedded server type runs the engine in-process through the client library, with
            // no Firebird server to connect to.
            ConnectionString = new FbConnectionStringBuilder
            {
                Database = _file,
                ServerType = FbServerType.Embedded,
                // libfbclient2 puts it in the multiarch library folder (/usr/lib/<triplet>/), where the loader finds it by name
                ClientLibrary = "libfbclient.so.2",
                UserID = "SYSDBA",
                Charset = "UTF8",
            }.ToString();
            // Page size 8192 bytes, forced writes off, and an existing file at the path would be
            // overwritten.
            FbConnection.CreateDatabase(ConnectionString, 8192, false, true);
            using (var connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                // Statements run in array order, so every table exists before its rows are
                // inserted; an exception from any one of them ends the constructor.
                foreach (string sql in Script)
                {
                    using (var command = new FbCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>An NPoco database on the file, as the copier would hand it to Tb3Reader.</summary>
        public Database Open() => new Database(ConnectionString, DatabaseType.Firebird, FirebirdClientFactory.Instance);

        public void Dispose()
        {
            // Pooled connections are released first so that none still holds the file open when it
            // is deleted.
            FbConnection.ClearAllPools();
            File.Delete(_file);
        }
    }
}
