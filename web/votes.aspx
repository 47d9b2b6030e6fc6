<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="votes.aspx.cs" Inherits="votes" %>
<!doctype html><meta charset=utf-8><title>投票结果</title><table><%=names%></table>
