<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_Reply.aspx.cs" Inherits="Admin_Yx_Reply" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="4" />
