<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Del_dtt.aspx.cs" Inherits="Del_dtt" %>
