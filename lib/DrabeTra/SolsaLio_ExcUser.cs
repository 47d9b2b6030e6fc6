using System;
using System.Configuration;
using System.Data.SqlClient;

namespace DrabeTra
{
    public class SolsaLio_ExcUser
    {
        /// <summary>Column column of the table row whose keyColumn equals keyValue; "" when there is none.</summary>
        public static object User_column(string table, string keyValue, string column, string keyColumn)
        {
            using (SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]))
            using (SqlCommand cmd = new SqlCommand("select " + column + " from " + table + " where " + keyColumn + "=@v", con))
            {
                cmd.Parameters.AddWithValue("@v", (object)keyValue ?? DBNull.Value);
                con.Open();
                object o = cmd.ExecuteScalar();
                return o == null || o == DBNull.Value ? "" : o;
            }
        }
    }
}
