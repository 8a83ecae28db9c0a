<%@ Page Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.Templates.ExternalPressRelease" %>
<%@ Register TagPrefix="uc" TagName="HeadTags" Src="~/UserControls/TemplateHeadTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="ExternalHeader" Src="~/ExternalHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftNavigation" Src="~/UserControls/ExternalLeftNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<%@ Register TagPrefix="uc" TagName="PostingDescription" Src="~/UserControls/PostingDescription.ascx" %>
<html>
<head>
	<uc:HeadTags id="HeadTags1" runat="server" />
	<title><%= HeadTags1.GetPageTitle() %></title>
</head>
<body>
<form id="Form1" runat="server">
	<uc:ExternalHeader id="ExternalHeader1" runat="server" />
	<uc:LeftNavigation id="ExternalLeftNavigation1" runat="server" />
	<uc:Console id="CmsSpsConsole1" runat="server" />
	<div id="metaData" runat="server">
		<table>
			<tr><td>Summary image</td><td id="summaryImageDesc" runat="server"></td></tr>
			<tr><td>Description</td><td id="descriptionDesc" runat="server"></td></tr>
		</table>
	</div>
	<uc:PostingDescription id="PostingDescription1" runat="server" />
</form>
</body>
</html>
