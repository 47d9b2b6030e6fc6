<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Inves.aspx.cs" Inherits="Admin_Link_Inves" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="7" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<a href="Inves.aspx?YX_FS=Add">添加选项</a>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><%#Eval("YX_InvesName")%> <%#Eval("YX_OkNum")%>票 <%#toupiaoshu(Eval("YX_OkNum").ToString())%> <a href="?YX_FS=Mod&yx_mid=<%#Eval("YX_ID")%>">修改</a> <a href="?YX_FS=Del&YX_MID=<%#Eval("YX_ID")%>">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" /> <asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" /> <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">选项<asp:TextBox ID="YX_fcname" runat="server" /><asp:HiddenField ID="HiddenField1" runat="server" /><asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" /></asp:Panel>
</form>
