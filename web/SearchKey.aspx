<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SearchKey.aspx.cs" Inherits="SearchKey" %>
