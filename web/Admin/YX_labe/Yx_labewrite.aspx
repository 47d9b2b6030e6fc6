<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_labewrite.aspx.cs" Inherits="YX_labe_Yx_labewrite" %>
