<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DNS.aspx.cs" Inherits="DNS" %>
<html><head><meta charset="utf-8"><title><%=qymcname%></title></head><frameset rows="*"><frame src="<%=Url%>"></frameset></html>
