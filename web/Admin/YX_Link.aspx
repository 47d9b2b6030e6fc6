<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Link.aspx.cs" Inherits="Admin_YX_Link" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="7" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<a href="YX_Link.aspx?YX_FS=Add">添加链接</a>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /><%#Eval("YX_WebName")%> <%#GetTypename(Convert.ToInt32(Eval("YX_Type")))%> <%#Ret_stat(Convert.ToInt32(Eval("YX_Ver")))%> <a href="?YX_FS=Edit&YX_MID=<%#Eval("YX_ID")%>">编辑</a> <a href="?YX_FS=SJ&YX_MID=<%#Eval("YX_ID")%>">显示</a> <a href="?YX_FS=NSJ&YX_MID=<%#Eval("YX_ID")%>">隐藏</a> <a href="?YX_FS=Del&YX_MID=<%#Eval("YX_ID")%>">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" /> <asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" /> <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
网站名称<asp:TextBox ID="YX_fcname" runat="server" /><br />
<asp:RadioButton ID="RadioButton1" runat="server" GroupName="lx" Text="图片" /><asp:RadioButton ID="RadioButton2" runat="server" GroupName="lx" Text="文字" /><br />
Logo<asp:TextBox ID="imgUrl" runat="server" /><iframe src="YX_Product/YX_Upfile.aspx" width="400" height="40" frameborder="0"></iframe><br />
网址<asp:TextBox ID="YX_fcurl" runat="server" /> <asp:CheckBox ID="tj" runat="server" Text="显示" /><asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
</asp:Panel>
</form>
