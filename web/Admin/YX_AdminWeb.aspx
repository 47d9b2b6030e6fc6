<%@ Page Language="C#" %>
<html><head><title>管理后台</title></head>
<frameset rows="40,*"><frame src="YX_AdminTop.aspx" name="topFrame"><frameset cols="160,*"><frame src="Default.aspx" name="leftFrame"><frame src="YX_readme.aspx" name="mainFrame"></frameset></frameset></html>
