<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Receive.aspx.cs" Inherits="Receive" %>
<html><body><%=status_msg%></body></html>
