<%@ Page Language="C#" Inherits="VALTERO.PRIVOLIN.znSystem" %>
<% VALTERO.Model.znUser user = (VALTERO.Model.znUser)Session["User"]; %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理中心 - <%= clientName %></title></head>
<body>
    <div class="header">
        <div class="user"><%= GetUserPannel(user.ID, user.UserName) %></div>
        <div class="tips"><%= GetNotice() %></div>
        <div class="add"><%= GetAdd() %></div>
    </div>
    <div class="nav"><%= GetNavList() %></div>
    <iframe name="conframe" src="about:blank" width="100%" height="600" frameborder="0"></iframe>
    <%= tech %>
</body>
</html>
