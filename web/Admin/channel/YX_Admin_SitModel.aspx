<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Admin_SitModel.aspx.cs" Inherits="Admin_YX_SitModel_YX_channel_SitModel" %>
