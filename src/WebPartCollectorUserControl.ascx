<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebPartCollector.WebPartCollector.WebPartCollectorUserControl" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<SharePoint:CssRegistration ID="treeview" runat="server" Name="/_layouts/WebPartCollector/jquery.treeview.css" />
<SharePoint:CssRegistration ID="screen" runat="server" Name="/_layouts/WebPartCollector/screen.css" />
<SharePoint:ScriptLink ID="JqueryScriptLink" runat="server" Name="WebPartCollector/jquery.js" />
<SharePoint:ScriptLink ID="JqueryCookieScriptLink" runat="server" Name="WebPartCollector/jquery.cookie.js" />
<SharePoint:ScriptLink ID="JqueryTreeScriptLink" runat="server" Name="WebPartCollector/jquery.treeview.js" />
<asp:Label ID="Label1" runat="server" />
<script type="text/javascript">
    $(function () {
        $("#tree").treeview({ collapsed: true, control: "#sidetreecontrol", persist: "cookie" });
    });
</script>
