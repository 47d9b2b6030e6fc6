<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Handle.aspx.cs" Inherits="YX_Handle" %>
