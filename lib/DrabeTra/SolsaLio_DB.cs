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
        public DataSet Db_ds(string sql, string tableName)
        {
            using (SqlConnection conn = new SqlConnection(YX_sql.ConnectionString()))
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
            object obj = YX_sql.Scalar(sql);
            if (obj == null || obj == DBNull.Value)
            {
                return "0";
            }
            return obj.ToString();
        }

        public void YX_ExecSql(string sql)
        {
            YX_sql.Exec(sql);
        }

        public void YX_Del(string table, int id)
        {
            YX_sql.Exec("delete from [" + table + "] where YX_ID=@p0", id);
        }

        // The site's address, e.g. http://127.0.0.1:8080/
        public string System_Http()
        {
            return Convert.ToString(YX_sql.Scalar("select YX_WebUrl from YX_WebInfo where YX_ID=1"));
        }

        // The site's name.
        public string System_Title()
        {
            return Convert.ToString(YX_sql.Scalar("select YX_WebName from YX_WebInfo where YX_ID=1"));
        }

        // Whether a member of this name exists.
        public static bool RetBoolUser(string userName)
        {
            return Convert.ToInt32(YX_sql.Scalar("select count(*) from YX_UserInfo where YX_User=@p0", userName)) > 0;
        }

        // Whether this member has a shop.
        public static bool RetBoolUserShop(string userName)
        {
            return Convert.ToInt32(YX_sql.Scalar("select count(*) from YX_Shop where YX_SHOPUser=@p0", userName)) > 0;
        }
    }
}
