<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="GalleryPage.aspx.cs" Inherits="GalleryPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DataList ID="DataList2" runat="server" RepeatColumns="5" RepeatDirection="Horizontal">
        <ItemTemplate><a href='ddt_xx.aspx?id=<%# Eval("myid") %>'><img src='image_photo/<%# Eval("imgname") %>' width="100" /><br /><%# HttpUtility.HtmlEncode(Eval("name")) %></a></ItemTemplate>
    </asp:DataList>
    第<asp:Label ID="Label1" runat="server" />页/共<asp:Label ID="Label2" runat="server" />页 共<asp:Label ID="Label3" runat="server" />张
    <asp:HyperLink ID="HyperLink1" runat="server">首页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink2" runat="server">上一页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink3" runat="server">下一页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink4" runat="server">尾页</asp:HyperLink>
</asp:Content>
