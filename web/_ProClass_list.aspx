<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_ProClass_list.aspx.cs" Inherits="_ProClass_list" %>
