using System;
using System.Configuration;
using Npgsql;

namespace Toolbox.Tests
{
    /// <summary>
    /// A fresh PostgreSQL database on the server .ci/run starts (connection string in TOOLBOX_TEST_POSTGRES), dropped again
    /// on Dispose.
    /// </summary>
    internal sealed class PostgresDatabase : IDisposable
    {
        public const string Variable = "TOOLBOX_TEST_POSTGRES";

        /// <summary>The tests that write the application configuration, run one after the other.</summary>
        public const string Configuration = "The copier's configuration";

        private readonly string _server;
        /// <summary>
        /// A random name per instance, so parallel tests never share a database; the "N" form is
        /// only hex digits, so it needs no quoting in SQL.
        /// </summary>
        private readonly string _name = "tb_" + Guid.NewGuid().ToString("N");

        public PostgresDatabase()
        {
            _server = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(_server))
                throw new InvalidOperationException(Variable + " is not set: the PostgreSQL tests need a server (.ci/run starts one and sets it).");
            // Runs on the server connection string, since the new database does not exist yet.
            Execute("create database " + _name);
            ConnectionString = new NpgsqlConnectionStringBuilder(_server) { Database = _name }.ConnectionString;
        }

        public string ConnectionString { get; }

        /// <summary>
        /// Makes this database the one the copier's start-up reads from the application configuration
        /// (appSetting destinationDBConnStringName naming a connection string).
        /// </summary>
        public void UseAsDestination(string connectionStringName) => Configure(connectionStringName, ConnectionString, "Npgsql", true);

        /// <summary>Puts a connection string into the application configuration the copier reads, as the destination or not.</summary>
        public static void Configure(string name, string connectionString, string providerName, bool destination = false)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (destination)
            {
                // Removed first so the setting holds only this name.
                config.AppSettings.Settings.Remove("destinationDBConnStringName");
                config.AppSettings.Settings.Add("destinationDBConnStringName", name);
            }
            // Removed first so a connection string already under this name is replaced.
            config.ConnectionStrings.ConnectionStrings.Remove(name);
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(name, connectionString, providerName));
            config.Save(ConfigurationSaveMode.Modified);
            // Makes ConfigurationManager in this process reread the saved file rather than its
            // cached sections.
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public void Dispose()
        {
            // Pooled connections to this database would block the drop; "with (force)" ends any
            // sessions still open.
            NpgsqlConnection.ClearAllPools();
            Execute("drop database if exists " + _name + " with (force)");
        }

        private void Execute(string sql)
        {
            using (var connection = new NpgsqlConnection(_server))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }
    }
}
