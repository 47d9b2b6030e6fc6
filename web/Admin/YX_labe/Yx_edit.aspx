<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_edit.aspx.cs" Inherits="Admin_YX_labe_Yx_edit" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
<form id="form1" runat="server">
<asp:DropDownList ID="DropDown_name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDown_name_SelectedIndexChanged" />
<asp:TextBox ID="TextBox2" runat="server" /> <asp:TextBox ID="TextBox1" runat="server" ReadOnly="true" />
<asp:Button ID="But_xg" runat="server" Text="修  改" OnClick="But_xg_Click" /> <asp:Button ID="But_sc" runat="server" Text="删除" OnClick="But_sc_Click" />
<asp:DataGrid ID="DataG" runat="server" AllowPaging="true" AutoGenerateColumns="false" OnItemCommand="DataG_ItemCommand" OnEditCommand="DataG_EditCommand" OnPageIndexChanged="DataG_PageIndexChanged"><Columns>
<asp:BoundColumn DataField="yx_id" /><asp:BoundColumn DataField="yx_name" /><asp:ButtonColumn CommandName="Delete" Text="删除" /><asp:EditCommandColumn EditText="编辑" />
</Columns></asp:DataGrid>
</form>
