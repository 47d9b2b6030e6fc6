<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_labeadd.aspx.cs" Inherits="YX_labe_Yx_labeadd" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
<form id="form1" runat="server">
标签名<asp:TextBox ID="Name" runat="server" /> 标签值<asp:TextBox ID="value" runat="server" /> <asp:CheckBox ID="CheckBox1" runat="server" Text="动态标签" /> <asp:Button ID="Button1" runat="server" Text="添加标签" OnClick="Button1_Click2" /><br />
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
属性名<asp:TextBox ID="TextBox1" runat="server" /> 属性值<asp:TextBox ID="TextBox2" runat="server" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="填写类型" /> <asp:Button ID="Button2" runat="server" Text="添加属性" OnClick="Button2_Click" />
<a href="yx_labeview.aspx">标签列表</a>
</form>
