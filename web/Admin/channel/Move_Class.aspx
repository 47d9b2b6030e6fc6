<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Move_Class.aspx.cs" Inherits="Admin_channel_Move_Class" %>
