<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Del_plok.aspx.cs" Inherits="Del_plok" %>
