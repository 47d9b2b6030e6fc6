<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Article_Classl.ascx.cs" Inherits="Admin_channel_Article_Classl" %>
<%=ss()%>
