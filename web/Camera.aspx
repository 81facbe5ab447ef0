<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" %>
<%-- Stands in for the site's camera, which is missing: saves the picked image in image_photo/ under a new name and hands that name to UploadPage.aspx. --%>
<script runat="server">
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (!FileUpload1.HasFile)
            return;
        string filename = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(FileUpload1.FileName);
        FileUpload1.SaveAs(Server.MapPath("image_photo/" + filename));
        Response.Redirect("UploadPage.aspx?filename=" + filename);
    }
</script>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
</asp:Content>
