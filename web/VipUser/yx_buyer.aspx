<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_buyer.aspx.cs" Inherits="VipUser_yx_buyer" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" />
<a href="?type=1">有效的求购</a> <a href="?type=2">过期的求购</a>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnEditCommand="dg1_EditCommand" OnCancelCommand="dg1_CancelCommand" OnUpdateCommand="dg1_UpdateCommand"><Columns>
<asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%#Eval("YX_ID")%></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%#Eval("YX_ProductName")%> 有效期至<%#sytime(Eval("YX_Proyxq"),Eval("YX_addtime"))%></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%#Eval("YX_KcNum")%></ItemTemplate><EditItemTemplate><asp:TextBox ID="TextBox1" runat="server" Text='<%#Eval("YX_KcNum")%>' /></EditItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn EditText="修改数量" UpdateText="更新" CancelText="取消" />
</Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" OnPageChanged="WebPager1_PageChanged" />
<asp:Button ID="Button1" runat="server" Text="删除所选" OnClick="Button1_Click" />
</form>
