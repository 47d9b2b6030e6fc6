using System;

namespace DrabeTra
{
    /// <summary>A member's shop state, for the member menu (VipUser/Left_vip).</summary>
    public class YX_Save
    {
        /// <summary>0 when the member has a shop whose YX_Stat is kind (1 = open), else 1.</summary>
        public static int shopkd(int userId, int kind)
        {
            object s = ShopStat(userId);
            return s != null && Convert.ToInt32(s) == kind ? 0 : 1;
        }

        /// <summary>0 = the member's shop is open, 1 = the shop is applied for and awaits the administrator, 2 = no shop yet.</summary>
        public static int shopkd1(int userId, bool flag)
        {
            object s = ShopStat(userId);
            return s == null ? 2 : Convert.ToInt32(s) == 1 ? 0 : 1;
        }

        static object ShopStat(int userId)
        {
            object s = YX_sql.Scalar("select YX_Stat from YX_Shop where YX_SHOPUserID=@p0", userId);
            return s == DBNull.Value ? 0 : s;
        }
    }
}
