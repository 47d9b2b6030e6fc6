<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_labeupdat.aspx.cs" Inherits="Admin_YX_labe_yx_labeupdat" %>
