<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_Reply.aspx.cs" Inherits="Admin_Yx_Reply" %>
