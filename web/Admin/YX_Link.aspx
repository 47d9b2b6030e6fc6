<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Link.aspx.cs" Inherits="Admin_YX_Link" %>
