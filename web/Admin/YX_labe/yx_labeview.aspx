<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_labeview.aspx.cs" Inherits="Admin_YX_labe_yx_labeview" %>
