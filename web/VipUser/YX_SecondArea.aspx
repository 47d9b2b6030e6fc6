<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_SecondArea.aspx.cs" Inherits="VipUser_YX_SecondArea" %>
<html><head><meta charset="utf-8"><title><%=shopname()%></title></head><frameset rows="*"><frame src="<%=Url()%>"></frameset></html>
