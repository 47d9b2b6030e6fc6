<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DelColl.aspx.cs" Inherits="VipUser_DelColl" %>
