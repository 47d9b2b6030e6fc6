<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageImage.aspx.cs" Inherits="Admin_ManageImage" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="9" />
