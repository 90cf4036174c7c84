/*
 * Keeps one shared SQLite connection to RunInfo.db in the work directory and sets or reads the
 * Attached flag in table RunInfo; InitializeRunInfoCN must succeed before either flag method
 * works.
 */
using Mono.Data.Sqlite;
using System;
using System.IO;

namespace AOLUtils
{
    public static class RunInfoDBUtils
    {
        public static SqliteConnection RunInfoCN;

        public static string InitializeRunInfoCN()
        {
            try
            {
                RunInfoCN = new SqliteConnection("Data Source=" + Path.Combine(AppContentBase.AOLSysWorkDir, FileNames.RunInfoDB));
                RunInfoCN.Open();
                // An empty string means success; on failure the exception message is returned
                // instead.
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static string SetRunInfoDBAttachedFlag()
        {
            try
            {
                // Updates every row; with an empty table nothing changes and no error is reported.
                new SqliteCommand("UPDATE RunInfo SET Attached = 1", RunInfoCN).ExecuteNonQuery();
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static long GetRunInfoDBAttachedFlag()
        {
            // The first row's value comes back boxed as Int64; an empty table or NULL value makes
            // this cast throw, uncaught here.
            return (long)new SqliteCommand("SELECT Attached FROM RunInfo", RunInfoCN).ExecuteScalar();
        }
    }
}
