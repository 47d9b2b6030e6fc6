<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="bought_commodity.aspx.cs" Inherits="VipUser_bought_commodity" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" />
<b>我买到的商品</b>
<%=OrderList()%>
