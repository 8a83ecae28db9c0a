<%@ Page Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.Templates.InternalPressRelease" %>
<%@ Register TagPrefix="cms" Namespace="Microsoft.ContentManagement.WebControls" Assembly="Microsoft.ContentManagement" %>
<%@ Register TagPrefix="uc" TagName="HeadTags" Src="~/UserControls/TemplateHeadTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="RootHeader" Src="~/RootHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<%@ Register TagPrefix="uc" TagName="PostingDescription" Src="~/UserControls/PostingDescription.ascx" %>
<html>
<head>
	<uc:HeadTags id="HeadTags1" runat="server" />
	<title><%= HeadTags1.GetPageTitle() %></title>
</head>
<body>
<form id="Form1" runat="server">
	<uc:RootHeader id="RootHeader1" runat="server" />
	<uc:Console id="CmsSpsConsole1" runat="server" />
	<div id="metaData" runat="server">
		<table>
			<tr><td>Summary image</td><td id="summaryImageDesc" runat="server"></td></tr>
			<tr><td>Description</td><td id="descriptionDesc" runat="server"></td></tr>
		</table>
	</div>
	<uc:PostingDescription id="PostingDescription1" runat="server" />
	<cms:HtmlPlaceholderControl id="Title" runat="server" PlaceholderToBind="Title" />
	<cms:SingleImagePlaceholderControl id="SummaryImage" runat="server" PlaceholderToBind="SummaryImage" />
	<cms:SingleImagePlaceholderControl id="Image" runat="server" PlaceholderToBind="Image" />
	<cms:HtmlPlaceholderControl id="Caption" runat="server" PlaceholderToBind="Caption" />
	<cms:HtmlPlaceholderControl id="Byline" runat="server" PlaceholderToBind="Byline" />
	<cms:HtmlPlaceholderControl id="Htmlplaceholdercontrol1" runat="server" PlaceholderToBind="Summary" />
	<cms:HtmlPlaceholderControl id="BodyText" runat="server" PlaceholderToBind="BodyText" />
</form>
</body>
</html>
