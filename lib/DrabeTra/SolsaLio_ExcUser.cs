using System;

namespace DrabeTra
{
    public class SolsaLio_ExcUser
    {
        /// <summary>Column column of the table row whose keyColumn equals keyValue; "" when there is none.</summary>
        public static object User_column(string table, string keyValue, string column, string keyColumn)
        {
            object o = YX_sql.Scalar("select " + column + " from " + table + " where " + keyColumn + "=@p0", keyValue);
            return o == null || o == DBNull.Value ? "" : o;
        }
    }
}
