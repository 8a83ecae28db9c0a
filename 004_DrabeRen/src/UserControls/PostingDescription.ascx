<%@ Control Language="c#" AutoEventWireup="false" Inherits="DrabeRen.UserControls.PostingDescription" %>
<textarea id="internalDescription" runat="server" rows="3" cols="60"></textarea>
