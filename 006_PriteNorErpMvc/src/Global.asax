<%@ Application Inherits="PriteNor.Erp.Mvc.MvcApplication" Language="C#" %>
