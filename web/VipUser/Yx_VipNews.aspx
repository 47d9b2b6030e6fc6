<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipNews.aspx.cs" Inherits="VipUser_Yx_VipNews" %>
