<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Upfile.aspx.cs" Inherits="Admin_YX_Product_YX_Upfile" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="7" />
<form id="form1" runat="server"><asp:FileUpload ID="FileUpload1" runat="server" /><asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></form>
