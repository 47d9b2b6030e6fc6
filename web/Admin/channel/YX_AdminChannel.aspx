<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AdminChannel.aspx.cs" Inherits="Admin_channel_YX_AdminChannel" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>
<%#Eval("YX_ChannelName")%> <%#ChannelModel_Name(Convert.ToInt32(Eval("YX_ChannelMode")))%> <%#ChannelTypeName(Convert.ToInt32(Eval("YX_ChannelType")),1)%> <%#Eval("YX_ChannelDir")%> <%#dis(Convert.ToInt32(Eval("YX_Template")))%>
<a href="YX_EditChannel.aspx?YX_ID=<%#Eval("YX_ID")%>">编辑</a> <a href="YX_EditChannel.aspx?Flag=Del&YX_ID=<%#Eval("YX_ID")%>&ChannelDir=<%#Eval("YX_ChannelDir")%>&ChannelID=<%#Eval("YX_ID")%>">删除</a>
</ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
</body></html>
