<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="creditrate.aspx.cs" Inherits="creditrate" %>
<%=getcmslabel("{$Hope_Head$}")%><title>信用评价-<%=SetUrl()%></title><%=getcmslabel("{$Hope_Top$}")%>
<%=getuserinfo()%><% s(); %>
<form runat="server"><asp:HiddenField ID="HiddenField1" runat="server" />
<a href="?userid=<%=userid%>&action=1">来自买家的评价</a> <a href="?userid=<%=userid%>&action=2">给卖家的评价</a> <a href="?userid=<%=userid%>&action=3">来自卖家的评价</a> <a href="?userid=<%=userid%>&action=4">给买家的评价</a>
<div id="mr"></div><% mr(); %>
<script>function sub(){location='?userid=<%=userid%>&action='+document.getElementById('HiddenField1').value+'&cerdit='+document.getElementById('cerdit').value+'&data='+document.getElementById('data').value}</script>
<asp:DataGrid ID="DataG" runat="server" /></form>
<%=getcmslabel("{$Hope_Foot$}")%>
