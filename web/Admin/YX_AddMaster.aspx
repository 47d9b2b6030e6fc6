<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AddMaster.aspx.cs" Inherits="YX_AddMaster" %>
