<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_ProVotere.aspx.cs" Inherits="YX_ProVotere" %>
