<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_OnlineHK.aspx.cs" Inherits="Admin_Matches_YX_OnlineHK" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="8" />
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" /> 名称<asp:TextBox ID="TextBox2" runat="server" /> 账号<asp:TextBox ID="TextBox3" runat="server" /> 密钥<asp:TextBox ID="TextBox4" runat="server" /> 合作者<asp:TextBox ID="TextBox7" runat="server" /> <asp:CheckBox ID="CheckBox1" runat="server" Text="启用" /> <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /><br />
<asp:Label ID="Label2" runat="server" /> 名称<asp:TextBox ID="TextBox1" runat="server" /> 商户号<asp:TextBox ID="TextBox5" runat="server" /> 密钥<asp:TextBox ID="TextBox6" runat="server" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="启用" /> <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /><br />
<asp:Label ID="Label3" runat="server" /> 名称<asp:TextBox ID="TextBox8" runat="server" /> 账号<asp:TextBox ID="TextBox9" runat="server" /> 密钥<asp:TextBox ID="TextBox10" runat="server" /> 商户号<asp:TextBox ID="TextBox11" runat="server" /> <asp:CheckBox ID="CheckBox3" runat="server" Text="启用" /> <asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /><br />
<asp:Label ID="Label4" runat="server" /> <asp:TextBox ID="Tb_db" runat="server" /> <asp:CheckBox ID="Cb_db" runat="server" Text="启用" /> <asp:Button ID="Button7" runat="server" Text="保存" OnClick="Button7_Click" /><br />
<asp:Label ID="Label5" runat="server" /> <asp:TextBox ID="Tb_hd" runat="server" /> <asp:CheckBox ID="Cb_hd" runat="server" Text="启用" /> <asp:Button ID="Button9" runat="server" Text="保存" OnClick="Button9_Click" /><br />
<asp:Label ID="Label6" runat="server" /> <asp:TextBox ID="Tb_kd" runat="server" /> <asp:CheckBox ID="Cb_kd" runat="server" Text="启用" /> <asp:Button ID="Button11" runat="server" Text="保存" OnClick="Button11_Click" /><br />
</form>
