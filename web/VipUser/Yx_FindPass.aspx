<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_FindPass.aspx.cs" Inherits="VipUser_Yx_FindPass" %>
