using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Profile;

/// <summary>Keeps each profile in the site's database: table YX_Profile, one row a user (or anonymous id),
/// its property values (name, value, name, value...) binary-serialized, deflated and Base64-encoded in YX_Data.</summary>
public class YX_ProfileProvider : ProfileProvider
{
    public override string ApplicationName { get; set; }

    static SqlCommand Cmd(SqlConnection con, string sql, string user)
    {
        SqlCommand cmd = new SqlCommand(sql, con);
        cmd.Parameters.Add("@u", SqlDbType.NVarChar, 256).Value = user;
        return cmd;
    }

    static SqlConnection Open()
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]);
        con.Open();
        return con;
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
    {
        object[] saved = null;
        string user = (string)context["UserName"];
        if (!string.IsNullOrEmpty(user))
            using (SqlConnection con = Open())
            {
                object data = Cmd(con, "select YX_Data from YX_Profile where YX_UserName=@u", user).ExecuteScalar();
                if (data is string)
                    try { saved = (object[])new BinaryFormatter().Deserialize(new DeflateStream(new MemoryStream(Convert.FromBase64String((string)data)), CompressionMode.Decompress)); }
                    catch (Exception) { }
            }
        SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
        foreach (SettingsProperty p in properties)
        {
            SettingsPropertyValue v = new SettingsPropertyValue(p);
            for (int i = 0; saved != null && i < saved.Length; i += 2)
                if ((string)saved[i] == p.Name) { v.PropertyValue = saved[i + 1]; v.IsDirty = false; }
            values.Add(v);
        }
        return values;
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
    {
        string user = (string)context["UserName"];
        if (string.IsNullOrEmpty(user)) return;
        List<object> a = new List<object>();
        foreach (SettingsPropertyValue v in values) { a.Add(v.Name); a.Add(v.PropertyValue); }
        MemoryStream ms = new MemoryStream();
        using (DeflateStream z = new DeflateStream(ms, CompressionMode.Compress, true)) new BinaryFormatter().Serialize(z, a.ToArray());
        using (SqlConnection con = Open())
        {
            Cmd(con, "delete from YX_Profile where YX_UserName=@u", user).ExecuteNonQuery();
            SqlCommand ins = Cmd(con, "insert into YX_Profile (YX_UserName,YX_Data) values (@u,@d)", user);
            ins.Parameters.Add("@d", SqlDbType.NText).Value = Convert.ToBase64String(ms.ToArray());
            ins.ExecuteNonQuery();
        }
    }

    public override int DeleteProfiles(string[] usernames)
    {
        using (SqlConnection con = Open())
            foreach (string u in usernames) Cmd(con, "delete from YX_Profile where YX_UserName=@u", u).ExecuteNonQuery();
        return usernames.Length;
    }

    // Listing and clean-up of profiles: nothing in the site asks for them.
    public override int DeleteProfiles(ProfileInfoCollection p) { throw new NotSupportedException(); }
    public override int DeleteInactiveProfiles(ProfileAuthenticationOption a, DateTime d) { throw new NotSupportedException(); }
    public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption a, DateTime d) { throw new NotSupportedException(); }
    public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption a, int i, int s, out int t) { throw new NotSupportedException(); }
    public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption a, DateTime d, int i, int s, out int t) { throw new NotSupportedException(); }
    public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption a, string n, int i, int s, out int t) { throw new NotSupportedException(); }
    public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption a, string n, DateTime d, int i, int s, out int t) { throw new NotSupportedException(); }
}
