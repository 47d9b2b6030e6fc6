<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Setstat.aspx.cs" Inherits="Admin_YX_Setstat" %>
