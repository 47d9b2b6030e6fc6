<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="YX_areaClass.ascx.cs" Inherits="Admin_YX_areaClass" %>
<%=ss()%>
