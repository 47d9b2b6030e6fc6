using System;
using System.Data;

namespace DrabeTra
{
    /// <summary>One product (YX_Product) or buy request (YX_BuyProduct) read into the fields the product pages show.</summary>
    public class SolsaLio_Product
    {
        public string addsj = "", YBMa = "", YXBpic = "", YXPinPai = "", YXProCon = "", YXProductName = "", YXProDw = "", YXProDZ = "", YXProsxid = "", YXProXXCon = "", YXSpic = "";
        public int YXClass, YXKcNum, YXProbx, YXProcs, YXProgmfs, YXProhp, YXProjyfs, YXProsf, YXproskin, YXProyb, YXProyfdyf, YXProyxq, YXUserid, YXViewNum, YXXSNum;
        public double YXEMS, YXProjjpd, YXProkd, YXProPrice, YXPropy, YXProWeight;
        /// <summary>0 when the item is on sale (approved, YX_Veri=1), 1 when it is not yet.</summary>
        public int YXsj = 1;
        /// <summary>Group-buy mark ("团购") and group size: no column stores them, so no item is a group buy.</summary>
        public string comitys = "";
        public int yx_num;

        public void SelectPro(int productId) { Load("YX_Product", productId); }

        public void SelectBuyPro(int productId) { Load("YX_BuyProduct", productId); }

        private void Load(string table, int id)
        {
            DataTable t = YX_sql.Table("select * from " + table + " where YX_ID=@p0", id);
            if (t.Rows.Count == 0)
            {
                return;
            }
            DataRow r = t.Rows[0];
            addsj = Text(r, "YX_AddTime");
            YBMa = Text(r, "YX_BMa");
            YXBpic = Text(r, "YX_Bpic");
            YXPinPai = Text(r, "YX_PinPai");
            YXProCon = Text(r, "YX_ProCon");
            YXProductName = Text(r, "YX_ProductName");
            YXProDw = Text(r, "YX_ProDw");
            YXProDZ = Text(r, "YX_ProDZ");
            YXProsxid = Text(r, "YX_Prosxid");
            YXProXXCon = Text(r, "YX_ProXXCon");
            YXSpic = Text(r, "YX_Spic");
            YXClass = (int)Number(r, "YX_Class");
            YXKcNum = (int)Number(r, "YX_KcNum");
            YXProbx = (int)Number(r, "YX_Probx");
            YXProcs = (int)Number(r, "YX_Procs");
            YXProgmfs = (int)Number(r, "YX_progmfs");
            YXProhp = (int)Number(r, "YX_Prohp");
            YXProjyfs = (int)Number(r, "YX_jyfs");
            YXProsf = (int)Number(r, "YX_Prosf");
            YXproskin = (int)Number(r, "YX_proskin");
            YXProyb = (int)Number(r, "YX_Proyb");
            YXProyfdyf = (int)Number(r, "YX_yhdyf");
            YXProyxq = (int)Number(r, "YX_Proyxq");
            YXUserid = (int)Number(r, "YX_UserID");
            YXViewNum = (int)Number(r, "YX_ViewNum");
            YXXSNum = (int)Number(r, "YX_XSNum");
            YXEMS = Number(r, "YX_EMS");
            YXProjjpd = Number(r, "YX_projjfd");
            YXProkd = Number(r, "YX_kd");
            YXProPrice = Number(r, "YX_ProPrice");
            YXPropy = Number(r, "YX_py");
            YXProWeight = Number(r, "YX_ProWeight");
            YXsj = (int)Number(r, "YX_Veri") == 1 ? 0 : 1;
        }

        private static string Text(DataRow r, string column)
        {
            return r.Table.Columns.Contains(column) ? Convert.ToString(r[column]) : "";
        }

        private static double Number(DataRow r, string column)
        {
            double v;
            double.TryParse(Text(r, column), out v);
            return v;
        }

        /// <summary>Seconds left until addTime plus validDays (the countdown the pages show); negative once over.</summary>
        public int Getprosj(string addTime, int validDays)
        {
            DateTime t;
            if (!DateTime.TryParse(addTime, out t)) return -1;
            double s = (t.AddDays(validDays) - DateTime.Now).TotalSeconds;
            return s > int.MaxValue ? int.MaxValue : (int)s;
        }

        /// <summary>Records the auctions that have ended: each bidder's highest bid goes into YX_jppro, once per product.</summary>
        public void updatepaipai()
        {
            YX_sql.Exec("insert into YX_jppro (yx_proid,yx_reuserid,yx_reusercj,YX_paimaizt,yx_ok,yx_enddate) select yx_proid,yx_reuserid,max(yx_reusercj),1,1,max(YX_EndDate) from YX_Paipai"
                + " where YX_EndDate<getdate() and yx_proid not in (select yx_proid from YX_jppro) group by yx_proid,yx_reuserid");
        }
    }
}
