<%@ Page Language="c#" AutoEventWireup="false" Inherits="DrabeRen.Templates.InternalChannelScript" %>
<%@ Register TagPrefix="sps" Namespace="Microsoft.SharePoint.Portal.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="spw" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="uc" TagName="McmsHeadTags" Src="~/McmsHomeport/McmsHeadTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="RootHeader" Src="~/RootHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="RootFooter" Src="~/RootFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<html>
<head>
	<uc:McmsHeadTags id="McmsHeadTags1" runat="server" />
	<title><%= McmsHeadTags1.GetPageTitle() %></title>
</head>
<body>
<form id="Form1" runat="server">
	<sps:ShowMessageToNonScriptableClients id="ShowMessageToNonScriptableClients1" runat="server" />
	<sps:CustomCSSResourceElement id="CustomCSSResourceElement1" runat="server" />
	<spw:Theme id="Theme1" runat="server" />
	<sps:PageHeader id="PageHeaderID" runat="server" />
	<sps:WebProperty id="WebProperty1" runat="server" />
	<sps:CategoryProperty id="CategoryProperty1" runat="server" />
	<sps:EditModeSettingsLink id="EditModeSettingsLink1" runat="server" />
	<sps:PageLevelError id="PageLevelError" runat="server" />
	<uc:RootHeader id="RootHeader1" runat="server" />
	<uc:Console id="CmsSpsConsole1" runat="server" />
	<table><tr><td id="channelListing" runat="server"></td></tr></table>
	<uc:RootFooter id="RootFooter1" runat="server" />
</form>
</body>
</html>
