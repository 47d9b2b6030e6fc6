<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_SystemMaster.aspx.cs" Inherits="Admin_YX_SystemMaster" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><head runat="server"></head><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="9" /><a href="YX_AddMaster.aspx">添加管理员</a>
<table><asp:Repeater ID="YX_Dlist" runat="server"><ItemTemplate><tr><td><%#Eval("YX_AdminUser")%></td><td><%#Ret_Condition((int)Eval("YX_Stat"))%></td><td><a href="YX_AddMaster.aspx?EXC=XXX&YX_MID=<%#Eval("YX_ID")%>">修改</a> <a href="YX_MangerDiction.aspx?YX_MID=<%#Eval("YX_ID")%>">权限</a> <a href="YX_Setstat.aspx?YX_MID=<%#Eval("YX_ID")%>&YX_Stat=<%#Eval("YX_Stat")%>">冻结/解冻</a></td></tr></ItemTemplate></asp:Repeater></table></body></html>
