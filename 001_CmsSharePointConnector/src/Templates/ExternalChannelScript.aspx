<%@ Page Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.Templates.ExternalChannelScript" %>
<%@ Register TagPrefix="uc" TagName="ExternalSearchHeader" Src="~/ExternalSearchHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftNavigation" Src="~/UserControls/ExternalLeftNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<html>
<head>

</head>
<body>
<form id="Form1" runat="server">
	<uc:ExternalSearchHeader id="ExternalSearchHeader1" runat="server" />
	<uc:LeftNavigation id="ExternalLeftNavigation1" runat="server" />
	<uc:Console id="CmsSpsConsole1" runat="server" />
	<table><tr><td id="channelListing" runat="server"></td></tr></table>
</form>
</body>
</html>
