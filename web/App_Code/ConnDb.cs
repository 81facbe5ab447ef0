/*
 * Builds the database connection from the DttDb connection string; it returns the connection
 * unopened, and the caller opens and disposes it.
 */
using System;
using System.Configuration;
using System.Data.OleDb;

public class ConnDb
{
    public static OleDbConnection CreateConnection()
    {
        return new OleDbConnection(ConfigurationManager.ConnectionStrings["DttDb"].ConnectionString);
    }
}
