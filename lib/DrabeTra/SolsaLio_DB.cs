using System;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
    /// <summary>
    /// Second database helper: data sets, scalars as text, and the site's address and name
    /// from YX_WebInfo. Each call opens and closes its own connection.
    /// </summary>
    public class SolsaLio_DB
    {
        private static SqlConnection Connection()
        {
            return new SqlConnection(YX_sql.ConnectionString());
        }

        private static object Scalar(SqlCommand cmd)
        {
            using (SqlConnection conn = Connection())
            {
                cmd.Connection = conn;
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public DataSet Db_ds(string sql, string tableName)
        {
            using (SqlConnection conn = Connection())
            {
                SqlDataAdapter da = new SqlDataAdapter(sql, conn);
                DataSet ds = new DataSet();
                da.Fill(ds, tableName);
                return ds;
            }
        }

        // The first column of the first row as text; "0" when there is none.
        public static string Retint(string sql)
        {
            object obj = Scalar(new SqlCommand(sql));
            if (obj == null || obj == DBNull.Value)
            {
                return "0";
            }
            return obj.ToString();
        }

        public void YX_ExecSql(string sql)
        {
            using (SqlConnection conn = Connection())
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void YX_Del(string table, int id)
        {
            using (SqlConnection conn = Connection())
            {
                SqlCommand cmd = new SqlCommand("delete from [" + table + "] where YX_ID=@YX_ID", conn);
                cmd.Parameters.Add("@YX_ID", SqlDbType.Int).Value = id;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        // The site's address, e.g. http://127.0.0.1:8080/
        public string System_Http()
        {
            return Convert.ToString(Scalar(new SqlCommand("select YX_WebUrl from YX_WebInfo where YX_ID=1")));
        }

        // The site's name.
        public string System_Title()
        {
            return Convert.ToString(Scalar(new SqlCommand("select YX_WebName from YX_WebInfo where YX_ID=1")));
        }

        // Whether a member of this name exists.
        public static bool RetBoolUser(string userName)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from YX_UserInfo where YX_User=@YX_User");
            cmd.Parameters.Add("@YX_User", SqlDbType.VarChar, 50).Value = (object)userName ?? DBNull.Value;
            return Convert.ToInt32(Scalar(cmd)) > 0;
        }

        // Whether this member has a shop.
        public static bool RetBoolUserShop(string userName)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from YX_Shop where YX_SHOPUser=@YX_SHOPUser");
            cmd.Parameters.Add("@YX_SHOPUser", SqlDbType.VarChar, 50).Value = (object)userName ?? DBNull.Value;
            return Convert.ToInt32(Scalar(cmd)) > 0;
        }
    }
}
