<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Admin_SitModel.aspx.cs" Inherits="Admin_YX_SitModel_YX_channel_SitModel" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server" Text="模板列表" /> <asp:HyperLink ID="HyperLink2" runat="server" Text="添加模板" />
<asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" />
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate>
<input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /> <a href="YX_Admin_SitModel.aspx?YX_FS=Edit&YX_ID=<%#Eval("YX_ID")%>&ChannelID=<%#Eval("ChannelID")%>"><%#Eval("YX_CMSModelName")%></a> <%#Eval("YX_CMSSM")%>
</ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
名称<asp:TextBox ID="YX_fcname" runat="server" /> 类型<asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="1">页面</asp:ListItem></asp:DropDownList>
频道<asp:DropDownList ID="DropDownList4" runat="server" /> 说明<asp:TextBox ID="TextBox2" runat="server" />
<textarea id="content1" runat="server"></textarea>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
名称<asp:TextBox ID="TextBox1" runat="server" /> 类型<asp:DropDownList ID="DropDownList3" runat="server"><asp:ListItem Value="1">页面</asp:ListItem></asp:DropDownList>
频道<asp:DropDownList ID="DropDownList5" runat="server" /> 说明<asp:TextBox ID="TextBox5" runat="server" />
<asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" />
<asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
</asp:Panel>
</form></body></html>
