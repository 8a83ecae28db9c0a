<%@ Page Language="c#" AutoEventWireup="false" Inherits="DrabeRen.Templates.PressRelease" %>
<%@ Register TagPrefix="cms" Namespace="Microsoft.ContentManagement.WebControls" Assembly="Microsoft.ContentManagement" %>
<%@ Register TagPrefix="sps" Namespace="Microsoft.SharePoint.Portal.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="spw" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="uc" TagName="HeadTags" Src="~/UserControls/HTMLHeadTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="RootHeader" Src="~/RootHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="RootFooter" Src="~/RootFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<%@ Register TagPrefix="uc" TagName="PostingDescription" Src="~/UserControls/PostingDescription.ascx" %>
<html>
<head>
	<uc:HeadTags id="HeadTags1" runat="server" />
	<title><%= HeadTags1.GetPageTitle() %></title>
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
	<uc:PostingDescription id="PostingDescription1" runat="server" />
	<cms:HtmlPlaceholderControl id="Title" runat="server" PlaceholderToBind="Title" />
	<cms:HtmlPlaceholderControl id="Htmlplaceholdercontrol1" runat="server" PlaceholderToBind="Summary" />
	<cms:HtmlPlaceholderControl id="BodyText" runat="server" PlaceholderToBind="Body" />
	<uc:RootFooter id="RootFooter1" runat="server" />
</form>
</body>
</html>
