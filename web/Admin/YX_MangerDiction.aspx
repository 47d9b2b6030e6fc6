<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_MangerDiction.aspx.cs" Inherits="Admin_YX_MangerDiction" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<%@ Register Src="Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc" %>
<html><head id="Head1" runat="server"></head><body><form id="form1" runat="server"><uc:YX_CheckLogin ID="chk1" runat="server" _Column="9" />
<asp:CheckBox ID="CheckBox1" runat="server" Text="频道管理" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="标签管理" /> <asp:CheckBox ID="CheckBox3" runat="server" Text="商品管理" />
<asp:CheckBox ID="CheckBox4" runat="server" Text="订单管理" /> <asp:CheckBox ID="CheckBox5" runat="server" Text="会员管理" /> <asp:CheckBox ID="CheckBox6" runat="server" Text="商品统计" />
<asp:CheckBox ID="CheckBox7" runat="server" Text="网站设置" /> <asp:CheckBox ID="CheckBox8" runat="server" Text="评论回复" /> <asp:CheckBox ID="CheckBox9" runat="server" Text="系统管理" />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /><uc:Admin_Btm ID="chp1" runat="server" /></form></body></html>
