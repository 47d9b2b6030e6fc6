<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_SystemMaster.aspx.cs" Inherits="Admin_YX_SystemMaster" %>
