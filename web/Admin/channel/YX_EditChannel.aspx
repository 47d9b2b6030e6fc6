<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_EditChannel.aspx.cs" Inherits="Admin_channel_YX_EditChannel" %>
