<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OkOrderSave.aspx.cs" Inherits="OkOrderSave" %>
