<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AdminChannel.aspx.cs" Inherits="Admin_channel_YX_AdminChannel" %>
