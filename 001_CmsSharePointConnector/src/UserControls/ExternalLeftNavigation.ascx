<%@ Control Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.UserControls.ExternalLeftNavigation" %>
<%@ Register TagPrefix="mcms" Namespace="McmsSpsWebControlLibrary" Assembly="McmsSpsWebControlLibrary" %>
<mcms:McmsNavigationControl id="McmsLeftNavigationControl" runat="server" CssClass="leftNavigation" />
<asp:Literal id="LTPoweredBy" runat="server" />
