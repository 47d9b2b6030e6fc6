<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_Messages.aspx.cs" Inherits="VipUser_Yx_Messages" %>
