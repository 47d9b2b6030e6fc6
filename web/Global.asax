<%@ Application Language="C#" Inherits="GlobalApplication" %>
