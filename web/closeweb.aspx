<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="closeweb.aspx.cs" Inherits="closeweb" %>
<!doctype html><meta charset=utf-8><title><%=webname%></title><p><%=webclose%>
