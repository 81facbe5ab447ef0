<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="UploadPage.aspx.cs" Inherits="UploadPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Image ID="Image1" runat="server" /><br />
    名字：<asp:TextBox ID="TextBox1" runat="server" /><br />
    说明：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" /><br />
    <asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="返回首页" OnClick="Button2_Click" />
</asp:Content>
