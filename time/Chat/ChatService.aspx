<%@ Page Language="C#" Inherits="Chat.ChatService" %>
