<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HSearchResult.aspx.cs" Inherits="HSearchResult" %>
