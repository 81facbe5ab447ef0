<%@ Page Language="C#" AutoEventWireup="true" CodeFile="admin_tc.aspx.cs" Inherits="admin_tc" %>
