<%@ Application Inherits="DrabeRen.Global" %>
