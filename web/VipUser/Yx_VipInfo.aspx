<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipInfo.aspx.cs" Inherits="VipUser_Yx_VipInfo" %>
