<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HighlevelSearch.aspx.cs" Inherits="HighlevelSearch" %>
