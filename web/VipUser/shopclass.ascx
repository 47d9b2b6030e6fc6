<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="shopclass.ascx.cs" Inherits="VipUser_shopclass" %>
<%=shopclasslist()%>
