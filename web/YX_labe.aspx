<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_labe.aspx.cs" Inherits="YX_labe" %>
