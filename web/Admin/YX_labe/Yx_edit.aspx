<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_edit.aspx.cs" Inherits="Admin_YX_labe_Yx_edit" %>
