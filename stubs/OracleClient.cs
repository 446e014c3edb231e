// Stand-in for System.Data.OracleClient (Oracle's client can't be had here): only the members
// PHRMS.DAL calls, handing each statement to MariaDB in ORACLE mode through MySqlConnector.
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public class OracleConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;
        public OracleConnection(string connectionString) { Inner = new MySqlConnection(connectionString); }
        public void Open() { Inner.Open(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class OracleCommand : IDisposable
    {
        internal readonly MySqlCommand Inner;
        public OracleCommand(string commandText, OracleConnection connection)
        {
            // MariaDB's TO_CHAR needs a format: Oracle's one-argument to_char(x) is the value itself.
            Inner = new MySqlCommand(Regex.Replace(commandText, @"\bto_char\s*\(\s*(\w+)\s*\)", "$1", RegexOptions.IgnoreCase), connection.Inner);
        }
        public CommandType CommandType { get { return Inner.CommandType; } set { Inner.CommandType = value; } }
        public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class OracleDataAdapter : IDisposable
    {
        readonly MySqlDataAdapter inner;
        public OracleDataAdapter(OracleCommand command) { inner = new MySqlDataAdapter(command.Inner); }
        public int Fill(DataTable table) { return inner.Fill(table); }
        public void Dispose() { inner.Dispose(); }
    }
}
