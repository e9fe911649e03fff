<%@ Page Language="C#" EnableSessionState="True" %>
<%@ Import Namespace="Neodynamic.SDK.Web" %>
<% string site = Request.Url.GetLeftPart(UriPartial.Authority) + Request.ApplicationPath.TrimEnd('/'); %>
<!DOCTYPE html>
<html>
<head><title>Client print</title></head>
<body>
<%-- The generated scripts call jQuery: a real page loads it before these tags. --%>
<button onclick="jsWebClientPrint.getPrinters()">Printers</button>
<button onclick="jsWebClientPrint.print('printer=' + encodeURIComponent(prompt('Printer name')))">Print</button>
<%= WebClientPrint.CreateWcppDetectionScript(site + "/WebClientPrint.ashx", Session.SessionID) %>
<%= WebClientPrint.CreateScript(site + "/WebClientPrint.ashx", site + "/PrintJob.ashx", Session.SessionID) %>
</body>
</html>
