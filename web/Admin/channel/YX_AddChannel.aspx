<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AddChannel.aspx.cs" Inherits="Admin_Channel_YX_AddChannel" %>
