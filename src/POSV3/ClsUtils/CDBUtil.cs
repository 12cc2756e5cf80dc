/*
 * Builds a MySQL connection from the web application's appSettings, and fills a DataTable from a
 * SQL query run on a connection the caller supplies, such as the one EstablishConnection returns.
 */
namespace ClsUtils
{
    using MySql.Data.MySqlClient;
    using System;
    using System.Data;
    using System.Web.Configuration;

    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = WebConfigurationManager.AppSettings["DBHost"];
            // A missing DBPort key converts to port 0, and a value that is not a number throws a
            // FormatException here.
            builder.Port = Convert.ToUInt32(WebConfigurationManager.AppSettings["DBPort"]);
            builder.Database = WebConfigurationManager.AppSettings["DBServer"];
            builder.UserID = WebConfigurationManager.AppSettings["DBUser"];
            builder.Password = WebConfigurationManager.AppSettings["DBPassword"];
            builder.CharacterSet = "utf8";
            return new MySqlConnection(builder.ConnectionString);
        }

        public DataTable List(string sql, MySqlConnection conn)
        {
            DataTable table = new DataTable();
            // The adapter opens the connection if it is closed and closes it again after filling.
            new MySqlDataAdapter(sql, conn).Fill(table);
            return table;
        }
    }
}
