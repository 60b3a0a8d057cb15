<%@ Application Codebehind="Global.asax.cs" Inherits="FinalProject_EAD.MvcApplication" Language="C#" %>
