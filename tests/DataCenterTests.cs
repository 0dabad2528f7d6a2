/*
 * Integration tests run against the data center database through the IDataAccess built by
 * DataAccessFixture, which xUnit shares across all tests in the class. They cover provider
 * creation, system queries, replacing a location's master data inside transactions, DSN lookup,
 * and adding, reading, updating and deleting shows. Committed rows stay in the database, so show
 * ids come from the database sequence and each show test uses its own location codes. Several
 * checks count the rows affected by each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;
using Xunit;

namespace IXDENIA.DAL.Tests
{
    public class DataCenterTests : IClassFixture<DataAccessFixture>
    {
        private readonly DataAccessFixture fixture;
        private readonly IDataAccess dataAccess;

        public DataCenterTests(DataAccessFixture fixture)
        {
            this.fixture = fixture;
            dataAccess = fixture.DataAccess;
        }

        [Fact]
        public void CreatesTheProviderDataAccessThatReachesTheDatabase()
        {
            // The factory loads the provider type from the assembly mapped to the connection's
            // DataAccess name.
            Assert.Equal("IXDENIA.DAL.PostgreSQL.DataAccess", dataAccess.GetType().FullName);
            using (DbConnection conn = dataAccess.CreateConnection())
            {
                conn.Open();
                Assert.Equal("datacenter", conn.Database);
            }

            ConnectionInfo unknown = new ConnectionInfo { DataAccess = "oracle" };
            // A provider name with no data access setting makes Create throw a
            // ConfigurationErrorsException. A null logger is passed here.
            Assert.Throws<ConfigurationErrorsException>(() => DataAccessFactory.Create(null, unknown));
        }

        [Fact]
        public void ReadsSystemData()
        {
            IGlobalSysDAL sys = dataAccess.GlobalSysDAL;
            Assert.Equal("1.0.0", sys.GetDatabaseVersion(fixture.ConnectionString).Version);
            // The database clock is expected to be within one minute of the local clock.
            Assert.InRange(sys.GetSystemTime(fixture.ConnectionString), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            using (DbConnection conn = dataAccess.CreateConnection())
            {
                conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    // The transaction overload reads the time on that transaction's connection.
                    Assert.Equal(DateTime.Today, sys.GetSystemTime(trans).Date);
                }
            }

            decimal first = sys.GetSequence(fixture.ConnectionString, dataAccess.ShowDAL.SEQ_DA_SHO_ID_SEQ);
            // The sequence can be named by the ShowDAL property or by the literal name. Two
            // consecutive draws differ by exactly one, which holds only if nothing else draws from
            // the sequence in between.
            Assert.Equal(first + 1, sys.GetSequence(fixture.ConnectionString, "SEQ_DA_SHO_ID_SEQ"));
        }

        [Fact]
        public void ReplacesACinemasMasterDataInOneTransaction()
        {
            using (DbConnection conn = dataAccess.CreateConnection())
            {
                conn.Open();
                foreach (string location in new[] { "M1", "M2" })
                {
                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        // Each location must start empty. One Insert adds four rows: a hall, an
                        // ibt, a section and a setting.
                        Assert.Equal(0, Delete(trans, location));
                        Assert.Equal(4, Insert(trans, location, "1"));
                        trans.Commit();
                    }
                }
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    Assert.Equal(4, Delete(trans, "M1"));
                    // Replacing M1 inside one transaction deletes its four rows, then inserts
                    // codes 2 and 3, adding 4 + 4 = 8 rows.
                    Assert.Equal(8, Insert(trans, "M1", "2") + Insert(trans, "M1", "3"));
                    trans.Commit();
                }
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    Assert.Equal(8, Delete(trans, "M1"));
                    // M2 still has its four rows, so the M1 deletes affected only M1. The
                    // transaction is disposed without Commit, so these deletes are rolled back.
                    Assert.Equal(4, Delete(trans, "M2"));
                }
            }
        }

        /// <summary>
        /// Sums the rows deleted for a location across the four tables. Sections are removed
        /// through ShowDAL.DeleteSections.
        /// </summary>
        private int Delete(DbTransaction trans, string location)
        {
            return dataAccess.HallDAL.DeleteHall(trans, location) + dataAccess.IbtDAL.DeleteIbt(trans, location)
                + dataAccess.ShowDAL.DeleteSections(trans, location) + dataAccess.SettingDAL.DeleteSetting(trans, location);
        }

        private int Insert(DbTransaction trans, string location, string code)
        {
            // Each of the four inserts is expected to return 1, so a successful call returns 4.
            return dataAccess.HallDAL.InsertHall(trans, new HallModel { LocationCd = location, HallCd = code, HallName = "Hall " + code })
                + dataAccess.IbtDAL.InsertIbt(trans, new IbtModel { LocationCd = location, IbtCd = code, IbtName = "Adult" })
                + dataAccess.SectionDAL.InsertSection(trans, new SectionModel { LocationCd = location, HallCd = code, SectionCd = "A", SectionName = "Front" })
                + dataAccess.SettingDAL.InsertSetting(trans, new SettingModel { LocationCd = location, SettingCd = code, SettingValue = "on" });
        }

        [Fact]
        public void LooksUpADsnByCinemaLinkId()
        {
            // The values bind to $1 to $6 in order through the fixture's positional parameters.
            fixture.Sql("INSERT INTO sdk_dsn VALUES ($1, $2, $3, $4, $5, $6)", "LINK1", "db1", "5432", "cinema", "sa", "secret");
            SDKDsn dsn = dataAccess.SelectDsnDAL.GetBy(fixture.ConnectionString, "LINK1");
            // Joining the fields lets one assertion compare all five columns of the row.
            Assert.Equal("db1:5432:cinema:sa:secret", String.Join(":", dsn.Host, dsn.Port, dsn.Database, dsn.User, dsn.Password));
            // An unknown link id returns null rather than throwing.
            Assert.Null(dataAccess.SelectDsnDAL.GetBy(fixture.ConnectionString, "NONE"));
        }

        [Fact]
        public void ManagesShowsWithTheirPricesAndDetails()
        {
            IShowDAL shows = dataAccess.ShowDAL;
            string conn = fixture.ConnectionString;
            string id1 = NextShowId(), id2 = NextShowId();
            DateTime today = DateTime.Today;
            shows.AddShow(conn, new List<ShowModel> { Show(id1, "S1", "R1", 1, today), Show(id2, "S1", "R2", 2, today) });
            shows.AddMarkPrice(conn, new List<MarketPriceModel> { new MarketPriceModel { ShowId = id1, Price = 80m }, new MarketPriceModel { ShowId = id2, Price = 60m } });
            shows.AddShowDetailIbt(conn, new List<ShowDetailIbtModel> { new ShowDetailIbtModel { ShowId = id1, IbtCd = "A", Price = 50m }, new ShowDetailIbtModel { ShowId = id1, IbtCd = "B", Price = 40m }, new ShowDetailIbtModel { ShowId = id2, IbtCd = "A", Price = 30m } });

            // The last two arguments filter by update level and operation date, and null means no
            // filter. Level 1 with today matches, while level 2 or yesterday's date returns
            // nothing.
            ShowModel read = Assert.Single(shows.GetShowByRefSeqNo(conn, "S1", "R1", null, null));
            // The Show helper sets the start time to ten o'clock on the operation date.
            Assert.Equal(id1 + ":F1:1:" + today.AddHours(10), read.ShowId + ":" + read.FilmCd + ":" + read.UpdateLevel + ":" + read.StartTime);
            Assert.Single(shows.GetShowByRefSeqNo(conn, "S1", "R1", 1, today));
            Assert.Empty(shows.GetShowByRefSeqNo(conn, "S1", "R1", 2, null));
            Assert.Empty(shows.GetShowByRefSeqNo(conn, "S1", "R1", null, today.AddDays(-1)));
            Assert.Empty(shows.GetShowByRefSeqNo(conn, "S2", "R1", null, null));
            // R9 does not exist, so only R1 and R2 come back.
            Assert.Equal(2, shows.GetShowByRefSeqNoList(conn, "S1", new List<string> { "R1", "R2", "R9" }, null, null).Count);
            // Returns the highest update level among the location's shows on that date: 2 from R2
            // today, and 0 when there are none tomorrow.
            Assert.Equal(2, shows.GetMaxUpdateLevel(conn, "S1", today));
            Assert.Equal(0, shows.GetMaxUpdateLevel(conn, "S1", today.AddDays(1)));

            // The show is found by its ref seq no, and both the film and the update level are
            // changed.
            InTransaction(trans => Assert.Equal(1, shows.UpdateShow(trans, Show(id1, "S1", "R1", 3, today, "F9"), "R1")));
            read = shows.GetShowByRefSeqNo(conn, "S1", "R1", null, null)[0];
            Assert.Equal("F9:3", read.FilmCd + ":" + read.UpdateLevel);

            InTransaction(trans =>
            {
                Assert.Equal(1, shows.DeleteShow(trans, "R2"));
                Assert.Equal(1, shows.DeleteMarkPrice(trans, id2));
                Assert.Equal(1, shows.DeleteShowDetailIbt(trans, id2));
                // Delete removes the R1 show together with its rows: one show, one market price
                // and two ibt details (A and B), which is 4 rows.
                Assert.Equal(4, shows.Delete(trans, "R1"));
            });
            Assert.Empty(shows.GetShowByRefSeqNoList(conn, "S1", new List<string> { "R1", "R2" }, null, null));
        }

        [Fact]
        public void DeletesOutOfDateShowsOnly()
        {
            IShowDAL shows = dataAccess.ShowDAL;
            InTransaction(trans =>
            {
                shows.AddShow(trans, Show(NextShowId(), "S3", "OLD", 1, DateTime.Today.AddDays(-8)));
                shows.AddShow(trans, Show(NextShowId(), "S3", "NEW", 1, DateTime.Today.AddDays(-7)));
                shows.AddShow(trans, Show(NextShowId(), "S4", "OLD", 1, DateTime.Today.AddDays(-8)));
                // With 7 days, only the S3 show dated 8 days ago is deleted. The show dated 7 days
                // ago stays, and the S4 show is untouched because it belongs to another location.
                Assert.Equal(1, shows.DeleteOutDateShow(trans, "S3", 7));
            });
            Assert.Equal("NEW", Assert.Single(shows.GetShowByRefSeqNoList(fixture.ConnectionString, "S3", new List<string> { "OLD", "NEW" }, null, null)).RefSeqNo);
            Assert.Single(shows.GetShowByRefSeqNo(fixture.ConnectionString, "S4", "OLD", null, null));
        }

        /// <summary>
        /// Drawing ids from the database sequence keeps show ids unique across tests and runs,
        /// since committed rows are not removed.
        /// </summary>
        private string NextShowId()
        {
            return dataAccess.GlobalSysDAL.GetSequence(fixture.ConnectionString, dataAccess.ShowDAL.SEQ_DA_SHO_ID_SEQ).ToString();
        }

        private static ShowModel Show(string id, string location, string refSeqNo, int level, DateTime date, string film = "F1")
        {
            return new ShowModel { ShowId = id, LocationCd = location, RefSeqNo = refSeqNo, HallCd = "1", FilmCd = film, UpdateLevel = level, OperationDate = date, StartTime = date.AddHours(10) };
        }

        /// <summary>
        /// Opens a separate connection and commits only if the work returns normally. A failed
        /// assertion inside disposes the transaction uncommitted, so its changes are rolled back.
        /// </summary>
        private void InTransaction(Action<DbTransaction> work)
        {
            using (DbConnection conn = dataAccess.CreateConnection())
            {
                conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    work(trans);
                    trans.Commit();
                }
            }
        }
    }
}
