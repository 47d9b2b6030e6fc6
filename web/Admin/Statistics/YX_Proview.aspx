<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Proview.aspx.cs" Inherits="Admin_Statistics_YX_Proview" %>
