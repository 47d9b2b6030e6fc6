<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="shownewsviewnum.aspx.cs" Inherits="showNewsViewnum" %>
