using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace DrabeTra
{
    /// <summary>The captcha: a PNG of four digits, whose text goes into Session["CheckCode"] for the logins to compare.</summary>
    public class CreateImage
    {
        public static void DrawImage()
        {
            HttpContext ctx = HttpContext.Current;
            Random rnd = new Random();
            // The upper bound of Next is exclusive, so the code is always four digits, 1000 to
            // 9999.
            string code = rnd.Next(1000, 10000).ToString();
            // The session gets the code before drawing, so the value the logins compare is the one
            // the image shows.
            ctx.Session["CheckCode"] = code;
            byte[] png;
            using (Bitmap bmp = new Bitmap(60, 22))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                // Eight silver lines at random points inside the 60×22 bitmap.
                for (int i = 0; i < 8; i++) g.DrawLine(Pens.Silver, rnd.Next(60), rnd.Next(22), rnd.Next(60), rnd.Next(22));
                g.DrawString(code, font, Brushes.DarkBlue, 5, 2);
                bmp.Save(ms, ImageFormat.Png);
                // The PNG is copied out while the bitmap and stream are still open. They are
                // disposed before the response is written.
                png = ms.ToArray();
            }
            ctx.Response.ClearContent();
            ctx.Response.ContentType = "image/png";
            ctx.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            ctx.Response.BinaryWrite(png);
            // Ending the response keeps anything the page writes later out of the image bytes.
            ctx.Response.End();
        }
    }
}
