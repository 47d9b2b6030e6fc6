<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Comm_ShoppingCart.aspx.cs" Inherits="Comm_ShoppingCart" %>
<form id="form1" runat="server"><div id="div1" runat="server">购物车：<asp:Label ID="Label1" runat="server" />种商品，共<asp:Label ID="Label2" runat="server" />元 <a href="CartList.aspx" target="_top">去购物车</a></div></form>
