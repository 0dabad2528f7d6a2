/*
 * Runs the library end to end against the configured data center and a local SQLite file. It takes
 * the default cinema and data-center connection from ConnectionManager, builds an IDataAccess and
 * prints the database version and server time. It then inserts one show numbered from a sequence
 * and reads it back by its reference number. Finally it creates a fresh password-keyed SQLite
 * file, adds a token and reads it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IXDENIA.Models.Base;
using log4net;

namespace IXDENIA.DAL.Example
{
    /// <summary>
    /// 示例: uses the library as a back end would, on the shipped Config/connection.config.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            ConnectionManager manager = ConnectionManager.Intance();
            CinemaInfo cinema = manager.Config.Cinemas[manager.Config.DefaultCinema];
            IConnectionInfo connection = manager.DefaultConnection(ConnectionType.DataCenter);
            Console.WriteLine("Default cinema: {0} {1}, connection {2}", cinema.Code, cinema.Name, connection.Key);

            IDataAccess dataAccess = DataAccessFactory.Create(LogManager.GetLogger(typeof(Program)), connection);
            string conn = dataAccess.CreateString();
            Console.WriteLine("Database version: {0}", dataAccess.GlobalSysDAL.GetDatabaseVersion(conn).Version);
            Console.WriteLine("Server time: {0:yyyy-MM-dd HH:mm:ss}", dataAccess.GlobalSysDAL.GetSystemTime(conn));

            // The sequence value serves as ShowId and, with a prefix, as RefSeqNo, so each run
            // writes a new show.
            string showId = dataAccess.GlobalSysDAL.GetSequence(conn, dataAccess.ShowDAL.SEQ_DA_SHO_ID_SEQ).ToString();
            ShowModel show = new ShowModel { ShowId = showId, LocationCd = cinema.Code, RefSeqNo = "REF" + showId, HallCd = "1", FilmCd = "F001", UpdateLevel = 1, OperationDate = DateTime.Today, StartTime = DateTime.Today.AddHours(19) };
            dataAccess.ShowDAL.AddShow(conn, new List<ShowModel> { show });
            // Passing null for both filters leaves out the update-level and date conditions.
            foreach (ShowModel read in dataAccess.ShowDAL.GetShowByRefSeqNo(conn, show.LocationCd, show.RefSeqNo, null, null))
            {
                Console.WriteLine("Show {0} ({1}): cinema {2}, hall {3}, film {4}, starts {5:yyyy-MM-dd HH:mm}", read.ShowId, read.RefSeqNo, read.LocationCd, read.HallCd, read.FilmCd, read.StartTime);
            }

            string dbFile = Path.Combine(AppContext.BaseDirectory, "cinema.db");
            // File.Delete does not throw when the file is absent, so the first run works too.
            File.Delete(dbFile);
            dataAccess.SQLiteManager.Create(dbFile, "example");
            // The password must match the one given to Create, or the first read of the file
            // fails.
            string local = "Data Source=" + dbFile + ";Password=example";
            dataAccess.SQLiteManager.CreateToken(local);
            dataAccess.TokenDAL.AddToken(local, "KEY1", "B001", "O001", "LOCK", "TOKEN-1", "U001", DateTime.Now.AddMinutes(30));
            // Found because OverTime lies thirty minutes ahead and the function code matches;
            // otherwise token would be null.
            TokenModel token = dataAccess.TokenDAL.GetToken(local, "KEY1", "LOCK");
            Console.WriteLine("Token {0} of key {1}: booking {2}, order {3}, until {4:yyyy-MM-dd HH:mm:ss}", token.Token, token.Key, token.BookingId, token.OrderNo, token.OverTime);
        }
    }
}
