<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_News.aspx.cs" Inherits="ASP.Admin_channel_YX_News" %>
