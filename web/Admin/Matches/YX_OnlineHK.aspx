<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_OnlineHK.aspx.cs" Inherits="Admin_Matches_YX_OnlineHK" %>
