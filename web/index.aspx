<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="index" %>
<html><head id="Head1" runat="server"><title>数据库升级</title></head><body><form id="form1" runat="server"><asp:Button ID="Button1" runat="server" Text="升级数据库" OnClick="Button1_Click" /></form></body></html>
