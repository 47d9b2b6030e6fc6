/*
 * Moves an article category with its whole subtree under a new parent in the YX_Article_CMSClass
 * tree, and builds the two list boxes the admin picks from. Each row holds a comma path of
 * ancestors, a depth, a root id, a YX_OrderID that sets display order, a child count and Prev/Next
 * links to its siblings, and a move rewrites all of them with SQL built from strings. Page_Load
 * copies the category id into a hidden field, and the button handler reads it back together with
 * the posted classroot2 target that ss1 renders. The handler then checks the pair, unlinks the
 * category from its siblings and takes one of three paths: promote to top level, move a nested
 * category, or move a top-level category.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

  public partial class Admin_channel_Move_Class : System.Web.UI.Page
{
    /// <summary>
    /// Shared helper whose con carries the queries of Button1_Click, ss and ss1; each of them calls
    /// Open before querying.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load runs before the click handler on a postback, so Button1_Click reads the
        // current YX_MID value back from this field.
        HiddenField1.Value = YX_ID.ToString();
        
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

        // classroot2 is the list box written by ss1; with no selection only the prompt in the else
        // branch is shown.
        if (Request["classroot2"] != null)
        {
            
            int ClassOrderID = 0;
            int PrevID = 0;
            // Target parent id, where 0 is the top-level option; Convert.ToInt16 throws
            // OverflowException for ids above 32767, as do all the id reads in this handler.
            int MyClassID = Convert.ToInt16(Request["classroot2"]);
            int ClassID = Convert.ToInt16(HiddenField1.Value);

            string MyParentPath = "";
            int MyDePath = 0;
            int MyRootID = 0;
            int MyChild = 0; 
            int MyOrderID = 0;
            int MyParentClassID = 0;
            string ClassParentPath ="";
            
            int ClassDePath = 0;
            int ClassRootID = 0;
            int ClassChild = 0;
            int ClassParentClassID = 0;
            int ClassOrderID1 = 0;
            int ClassPrevID  = 0;
            int ClassNextID = 0;
           
            //判断分类
            if (MyClassID == ClassID)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("不能把栏目移动到本身") ;
                // Response.End stops the request here, so none of the database steps below run
                // after a rejected move.
                Response.End();
            }

            Exsql.Open();
            //MyClassID
            DrabeTra.SolsaLio_DB YX_DB = new DrabeTra.SolsaLio_DB();
            // When MyClassID is 0 no row matches, so every My* value stays 0 and MyParentPath
            // stays empty; the root check below then compares ClassRootID with 0.
            SqlDataReader MyClassObject = Exsql.Re_dr("select * from YX_Article_CMSClass where YX_ID=" + MyClassID);

            if (MyClassObject.Read())
            {
                MyParentClassID = Convert.ToInt16(MyClassObject["YX_ParentID"]);
                MyParentPath = MyClassObject["YX_ParentPath"].ToString();
                MyDePath = Convert.ToInt16(MyClassObject["YX_DePath"]);
                MyRootID = Convert.ToInt16(MyClassObject["YX_RootID"]);
                MyChild = Convert.ToInt16(MyClassObject["YX_Child"]);
                MyOrderID = Convert.ToInt16(MyClassObject["YX_OrderID"]);
                Convert.ToInt16(MyClassObject["YX_PrevID"]);
                Convert.ToInt16(MyClassObject["YX_NextID"]);
            }
            MyClassObject.Close();
            //ClassID
            SqlDataReader   ClassObject = Exsql.Re_dr("select * from YX_Article_CMSClass where YX_ID=" + ClassID);

            if (ClassObject.Read())
            {
                ClassParentClassID = Convert.ToInt16(ClassObject["YX_ParentID"]);
                ClassParentPath = ClassObject["YX_ParentPath"].ToString();
                ClassDePath = Convert.ToInt16(ClassObject["YX_DePath"]);
                ClassRootID = Convert.ToInt16(ClassObject["YX_RootID"]);
                ClassChild = Convert.ToInt16(ClassObject["YX_Child"]);
                ClassOrderID1 = Convert.ToInt16(ClassObject["YX_OrderID"]);
                ClassPrevID = Convert.ToInt16(ClassObject["YX_PrevID"]);
                ClassNextID = Convert.ToInt16(ClassObject["YX_NextID"]);

            }
            ClassObject.Close();
            //判断分类结束
            //开始修改
            string TestSql;
            SqlDataReader htjj;
            //----分类合法性检查
            
            TestSql = "select YX_ID From YX_Article_CMSClass where YX_ParentPath+',' like '" + ClassParentPath + "," + ClassID + ",%' and YX_ID=" + MyClassID;
            // Matches when the target is a descendant of the moved category: for ClassID 7 with
            // parent path "0,3", a row with path "0,3,7,12" becomes "0,3,7,12," and matches
            // "0,3,7,%"; the added comma stops "0,3,70" from matching.
            htjj = Exsql.Re_dr(TestSql);
            if (htjj.Read())
            {
                DrabeTra.DrabeTra_fc.Show_Msg("您不能指定该分类的下属分类作为所属分类");
                Response.End();
            }
            htjj.Close();


            // Any target in the same top-level tree as the category is refused, including its
            // current parent.
            if (MyRootID == ClassRootID)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("不能把栏目移动到自身分类");
                Response.End();
            }
            // The top-level option is refused for a category that is already top level.
            if (MyClassID == 0 && ClassParentClassID == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("不允许一级分类移动到一级分类");
                Response.End();
            }
            //----分类合法性检查


            //分类提前
            
            TestSql = "select Max(YX_RootID) from YX_Article_CMSClass";
            SqlCommand cmd = new SqlCommand(TestSql, Exsql.con);
            Convert.ToInt16(cmd.ExecuteScalar());


            //把分类从原分类中删除 YX_NextID,PrevID,
            if (ClassPrevID > 0)
            {
                // Prev/Next ids link siblings, with 0 meaning none; the category's neighbours are
                // joined to each other before it is linked in at the new place.
                TestSql = "update YX_Article_CMSClass set YX_NextID=" + ClassNextID + " where YX_ID=" + ClassPrevID;
                YX_DB.YX_ExecSql(TestSql);
            }
            if (ClassNextID > 0)
            {
                TestSql = "update YX_Article_CMSClass set YX_PrevID=" + ClassPrevID + " where YX_ID=" + ClassNextID;
                YX_DB.YX_ExecSql(TestSql);
            }

            //如果某个分类提到一级分类
            
            if (MyClassID == 0)
            {
                int testint = 0;
                // Counts descendants only, so testint + 1 is the number of rows in the moved
                // subtree.
                TestSql = "select count(*) From YX_Article_CMSClass where YX_ParentPath+',' like ('" + ClassParentPath + "," + ClassID + ",%')";
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con; testint = Convert.ToInt16(cmd.ExecuteScalar());

                TestSql = "select Max(YX_OrderID) from YX_Article_CMSClass";
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                // Global maximum order; the promoted subtree is numbered after every existing row.
                ClassOrderID = Convert.ToInt16(cmd.ExecuteScalar());

                string MyMaxOrder = "select max(YX_OrderID) from YX_Article_CMSClass where YX_ParentID=0";
                cmd.CommandText = MyMaxOrder; cmd.Connection = Exsql.con;
                int MaxOrderid = Convert.ToInt16(cmd.ExecuteScalar());
                int PrevID1 = 0;
                // The top-level row with the highest order is the last top-level sibling, and it
                // becomes the category's PrevID.
                TestSql = "select YX_ID,YX_NextID from YX_Article_CMSClass where YX_ParentID=0 and YX_OrderID=" + MaxOrderid;
                SqlDataReader test99;
                test99 = Exsql.Re_dr(TestSql);
                if (test99.Read())
                {
                    PrevID1 = Convert.ToInt16(test99["YX_ID"]);
                }
                test99.Close();
                MyMaxOrder = "update YX_Article_CMSClass set YX_NextID=" + ClassID + " where YX_ID=" + PrevID1;
                cmd.CommandText = MyMaxOrder; cmd.Connection = Exsql.con;
                cmd.ExecuteNonQuery();
                string HGK = ClassParentPath + "," + ClassID;

                // The category becomes its own root at depth 0 with path '0', taking order max+1
                // at the end of the top-level sibling list.
                YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_DePath=0,YX_RootID=" + ClassID + ",YX_OrderID=" + (ClassOrderID + 1) + ",YX_parentid=0,YX_ParentPath='0',YX_PrevID=" + PrevID1 + ",YX_NextID=0 where YX_ID=" + ClassID);

                if (ClassChild > 0)
                {
                    TestSql = "select * From YX_Article_CMSClass where YX_ParentPath+',' like '" + ClassParentPath + "," + ClassID + ",%' order by YX_OrderID,YX_RootID";
                    SqlDataReader JKH;
                    JKH = Exsql.Re_dr(TestSql);
                    // The counter rises before it is used, so the first descendant gets
                    // ClassOrderID + 2, directly after the category.
                    int MyHJ = 1;
                    while (JKH.Read())
                    {
                        MyHJ += 1;
                        string MyHJJ = ClassParentPath + ",";
                        // With ClassParentPath "0,3", a descendant path "0,3,7,12" loses "0,3," to
                        // give "7,12", and the result is "0,7,12".
                        string MyOKIC = "0," + JKH["YX_ParentPath"].ToString().Replace(MyHJJ, "");
                        // Depth falls by the category's old depth, so a child at depth 3 under a
                        // category at depth 2 ends up at depth 1.
                        YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_DePath=YX_DePath-" + ClassDePath + ",YX_OrderID=" + (ClassOrderID + MyHJ) + ",YX_RootID=" + ClassID + ",YX_ParentPath='" + MyOKIC + "' where YX_ID=" + Convert.ToInt16(JKH["YX_ID"]));
                    }
                }
                YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_Child=YX_Child-1 where YX_ID=" + ClassParentClassID);
                // The subtree held orders ClassOrderID1 through ClassOrderID1 + testint; for old
                // order 5 with 2 descendants, every row above 7 moves down by 3.
                YX_DB.YX_ExecSql("Update YX_Article_CMSClass set YX_OrderID=YX_OrderID-" + (testint + 1) + " where YX_OrderID>" + (ClassOrderID1 + testint));
            }
           // 提到其他分类
            else if (ClassParentClassID > 0)
            {
                int testint = 0;
                // Descendant count again; in this branch the category had a parent, so it started
                // below top level.
                TestSql = "select count(*) From YX_Article_CMSClass where YX_ParentPath+',' like '" + ClassParentPath + "," + ClassID + ",%'";
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                testint = Convert.ToInt16(cmd.ExecuteScalar());

                if (MyChild > 0)
                {
                    if (MyChild != 0)
                    {
                        // With children under the target, the category is placed after the
                        // target's last direct child, which becomes its PrevID and links forward
                        // to it.
                        TestSql = " select Max(YX_OrderID) From YX_Article_CMSClass where YX_ParentID=" + MyClassID;
                        cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                        ClassOrderID = Convert.ToInt16(cmd.ExecuteScalar());
                    }
                    else
                    {
                        ClassOrderID = MyOrderID;
                    }

                    TestSql = "select YX_ID,YX_NextID From YX_Article_CMSClass where YX_ParentID=" + MyClassID + " and YX_OrderID=" + ClassOrderID;
                    SqlDataReader my99;
                    my99 = Exsql.Re_dr(TestSql);
                    if (my99.Read())
                    {
                        PrevID = Convert.ToInt16(my99["YX_ID"]);
                        TestSql = "Update YX_Article_CMSClass set YX_NextID=" + ClassID + " where YX_ID=" + Convert.ToInt16(my99["YX_ID"]);
                        YX_DB.YX_ExecSql(TestSql);
                    }
                    my99.Close();

                    int TestInt = 0;
                    // A child of the target can have its own descendants with higher orders, so
                    // the deepest order in the target's subtree wins and the category goes after
                    // all of it.
                    TestSql = "select Max(YX_OrderID) From YX_Article_CMSClass where YX_ParentPath+',' like '" + MyParentPath + "," + MyClassID + ",%'";
                    cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                    TestInt = Convert.ToInt16(cmd.ExecuteScalar());
                    if (TestInt > ClassOrderID) ClassOrderID = TestInt;
                }
                else
                {
                    // A target with no children takes the category directly after itself, with no
                    // previous sibling.
                    PrevID = 0; ClassOrderID = MyOrderID;
                }

                int OrderIdForMaxid = 0;
                TestSql = "select max(YX_OrderID) From YX_Article_CMSClass where YX_RootID=" + MyRootID;
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                OrderIdForMaxid = Convert.ToInt16(cmd.ExecuteScalar());
                if (ClassOrderID1 < MyOrderID)
                {
                    // When the category sits before the target, every row after the target's tree
                    // moves back by the subtree size; otherwise only the rows between the target's
                    // tree and the category's old position move.
                    TestSql = "Update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + (testint + 1) + " where YX_OrderID>" + OrderIdForMaxid;
                }
                else
                {
                    TestSql = "Update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + (testint + 1) + " where YX_OrderID>" + OrderIdForMaxid + " and YX_OrderID<" + (ClassOrderID1);
                }

                YX_DB.YX_ExecSql(TestSql);

                // Makes room inside the target's tree for testint + 1 rows, starting at
                // ClassOrderID + 1.
                TestSql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + (testint + 1) + " where YX_RootID=" + MyRootID + " and YX_OrderID>" + ClassOrderID;
                YX_DB.YX_ExecSql(TestSql);

                // Only the category row is updated here, so its descendants still carry the old
                // path that the next query looks for.
                TestSql = "update YX_Article_CMSClass set YX_DePath=" + (MyDePath + 1) + ",YX_OrderID=" + (ClassOrderID + 1) + ",YX_RootID=" + MyRootID + ",YX_ParentID=" + MyClassID + ",YX_ParentPath='" + MyParentPath + "," + MyClassID + "',YX_PrevID=" + PrevID + ",YX_NextID=0 where YX_ID=" + ClassID;
                YX_DB.YX_ExecSql(TestSql);

                TestSql = "select * From YX_Article_CMSClass where YX_ParentPath+',' like '" + ClassParentPath + "," + ClassID + ",%' order by YX_OrderID,YX_RootID";

                SqlDataReader HJG;
                HJG = Exsql.Re_dr(TestSql);
                // Starts at 1 and rises before use, so descendants are numbered from ClassOrderID
                // + 2 after the category at ClassOrderID + 1.
                int TestInt1 = 1;
                string OIPO = ClassParentPath;
                while (HJG.Read())
                {
                    TestInt1 += 1;
                    // With old parent path "0,3", a descendant "0,3,7,12" keeps ",7,12"; under
                    // target 9 with path "0,5" it becomes "0,5,9,7,12".
                    string KIU = MyParentPath + "," + MyClassID.ToString() + HJG["YX_ParentPath"].ToString().Substring(OIPO.Length);
                    // The depth shift is ClassDePath - MyDePath - 1: from depth 2 to under a
                    // depth-0 target, descendants drop by 1; under a depth-3 target they rise by
                    // 2.
                    YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_DePath=YX_DePath-(" + (ClassDePath - MyDePath - 1) + "),YX_OrderID=" + (ClassOrderID + TestInt1) + ",YX_RootID=" + MyRootID + ",YX_ParentPath='" + KIU + "' where YX_ID=" + Convert.ToInt16(HJG["YX_ID"]));
                }
                HJG.Close();

                // The child counts of the old and new parent are kept in step with the move.
                YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_Child=YX_Child-1 where YX_ID=" + ClassParentClassID);
                YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_Child=YX_Child+1 where YX_ID=" + MyClassID);
                if (ClassOrderID1 < MyOrderID)
                {
                    // Only when the category sat before the target, every row from its old order
                    // onward moves forward by the subtree size.
                    YX_DB.YX_ExecSql("Update YX_Article_CMSClass set YX_OrderID=YX_OrderID-" + (testint + 1) + " where YX_OrderID>" + (ClassOrderID1 - 1));
                }


            }
            else
            {
                
                int testint = 0;
                // The category is top level, so counting its root id counts the category and all
                // its descendants; testint is used below without the + 1.
                TestSql = "select count(*) From YX_Article_CMSClass where YX_RootID=" + ClassID;
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                testint = Convert.ToInt16(cmd.ExecuteScalar());


                if (MyChild > 0)
                {
                    // Same placement rule as the nested case: after the target's last direct
                    // child, or after the deepest row of the target's subtree.
                    TestSql = "select Max(YX_OrderID) From YX_Article_CMSClass where YX_ParentID=" + MyClassID;
                    cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                    ClassOrderID = Convert.ToInt16(cmd.ExecuteScalar());
                    TestSql = "select YX_ID,YX_NextID From YX_Article_CMSClass where YX_ParentID=" + MyClassID + " and YX_OrderID=" + ClassOrderID;
                    SqlDataReader IUO;
                    IUO = Exsql.Re_dr(TestSql);
                    if (IUO.Read())
                    {
                        PrevID = Convert.ToInt16(IUO["YX_ID"]);
                        TestSql = "Update YX_Article_CMSClass set YX_NextID=" + ClassID + " where YX_ID=" + Convert.ToInt16(IUO["YX_ID"]);
                        YX_DB.YX_ExecSql(TestSql);
                    }
                    IUO.Close();

                    int TestInt = 0;
                    TestSql = "select Max(YX_OrderID) From YX_Article_CMSClass where YX_ParentPath+',' like '" + MyParentPath + "," + MyClassID + ",%'";
                    cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                    TestInt = Convert.ToInt16(cmd.ExecuteScalar());
                    if (TestInt > ClassOrderID) ClassOrderID = TestInt;
                }
                else
                {
                    PrevID = 0; ClassOrderID = MyOrderID;
                }


                int OrderIdForMaxid = 0;
                TestSql = "select max(YX_OrderID) From YX_Article_CMSClass where YX_RootID=" + MyRootID;
                cmd.CommandText = TestSql; cmd.Connection = Exsql.con;
                OrderIdForMaxid = Convert.ToInt16(cmd.ExecuteScalar());
                if (ClassOrderID1 < MyOrderID)
                {
                    // Same two-case shift as for a nested category, here by testint because the
                    // count already includes the category itself.
                    TestSql = "Update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + testint + " where YX_OrderID>" + OrderIdForMaxid;
                }
                else
                {
                    TestSql = "Update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + testint + " where YX_OrderID>" + OrderIdForMaxid + " and YX_OrderID<" + ClassOrderID1;
                }

                YX_DB.YX_ExecSql(TestSql);

                TestSql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+" + testint + " where YX_RootID=" + MyRootID + " and YX_OrderID>" + ClassOrderID;
                YX_DB.YX_ExecSql(TestSql);

                // The category's parent, path and depth are written in the loop below; here only
                // its sibling links change.
                TestSql = "update YX_Article_CMSClass set YX_PrevID=" + PrevID + ",YX_NextID=0 where YX_ID=" + ClassID;
                YX_DB.YX_ExecSql(TestSql);


                // Rows are selected by the old root id, which this loop replaces with MyRootID.
                TestSql = "select * From YX_Article_CMSClass where YX_RootID=" + ClassID + " order by YX_OrderID,YX_RootID";

                SqlDataReader PPP;
                PPP = Exsql.Re_dr(TestSql);
                int TestInt1 = 0;
                while (PPP.Read())
                {
                    TestInt1 += 1;
                    string KIU = "";
                    // The category is the only row of its tree with parent 0; it gets the target
                    // as parent and MyParentPath + "," + MyClassID as its path.
                    if (Convert.ToInt16(PPP["YX_ParentID"]) == 0)
                    {
                        KIU = MyParentPath + "," + MyClassID;
                        YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_DePath=YX_DePath+" + (MyDePath + 1) + ",YX_OrderID=" + (ClassOrderID + 1) + ",YX_RootID=" + MyRootID + ",YX_ParentPath='" + KIU + "',YX_ParentID=" + MyClassID + " where YX_ID=" + Convert.ToInt16(PPP["YX_ID"]));
                    }
                    else
                    {
                        // Substring(2) drops the leading "0," of a top-level path: for category 7
                        // under target 9 with path "0,5", a child path "0,7" becomes "0,5,9,7".
                        KIU = MyParentPath + "," + MyClassID.ToString() + "," + PPP["YX_ParentPath"].ToString().Substring(2);
                        YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_DePath=YX_DePath-(" + (ClassDePath - MyDePath - 1) + "),YX_OrderID=" + (ClassOrderID + TestInt1) + ",YX_RootID=" + MyRootID + ",YX_ParentPath='" + KIU + "' where YX_ID=" + Convert.ToInt16(PPP["YX_ID"]));
                    }
                }
                PPP.Close();
                // The old parent is not decremented on this path, because the category had been
                // top level.
                YX_DB.YX_ExecSql("update YX_Article_CMSClass set YX_Child=YX_Child+1 where YX_ID=" + MyClassID);
                if (ClassOrderID1 < MyOrderID)
                {
                    YX_DB.YX_ExecSql("Update YX_Article_CMSClass set YX_OrderID=YX_OrderID-" + testint + " where YX_OrderID>" + (ClassOrderID1 - 1));
                }

            }
            Exsql.Close();
            // Runs only when no rejection ended the request; Show_Msg receives the category
            // manager address for the same ChannelID.
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功！","YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID="+ChannelID);
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择移动到的分类");
        }

    }
    public string ss()
    {
        //-----YX_ID=ClassID
        Exsql.Open();
        // Lists the categories of the current channel by display order, which is how the nested
        // indentation below lines up.
        string  Sql = "select * from YX_Article_CMSClass where YX_ChannelClass=" + ChannelID +"  order by YX_OrderID,YX_RootID asc";
        SqlCommand myCommand = new SqlCommand(Sql, Exsql.con);
        // CloseConnection makes myReader.Close also close Exsql.con.
        SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        string strForEach = ""; string uu;
        // A disabled list box that only shows where the category being moved sits.
        strForEach = "<select id=classroot1 name=classroot1 runat=server style='width:280px' size=30 disabled>";
        while (myReader.Read())
        {
            uu = null;
            // The row whose id equals YX_ID is preselected, marking the category being moved.
            if (Convert.ToInt16(myReader["YX_ID"]) == YX_ID) { strForEach += "<option value=" + myReader["YX_ID"].ToString() + "  selected=selected >"; }
            else { strForEach += "<option value=" + myReader["YX_ID"].ToString() + ">"; }
            if (Convert.ToInt16(myReader["YX_ParentID"]) == 0)
            {
                strForEach += "&nbsp;" + myReader["YX_ClassName"].ToString();
            }
            else
            {
                // Each depth level adds two non-breaking spaces before the tree marker, so a
                // depth-2 row is indented by four.
                int TestInt = Convert.ToInt16(myReader["YX_DePath"]);
                for (int i = 0; i < TestInt; i++)
                {
                    uu += "&nbsp;&nbsp;";
                } strForEach += uu + "├" + myReader["YX_ClassName"].ToString();
            } strForEach += "</option>";
        } myReader.Close();
        strForEach += "</select>";
        return strForEach;
    }

    public string ss1()
    {
        //-----MyClassID=YX_ID
        Exsql.Open();
        string Sql = "select * from YX_Article_CMSClass where YX_ChannelClass=" + ChannelID + " order by YX_OrderID,YX_RootID asc";
        SqlCommand myCommand = new SqlCommand(Sql, Exsql.con);
        SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        string strForEach = ""; string uu;
        // Its name classroot2 is the key Button1_Click reads from Request, so this select carries
        // the chosen target.
        strForEach = "<select id=classroot2 name=classroot2 runat=server style='width:280px' size=30>";
        // Value 0 stands for top level and sends Button1_Click into the promotion branch.
        strForEach += "<option value=0>一级分类</option>";
        while (myReader.Read())
        {
            uu = null;
            strForEach += "<option value=" + myReader["YX_ID"].ToString() + ">";
            if (Convert.ToInt16(myReader["YX_ParentID"]) == 0)
            {
                strForEach += "&nbsp;" + myReader["YX_ClassName"].ToString();
            }
            else
            {
                int TestInt = Convert.ToInt16(myReader["YX_DePath"]);
                for (int i = 0; i < TestInt; i++)
                {
                    uu += "&nbsp;&nbsp;";
                } strForEach += uu + "├" + myReader["YX_ClassName"].ToString();
            } strForEach += "</option>";
        } myReader.Close();
        strForEach += "</select>";
        return strForEach;
    }
    /// <summary>
    /// Splits on commas only; for "0,3,7" it returns "0", "3" and "7".
    /// </summary>
    private string[] Str_Spile(string str)
    {
        string aa = str;
        string[] bb;
        char[] cc = { ',' }; bb = aa.Split(cc);
        return bb;
    }

    /// <summary>
    /// Read when the page object is built; a missing YX_MID converts to 0, and non-numeric text
    /// throws FormatException.
    /// </summary>
    int YX_ID = Convert.ToInt16(HttpContext.Current.Request["YX_MID"]);
    /// <summary>
    /// Filters both list boxes to one channel and is passed on in the message after a successful
    /// move.
    /// </summary>
    int ChannelID = Convert.ToInt16(HttpContext.Current.Request["ChannelID"]);
}
