<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Foot_vip.ascx.cs" Inherits="VipUser_Foot_vip" %>
<%=showvipfoot()%>
