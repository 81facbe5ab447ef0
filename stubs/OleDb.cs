// Stand-in for System.Data.OleDb and the Access (Jet) database behind it: Mono's OleDb throws
// NotImplementedException and no Jet engine can be had here. These classes stand in the global
// namespace, so the pages bind to them before the ones of System.Data.OleDb, and hand the pages'
// Access SQL on to SQLite through Mono.Data.Sqlite. Only the members that the site calls.
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

public enum OleDbType { Integer = (int)DbType.Int32, VarChar = (int)DbType.String }

public class OleDbConnection
{
    internal readonly SqliteConnection Sqlite;
    public OleDbConnection(string connectionString) { Sqlite = new SqliteConnection(connectionString); }
    public void Open() { Sqlite.Open(); }
    public void Close() { Sqlite.Close(); }
}

public class OleDbParameter
{
    readonly SqliteParameter sqlite;
    public OleDbParameter(string name, OleDbType type, int size = 0)
    {
        sqlite = new SqliteParameter(name, (DbType)type);
        sqlite.Size = size;
    }
    public static implicit operator SqliteParameter(OleDbParameter parameter) { return parameter.sqlite; }
}

public class OleDbCommand
{
    internal readonly SqliteCommand Sqlite;
    // Access's "select Top N ..." is SQLite's "select ... limit N"; the rest of the SQL is the same.
    public OleDbCommand(string sql, OleDbConnection connection)
    {
        sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        Sqlite = new SqliteCommand(sql, connection.Sqlite);
    }
    public SqliteParameterCollection Parameters { get { return Sqlite.Parameters; } }
    public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Sqlite.ExecuteReader()); }
    public int ExecuteNonQuery() { return Sqlite.ExecuteNonQuery(); }
}

public class OleDbDataReader
{
    readonly SqliteDataReader sqlite;
    internal OleDbDataReader(SqliteDataReader reader) { sqlite = reader; }
    public bool Read() { return sqlite.Read(); }
    public object this[string name] { get { return sqlite[name]; } }
    public void Close() { sqlite.Close(); }
}

public class OleDbDataAdapter
{
    public OleDbDataAdapter(string sql, OleDbConnection connection) { SelectCommand = new OleDbCommand(sql, connection); }
    public OleDbCommand SelectCommand { get; private set; }
    public int Fill(DataSet dataSet, string srcTable = "Table") { return new SqliteDataAdapter(SelectCommand.Sqlite).Fill(dataSet, srcTable); }
}
