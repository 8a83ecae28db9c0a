<%@ Page Language="c#" AutoEventWireup="false" Inherits="Examples.Default" %>
<%@ Register TagPrefix="mcms" Namespace="McmsSpsWebControlLibrary" Assembly="McmsSpsWebControlLibrary" %>
<%@ Register TagPrefix="wmp" Namespace="NORROTRO.WindowsMediaPlayerControlLibrary" Assembly="WelviTec" %>
<html>
<head>
	<title>Library example</title>
</head>
<body>
<form id="Form1" runat="server">
	<mcms:McmsBreadcrumbControl id="Breadcrumb" runat="server" ChannelName="DisplayName" />
	<h2>Media player</h2>
	<wmp:WindowsMediaPlayerControl id="Player" runat="server" PlaceholderToBind="Video" WmpWidth="320" WmpHeight="240" />
	<h2>Summary of the examples</h2>
	<mcms:McmsSummary id="Summary" runat="server" SummaryChannel="/Channels/Examples/" HiddenPage="Tips" McmsPhName="Text" McmsObjectName="DisplayName" CharactersToShow="24" />
	<h2>Localization</h2>
	<p>Display name of Home: <asp:Literal id="DisplayName" runat="server" /></p>
	<p>Image URL: <asp:Literal id="ImageUrl" runat="server" /></p>
	<div id="CleanHtml" runat="server"></div>
</form>
</body>
</html>
