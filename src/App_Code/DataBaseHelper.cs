/*
 * Runs SQL text or stored procedures against the database named by the "PHRMS" connection string.
 * getTable fills a new DataTable through a data adapter, and Program.InsUpdDelByStr runs a
 * statement that returns no rows. Each call creates and disposes its own connection, so calls
 * share no state.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;

namespace PHRMS.DAL
{
    public class DataBaseHelper
    {
        public enum COMMAND_TYPE { QUERY, PROCEDURE }

        public DataTable getTable(COMMAND_TYPE type, string query)
        {
            DataTable table = new DataTable();
            using (OracleConnection con = Program.GetConnection())
            using (OracleCommand cmd = new OracleCommand(query, con))
            using (OracleDataAdapter adapter = new OracleDataAdapter(cmd))
            {
                cmd.CommandType = type == COMMAND_TYPE.PROCEDURE ? CommandType.StoredProcedure : CommandType.Text;
                // The connection is not opened by hand here because the data adapter's Fill opens
                // a closed connection itself and closes it again afterwards.
                adapter.Fill(table);
            }
            return table;
        }

        public DataTable getTable(bool isProcedure, string query)
        {
            return getTable(isProcedure ? COMMAND_TYPE.PROCEDURE : COMMAND_TYPE.QUERY, query);
        }
    }

    public static class Program
    {
        public static OracleConnection GetConnection()
        {
            return new OracleConnection(ConfigurationManager.ConnectionStrings["PHRMS"].ConnectionString);
        }

        public static string InsUpdDelByStr(string query)
        {
            try
            {
                using (OracleConnection con = GetConnection())
                using (OracleCommand cmd = new OracleCommand(query, con))
                {
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                // An empty string means success. Any exception is caught and its message returned
                // instead of thrown, so callers must check the result.
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
