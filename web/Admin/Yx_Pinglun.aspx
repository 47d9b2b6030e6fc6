<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_Pinglun.aspx.cs" Inherits="Admin_Yx_Pinglun" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="4" />
<b>商品评论管理</b>
<%=PingLunList()%>
