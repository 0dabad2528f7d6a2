/*
 * Checks that ConnectionManager exposes the shipped connection configuration, and that edits saved
 * through ConnectionConfigManager's Configuration are written to the file and seen by the next
 * ConnectionManager.Intance() call. The second test rewrites Config/connection.config on disk and
 * puts the shipped text back in its finally block. Test parallelization is disabled for the
 * assembly so that no other test reads the file while it is edited.
 */
using System;
using System.Configuration;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXDENIA.DAL.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ReadsTheShippedConnections()
        {
            ConnectionManager manager = ConnectionManager.Intance();
            IConnectionInfo connection = manager.DefaultConnection(ConnectionType.DataCenter);

            Assert.Equal("localhost", connection.Host);
            Assert.Equal("5432", connection.Port);
            Assert.Equal("Backend#2026", connection.Password);
            Assert.Equal("postgresql", connection.DataAccess);
            Assert.Equal("LOCALHOST:5432:DATACENTER:BACKEND", connection.Key);
            Assert.Equal("datacenter", manager.GetConnection("C002", ConnectionType.DataCenter).Database);
            // GetConnection returns null when the cinema has no connection of the requested type.
            Assert.Null(manager.GetConnection("C001", ConnectionType.Ticket));
            Assert.False(manager.Config.Cinemas["C002"].Visible);
            // The data access settings map a provider name to the assembly that implements it.
            Assert.Equal("IXDENIA.DAL.PostgreSQL.dll", ConnectionConfigManager.GetDataAccessConfig().Settings["postgresql"].Value);
        }

        [Fact]
        public void SavesEditedConnectionsWithTheirPasswordEncrypted()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Config/connection.config");
            string shipped = File.ReadAllText(path);
            try
            {
                Configuration configuration = ConnectionConfigManager.GetConfiguration();
                ConnectionConfig config = (ConnectionConfig)configuration.GetSection("connections");
                CinemaInfo cinema = new CinemaInfo { Id = "C003", Code = "0003", Name = "Three", CardLinkFlag = "0", VoucherLinkFlag = "0", Visible = true };
                cinema.Connections.Add(new ConnectionInfo { Type = ConnectionType.Ticket, Host = "db3", Port = "5433", Database = "Tk", User = "sa", Password = "clear pw", DataAccess = "postgresql" });
                config.Cinemas.Add(cinema);
                config.Cinemas.Remove("C002");
                configuration.Save();

                Assert.DoesNotContain("clear pw", File.ReadAllText(path));
                ConnectionManager manager = ConnectionManager.Intance();
                Assert.Equal("clear pw", manager.GetConnection("C003", ConnectionType.Ticket).Password);
                Assert.Equal("DB3:5433:TK:SA", manager.GetConnection("C003", ConnectionType.Ticket).Key);
                Assert.Null(manager.Config.Cinemas["C002"]);

                configuration = ConnectionConfigManager.GetConfiguration();
                ((ConnectionConfig)configuration.GetSection("connections")).Cinemas["C003"].Connections.Remove("Ticket");
                configuration.Save();

                Assert.Null(ConnectionManager.Intance().GetConnection("C003", ConnectionType.Ticket));
            }
            finally
            {
                // Restores the shipped file even if an assertion fails, so other tests still read
                // the shipped connections.
                File.WriteAllText(path, shipped);
            }
        }
    }
}
