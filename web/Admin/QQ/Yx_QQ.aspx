<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_QQ.aspx.cs" Inherits="Admin_QQ_Yx_QQ" %>
