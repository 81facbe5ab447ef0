<%@ Page Language="C#" AutoEventWireup="true" CodeFile="admin_Main.aspx.cs" Inherits="admin_Main" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理大头帖 [DTT V2.0]</title></head>
<body>
    <div><a href="admin_jb.aspx">基本设置</a> | <a href="admin_pwd.aspx">修改密码</a> | <a href="admin_tc.aspx">退出登陆</a></div>
    <asp:DataList ID="DataList2" runat="server" RepeatColumns="5" RepeatDirection="Horizontal">
        <ItemTemplate>
            <a href='Admin_Main_xx.aspx?id=<%# Eval("myid") %>'><img src='image_photo/<%# Eval("imgname") %>' width="100" /><br /><%# HttpUtility.HtmlEncode(Eval("name")) %></a><br />
            浏览<%# Eval("dj") %> 评论<%# Eval("pl") %><br /><%# Eval("addtime") %><br />
            <a href='Del_dtt.aspx?id=<%# Eval("myid") %>&name=<%# Eval("imgname") %>'>删除</a>
        </ItemTemplate>
    </asp:DataList>
    第<asp:Label ID="Label1" runat="server" />页/共<asp:Label ID="Label2" runat="server" />页 共<asp:Label ID="Label3" runat="server" />张
    <asp:HyperLink ID="HyperLink3" runat="server">首页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink1" runat="server">上一页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink2" runat="server">下一页</asp:HyperLink>
    <asp:HyperLink ID="HyperLink4" runat="server">尾页</asp:HyperLink>
</body>
</html>
