<%@ Control Language="c#" AutoEventWireup="false" Inherits="McmsHomeport.McmsHeadTags" %>
