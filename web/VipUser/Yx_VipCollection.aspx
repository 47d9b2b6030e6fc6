<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipCollection.aspx.cs" Inherits="VipUser_Yx_VipCollection" %>
