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
            if (t.Rows.Count == 0) return;
            DataRow r = t.Rows[0];
            Func<string, string> s = c => t.Columns.Contains(c) ? Convert.ToString(r[c]) : "";
            Func<string, double> d = c => { double v; double.TryParse(s(c), out v); return v; };
            Func<string, int> i = c => (int)d(c);
            addsj = s("YX_AddTime"); YBMa = s("YX_BMa"); YXBpic = s("YX_Bpic"); YXPinPai = s("YX_PinPai"); YXProCon = s("YX_ProCon");
            YXProductName = s("YX_ProductName"); YXProDw = s("YX_ProDw"); YXProDZ = s("YX_ProDZ"); YXProsxid = s("YX_Prosxid");
            YXProXXCon = s("YX_ProXXCon"); YXSpic = s("YX_Spic");
            YXClass = i("YX_Class"); YXKcNum = i("YX_KcNum"); YXProbx = i("YX_Probx"); YXProcs = i("YX_Procs"); YXProgmfs = i("YX_progmfs");
            YXProhp = i("YX_Prohp"); YXProjyfs = i("YX_jyfs"); YXProsf = i("YX_Prosf"); YXproskin = i("YX_proskin"); YXProyb = i("YX_Proyb");
            YXProyfdyf = i("YX_yhdyf"); YXProyxq = i("YX_Proyxq"); YXUserid = i("YX_UserID"); YXViewNum = i("YX_ViewNum"); YXXSNum = i("YX_XSNum");
            YXEMS = d("YX_EMS"); YXProjjpd = d("YX_projjfd"); YXProkd = d("YX_kd"); YXProPrice = d("YX_ProPrice"); YXPropy = d("YX_py");
            YXProWeight = d("YX_ProWeight");
            YXsj = i("YX_Veri") == 1 ? 0 : 1;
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
