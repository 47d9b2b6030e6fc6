using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
    /// <summary>
    /// Database helper of the site. <c>con</c> is the page's own connection: Open/Close work on it
    /// and Re_dr reads through it. The scalar and non-query helpers run on a connection of their
    /// own, so they can be called while a reader is still open on <c>con</c>.
    /// </summary>
    public class YX_sql
    {
        public SqlConnection con;

        /// <summary>
        /// One stored-procedure parameter: name, type, size, direction and value.
        /// </summary>
        public struct YX_ProceducreParameter
        {
            public string L_strPName;
            public SqlDbType L_dbtPType;
            public int L_iPSize;
            public ParameterDirection L_pdDirection;
            public object L_obPValue;
        }

        public YX_sql()
        {
            // Created but not opened. Open, or the first reader, opens it.
            con = new SqlConnection(ConnectionString());
        }

        internal static string ConnectionString()
        {
            // The connection string is read from appSettings under the key YXPath.
            return ConfigurationManager.AppSettings["YXPath"];
        }

        #region data access (each call on a connection of its own; values go as @p0, @p1, ...)
        private static SqlCommand Command(string sql, SqlConnection con, object[] args)
        {
            SqlCommand cmd = new SqlCommand(sql, con);
            // Parameters are named by position. Null becomes DBNull, since a parameter whose value
            // is null counts as not supplied.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        internal static DataTable Table(string sql, params object[] args)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString()))
            {
                DataTable t = new DataTable();
                // Fill opens and closes the connection itself.
                new SqlDataAdapter(Command(sql, con, args)).Fill(t);
                return t;
            }
        }

        internal static object Scalar(string sql, params object[] args)
        {
            DataTable t = Table(sql, args);
            // null means no row. DBNull means the first value is NULL, so callers check both.
            return t.Rows.Count > 0 ? t.Rows[0][0] : null;
        }

        internal static void Exec(string sql, params object[] args)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString()))
            {
                SqlCommand cmd = Command(sql, con, args);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        public void Open()
        {
            // Only a closed connection is opened, so repeated calls do nothing.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
        }

        public void Close()
        {
            if (con.State != ConnectionState.Closed)
            {
                con.Close();
            }
        }

        public void Dispose()
        {
            con.Dispose();
        }

        // A reader on con. When the caller did not open con, closing the reader closes it again.
        private SqlDataReader Reader(SqlCommand cmd)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            // A connection the caller opened stays open after this reader closes.
            return cmd.ExecuteReader();
        }

        public SqlDataReader Re_dr(string sql)
        {
            // The text runs as given, with no parameters.
            SqlCommand cmd = new SqlCommand(sql, con);
            return Reader(cmd);
        }

        /// <summary>A reader on con whose values go as @p0, @p1, ...</summary>
        public SqlDataReader Re_dr(string sql, params object[] args)
        {
            return Reader(Command(sql, con, args));
        }

        public SqlDataReader Re_dr(int id, string table)
        {
            SqlCommand cmd = new SqlCommand("select * from [" + table + "] where YX_ID=@YX_ID", con);
            // Typed as int. The table name is put in brackets as given.
            cmd.Parameters.Add("@YX_ID", SqlDbType.Int).Value = id;
            return Reader(cmd);
        }

        public object YX_GetObj(string sql)
        {
            return Scalar(sql);
        }

        public int YX_Execint(string sql)
        {
            object obj = YX_GetObj(sql);
            // No row and NULL both give 0.
            if (obj == null || obj == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }

        public void YX_ExecSql(string sql)
        {
            Exec(sql);
        }

        public void Executesql(string sql)
        {
            YX_ExecSql(sql);
        }

        private static SqlCommand ProcCommand(string name, YX_ProceducreParameter[] parms, SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand(name, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (YX_ProceducreParameter p in parms)
            {
                SqlParameter sp = new SqlParameter(p.L_strPName, p.L_dbtPType, p.L_iPSize);
                sp.Direction = p.L_pdDirection;
                // A null value is sent as DBNull.
                sp.Value = p.L_obPValue == null ? DBNull.Value : p.L_obPValue;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        public void YX_PROCEDURE_NonQuery(string name, YX_ProceducreParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString()))
            {
                SqlCommand cmd = ProcCommand(name, parms, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public DataSet YX_PROCEDURE_DataSet(string name, YX_ProceducreParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString()))
            {
                SqlDataAdapter da = new SqlDataAdapter(ProcCommand(name, parms, conn));
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// The reader runs on con under the same close rule as Re_dr. Output parameters are filled
        /// only once the reader is closed.
        /// </summary>
        public SqlDataReader YX_PROCEDURE_DataReader(string name, YX_ProceducreParameter[] parms)
        {
            return Reader(ProcCommand(name, parms, con));
        }
    }
}
