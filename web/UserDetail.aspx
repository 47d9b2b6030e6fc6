<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserDetail.aspx.cs" Inherits="UserDetail" %>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><%#Eval("yx_classname")%> <%#Eval("yx_name")%> <a href="?Flag=edit&YX_ID=<%#Eval("yx_id")%>">修改</a> <a href="?Flag=Del&YX_ID=<%#Eval("yx_id")%>">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Panel ID="Panel1" runat="server"><asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:TextBox ID="TextBox1" runat="server" /><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></asp:Panel>
</form>
