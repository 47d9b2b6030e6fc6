<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Managevip_index.aspx.cs" Inherits="VipUser_Managevip_index" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc" %>
<%@ Register Src="Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" /><uc:Left_vip ID="left_vip2" runat="server" /><uc:Foot_vip ID="foot_vip3" runat="server" />
