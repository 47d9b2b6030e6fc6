<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Top_vip.ascx.cs" Inherits="VipUser_Top_vip" %>
<%=showviptop()%>
