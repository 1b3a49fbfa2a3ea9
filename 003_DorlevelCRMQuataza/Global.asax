<%@ Application Inherits="Dorlevel.CRM.Quataza.QuatazaApplication" Language="C#" %>
