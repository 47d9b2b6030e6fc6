<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FindPass2.aspx.cs" Inherits="VipUser_FindPass2" %>
