<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DNS.aspx.cs" Inherits="DNS" %>
