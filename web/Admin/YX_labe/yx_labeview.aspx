<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_labeview.aspx.cs" Inherits="Admin_YX_labe_yx_labeview" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("yx_id")%>" /><a href="yx_labeview.aspx?YX_FX=<%#Eval("yx_id")%>"><%#Eval("yx_name")%></a> <%#Cmstypename(Convert.ToInt32(Eval("yx_type")))%> <%#Eval("yx_value")%></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
<select id="lclass" runat="server"><option value="0">全部</option><option value="1">静态标签</option><option value="2">动态标签</option></select>
<select id="sclass" runat="server"><option value="1">编号</option><option value="2">名称</option><option value="3">值</option></select>
<asp:TextBox ID="sj" runat="server" /> <asp:Button ID="Button4" runat="server" Text="搜索" OnClick="Button4_Click" />
<a href="Yx_labeadd.aspx">添加标签</a>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("yx_id")%>" /><%#Eval("yx_name")%> <%#Cmstypename2(Convert.ToInt32(Eval("yx_tpye")))%> <%#Cmstypename3(Convert.ToInt32(Eval("yx_id")),Convert.ToInt32(Eval("yx_tpye")))%></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Button ID="Button3" runat="server" Text="删除所选" OnClick="Button3_Click" />
</asp:Panel>
</form>
