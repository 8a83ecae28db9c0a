<%@ Control Language="c#" AutoEventWireup="false" Inherits="DrabeRen.RootFooter" %>
<div class="footer">
	<asp:Literal id="LTFooterContactUs" runat="server" /> |
	<asp:Literal id="LTFooterEmail" runat="server" /> |
	<asp:Literal id="LTFooterCopyRight" runat="server" /> |
	<asp:Literal id="LTFooterPrivacyStatement" runat="server" /> |
	<asp:Literal id="LTFooterAccessibility" runat="server" />
</div>
