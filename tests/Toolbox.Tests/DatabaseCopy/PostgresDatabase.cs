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

        /// <summary>
        /// The test collection of the classes that make their database the copier's destination (one application
        /// configuration for all), so that they do not run at once.
        /// </summary>
        public const string Collection = "PostgreSQL destination";

        private readonly string _server;
        private readonly string _name = "tb_" + Guid.NewGuid().ToString("N");

        public PostgresDatabase()
        {
            _server = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(_server))
                throw new InvalidOperationException(Variable + " is not set: the PostgreSQL tests need a server (.ci/run starts one and sets it).");
            Execute("create database " + _name);
            ConnectionString = new NpgsqlConnectionStringBuilder(_server) { Database = _name }.ConnectionString;
        }

        public string ConnectionString { get; }

        /// <summary>
        /// Makes this database the one the copier's start-up reads from the application configuration
        /// (appSetting destinationDBConnStringName naming a connection string).
        /// </summary>
        public void UseAsDestination(string connectionStringName)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("destinationDBConnStringName");
            config.AppSettings.Settings.Add("destinationDBConnStringName", connectionStringName);
            config.ConnectionStrings.ConnectionStrings.Remove(connectionStringName);
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(connectionStringName, ConnectionString, "Npgsql"));
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public void Dispose()
        {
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
