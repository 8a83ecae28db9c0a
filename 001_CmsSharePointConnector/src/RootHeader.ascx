<%@ Control Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.RootHeader" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<ie:Toolbar id="cmtb" runat="server">
	<asp:Literal id="LTHeaderMcms" runat="server" /> |
	<asp:Literal id="LTHeaderSupport" runat="server" /> |
	<asp:Literal id="LTHeaderSearch" runat="server" /> |
	<asp:Literal id="LTHeaderMicrosoftHome" runat="server" />
</ie:Toolbar>
<asp:Button id="McmsHomeport1" runat="server" Text="Home" />
