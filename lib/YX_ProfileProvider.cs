using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Profile;
using DrabeTra;

/// <summary>Keeps each profile in the site's database: table YX_Profile, one row a user (or anonymous id),
/// its property values (name, value, name, value...) binary-serialized, deflated and Base64-encoded in YX_Data.</summary>
public class YX_ProfileProvider : ProfileProvider
{
    public override string ApplicationName { get; set; }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
    {
        object[] saved = null;
        // The name is the one the profile was initialized with: the member name or the anonymous
        // id.
        string user = (string)context["UserName"];
        object data = string.IsNullOrEmpty(user) ? null : YX_sql.Scalar("select YX_Data from YX_Profile where YX_UserName=@p0", user);
        // With no row (null or DBNull), saved stays null. Data that cannot be decoded is dropped
        // as well, so an unreadable profile starts empty instead of failing the page.
        if (data is string)
            try { saved = (object[])new BinaryFormatter().Deserialize(new DeflateStream(new MemoryStream(Convert.FromBase64String((string)data)), CompressionMode.Decompress)); }
            catch (Exception) { }
        SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
        foreach (SettingsProperty p in properties)
        {
            SettingsPropertyValue v = new SettingsPropertyValue(p);
            // saved holds pairs: the name at an even index, its value right after. If a name
            // appears twice, the last one wins.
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
        // Every value is written, dirty or not, as the name/value pairs that GetPropertyValues
        // reads back.
        foreach (SettingsPropertyValue v in values) { a.Add(v.Name); a.Add(v.PropertyValue); }
        MemoryStream ms = new MemoryStream();
        // Disposing z writes the last deflate block, so ms is read only after the using ends.
        // leaveOpen keeps ms open for that read.
        using (DeflateStream z = new DeflateStream(ms, CompressionMode.Compress, true)) new BinaryFormatter().Serialize(z, a.ToArray());
        // The row is replaced by a delete and then an insert. Between the two statements, the user
        // has no row.
        YX_sql.Exec("delete from YX_Profile where YX_UserName=@p0", user);
        YX_sql.Exec("insert into YX_Profile (YX_UserName,YX_Data) values (@p0,@p1)", user, Convert.ToBase64String(ms.ToArray()));
    }

    public override int DeleteProfiles(string[] usernames)
    {
        foreach (string u in usernames) YX_sql.Exec("delete from YX_Profile where YX_UserName=@p0", u);
        // This is the number of names asked for, not the number of rows deleted.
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
