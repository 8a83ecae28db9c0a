<%@ Page Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.Templates.InternalChannelScript" %>
<%@ Register TagPrefix="uc" TagName="RootHeader" Src="~/RootHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="Console" Src="~/Console/CmsSpsConsole.ascx" %>
<html>
<head>

</head>
<body>
<form id="Form1" runat="server">
	<uc:RootHeader id="RootHeader1" runat="server" />
	<uc:Console id="CmsSpsConsole1" runat="server" />
	<table><tr><td id="channelListing" runat="server"></td></tr></table>
</form>
</body>
</html>
