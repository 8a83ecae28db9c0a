<%@ Application Inherits="CmsSharePointConnector.Global" %>
