<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipOder.aspx.cs" Inherits="VipUser_Yx_VipOder" %>
