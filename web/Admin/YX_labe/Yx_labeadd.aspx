<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_labeadd.aspx.cs" Inherits="YX_labe_Yx_labeadd" %>
