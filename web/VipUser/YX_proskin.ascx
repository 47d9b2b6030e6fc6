<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="YX_proskin.ascx.cs" Inherits="VipUser_YX_proskin" %>
<%=proskin()%>
