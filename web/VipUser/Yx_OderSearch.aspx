<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_OderSearch.aspx.cs" Inherits="VipUser_Yx_OderSearch" %>
