<%@ Control Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.ExternalSearchHeader" %>
<%@ Register TagPrefix="mcms" Namespace="McmsSpsWebControlLibrary" Assembly="McmsSpsWebControlLibrary" %>
<mcms:McmsGlobalNavigationControl id="McmsGlobalNavigationControl1" runat="server" StartChannel="CmsSharePointConnector" Separator="|" />
