// Stands in for the Standny WebPager paging control (Standny.WebControls.WebPager), an outside server control:
// the members that the VipUser list pages and Pager.Paging use. Pages count from 1.
using System;
using System.Web.UI;

namespace Standny.WebControls
{
    public delegate void PageChangedEventHandler(object src, WebPager.PageChangedEventArgs e);

    /// <summary>Renders "first, previous, page numbers, next, last" links that post back and raise PageChanged.</summary>
    public class WebPager : Control, IPostBackEventHandler
    {
        public class PageChangedEventArgs : EventArgs
        {
            public PageChangedEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
            public int NewPageIndex { get; private set; }
        }

        public event PageChangedEventHandler PageChanged;

        int Get(string k, int d) { object o = ViewState[k]; return o == null ? d : (int)o; }
        public int PageSize { get { return Get("s", 10); } set { ViewState["s"] = value; } }
        public int CurrentPageIndex { get { return Get("i", 1); } set { ViewState["i"] = value; } }
        public int RecordCount { get { return Get("n", 0); } set { ViewState["n"] = value; } }
        int PageCount { get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); } }

        public void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            if (PageChanged != null) PageChanged(this, new PageChangedEventArgs(int.Parse(eventArgument)));
        }

        protected override void Render(HtmlTextWriter w)
        {
            int n = PageCount, c = CurrentPageIndex;
            w.Write("<div class=\"pager\">共" + RecordCount + "条 第" + c + "/" + n + "页 ");
            Link(w, "首页", 1, c);
            Link(w, "上一页", c - 1, c);
            for (int i = 1; i <= n; i++) Link(w, i.ToString(), i, c);
            Link(w, "下一页", c + 1, c);
            Link(w, "尾页", n, c);
            w.Write("</div>");
        }

        void Link(HtmlTextWriter w, string text, int page, int current)
        {
            if (page < 1 || page > PageCount || page == current) w.Write(text + " ");
            else w.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString(), true) + "\">" + text + "</a> ");
        }
    }
}
