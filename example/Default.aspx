<%@ Page Language="C#" %>
<%@ Register TagPrefix="host" Namespace="Host" Assembly="Host" %>
<%@ Register TagPrefix="wpc" Namespace="WebPartCollector.WebPartCollector" Assembly="WebPartCollector" %>
<!DOCTYPE html>
<html>
<head><title>WebPartCollector</title></head>
<body>
    <host:Zone runat="server">
        <wpc:WebPartCollector ID="collector" runat="server" Title="Webpart Collector" />
    </host:Zone>
</body>
</html>
