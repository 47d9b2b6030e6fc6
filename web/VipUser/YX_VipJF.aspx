<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_VipJF.aspx.cs" Inherits="VipUser_YX_VipJF" %>
