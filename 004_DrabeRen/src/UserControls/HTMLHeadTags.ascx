<%@ Control Language="c#" AutoEventWireup="false" Inherits="DrabeRen.UserControls.HeadTags" %>
<%@ Register TagPrefix="cms" Namespace="Microsoft.ContentManagement.WebControls" Assembly="Microsoft.ContentManagement" %>
<cms:RobotMetaTag id="RobotMetaTag1" runat="server" />
<asp:Literal id="LTHeadTagsTitle" runat="server" />
