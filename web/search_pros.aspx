<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="search_pros.aspx.cs" Inherits="shop_search" %>
