<%@ Application Inherits="Dorlevel.CRM.MailUtil.NCrmMailUtilApplication" Language="C#" %>
