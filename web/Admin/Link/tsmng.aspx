<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tsmng.aspx.cs" Inherits="Admin_Link_tsmng" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="7" />
<form id="form1" runat="server">
<a href="tsmng.aspx?type=ts">投诉</a> <a href="tsmng.aspx?type=jb">举报</a>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("yx_id")%>" /><%#Eval("username")%> 举报 <%#Eval("reusername")%>：<%#Eval("yx_tscontent")%> <%#procstat(Convert.ToInt32(Eval("yx_tszt")))%> <%#Eval("yx_tsjg")%> <a href="?YX_FS=Del&YX_MID=<%#Eval("yx_id")%>">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<select id="sclass" runat="server"><option value="1">编号</option><option value="2">举报人</option><option value="3">被举报人</option><option value="4">内容</option><option value="5">已处理</option><option value="6">未处理</option><option value="7">成功</option><option value="8">失败</option></select>
<asp:TextBox ID="sj" runat="server" /> <asp:Button ID="Button4" runat="server" Text="搜索" OnClick="Button4_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("yx_id")%>" /><%#Eval("yx_user")%> 投诉 <%#Eval("yx_productname")%>：<%#Eval("yx_tscontent")%> <%#procstat(Convert.ToInt32(Eval("yx_tszt")))%> <%#Eval("yx_tsjg")%> <a href="?YX_FS=Del&YX_MID=<%#Eval("yx_id")%>">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<select id="sclass1" runat="server"><option value="1">编号</option><option value="2">投诉人</option><option value="3">商品</option><option value="4">内容</option><option value="5">已处理</option><option value="6">未处理</option><option value="7">成功</option><option value="8">失败</option></select>
<asp:TextBox ID="sj1" runat="server" /> <asp:Button ID="Button5" runat="server" Text="搜索" OnClick="Button5_Click" />
</asp:Panel>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" /> <asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" /> <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="0">处理成功</asp:ListItem><asp:ListItem Value="4">处理失败</asp:ListItem><asp:ListItem Value="1">删除所选</asp:ListItem><asp:ListItem Value="2">删除全部</asp:ListItem><asp:ListItem Value="3">全部成功</asp:ListItem></asp:DropDownList> <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</form>
