<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_News.aspx.cs" Inherits="ASP.Admin_channel_YX_News" %>
<%@ Register Src="~/VipUser/Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<%@ Register Src="~/VipUser/Left_vip.ascx" TagName="Left_vip" TagPrefix="uc" %>
<%@ Register Src="~/VipUser/Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc" %>
<%@ Register Src="Article_Classl.ascx" TagName="Article_Classl" TagPrefix="uc" %>
<html><body><form id="form1" runat="server">
<uc:Top_vip ID="top_vip1" runat="server" /><uc:Left_vip ID="left_vip2" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" Text="我的文章" /> <asp:HyperLink ID="HyperLink2" runat="server" Text="发表文章" />
<asp:Panel ID="Panel1" runat="server">
分类<uc:Article_Classl ID="news" runat="server" /> 标题<asp:TextBox ID="CH2" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="CH2" ErrorMessage="请填写标题" />
<input id="CH14" type="checkbox" runat="server" />推荐 <input id="CH16" type="checkbox" runat="server" />热门 <input id="CH15" type="checkbox" runat="server" />置顶 <input id="Checkbox2" type="checkbox" runat="server" />图片 <input id="imgUrl" type="text" runat="server" />
<asp:TextBox ID="FreeTextBox1" runat="server" TextMode="MultiLine" />
<asp:CheckBox ID="CheckBox1" runat="server" Text="已审核" /><asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="发表" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<uc:Article_Classl ID="c5hnews" runat="server" />
<select id="stat" runat="server"><option value="1">全部</option><option value="2">推荐</option><option value="3">热门</option><option value="4">置顶</option><option value="5">已审核</option></select>
<asp:TextBox ID="sj" runat="server" /><asp:Button ID="Button3" runat="server" Text="搜索" OnClick="Button3_Click" />
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate>
<input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /> <a href="<%#Ret_url(Convert.ToInt32(Eval("YX_ID")),Eval("YX_Addtime").ToString())%>"><%#Eval("YX_NewsTitle")%></a> <%#Ret_name(Convert.ToInt32(Eval("YX_NewsClass")))%> <%#Ret_stat(Convert.ToInt32(Eval("YX_NewsSH")),"已审核")%>
<a href="YX_News.aspx?YX_FS=Del&YX_MID=<%#Eval("YX_ID")%>&ChannelID=<%#Eval("YX_ChannelID")%>">删除</a>
</ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" /> <asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" />
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="0">审核</asp:ListItem><asp:ListItem Value="10">取消审核</asp:ListItem><asp:ListItem Value="1">删除</asp:ListItem><asp:ListItem Value="4">推荐</asp:ListItem><asp:ListItem Value="5">取消推荐</asp:ListItem><asp:ListItem Value="2">热门</asp:ListItem><asp:ListItem Value="3">取消热门</asp:ListItem><asp:ListItem Value="6">置顶</asp:ListItem><asp:ListItem Value="7">取消置顶</asp:ListItem><asp:ListItem Value="8">删除本频道全部文章</asp:ListItem><asp:ListItem Value="9">审核本频道全部文章</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</asp:Panel>
<uc:Foot_vip ID="foot_vip3" runat="server" />
</form></body></html>
