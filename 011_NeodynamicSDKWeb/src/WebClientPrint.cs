using System;
using System.Text;


namespace Neodynamic.SDK.Web
{
	/// <summary>
	/// Using the WebClientPrint class, you can tell the browser to print files like PDF, Image, PS, ZPL, EPL, JS, CS, Text, TXT, RAW, XML, Crystal Reports that are stored in the web server. This class also allows to print files stored in client machine as local files in 'file' format.
	/// </summary>

    public class WebClientPrint
    {
		const string GEN_WCP_SCRIPT_VERSION = "v4.0.0.0";
		const string GEN_WCP_SCRIPT_URL = "u";
		const string GEN_DETECT_WCPP_SCRIPT = "d";
		
		const string WCP_SCRIPT_AXD_GET_PRINTERS = "getPrinters";
		const string WCP_SCRIPT_AXD_GET_PRINTERSINFO = "getPrintersInfo";
		const string WCPP_SET_PRINTERS = "printers";
		const string WCPP_SET_PRINTERS_INFO = "printersInfo";
		const string WCP_SCRIPT_AXD_GET_WCPPVERSION = "getWcppVersion";
		const string WCPP_SET_VERSION = "wcppVer";
		
		const string URL_PRINT_JOB = "URL_PRINT_JOB";
		
		const string URL_WCP_AXD_WITH_GET_PRINTERS_COMMAND = "URL_WCP_AXD_WITH_GET_PRINTERS_COMMAND";
		const string URL_WCP_AXD_WITH_GET_PRINTERSINFO_COMMAND = "URL_WCP_AXD_WITH_GET_PRINTERSINFO_COMMAND";
		const string URL_WCP_AXD_GET_PRINTERS = "URL_WCP_AXD_GET_PRINTERS";
		const string URL_WCP_AXD_GET_PRINTERSINFO = "URL_WCP_AXD_GET_PRINTERSINFO";
		const string URL_WCP_AXD_WITH_GET_WCPPVERSION_COMMAND = "URL_WCP_AXD_WITH_GET_WCPPVERSION_COMMAND";
		const string URL_WCP_AXD_GET_WCPPVERSION = "URL_WCP_AXD_GET_WCPPVERSION";

		const string QUESTION_CHAR = "?";
		const string AMPERSAND_CHAR = "&";
		const string EQUAL_CHAR = "=";
		
		const string SID = "sid";
		const string PING = "wcppping";
		const string NEO_HTML_ID = "<<<-NEO-HTML-ID->>>";
		const string NEO_PING_URL = "<<<-NEO-PING-URL->>>";
		const string NEO_USER_HAS_WCPP = "<<<-NEO-USER-HAS-WCPP->>>";
		const string NEO_SESSION_ID = "<<<-NEO-SESSION-ID->>>";
		
		const string CLIENT_PRINT_URL_PARAM = "clientPrint";

		/// <summary>
		/// The quoted URL_* tokens and the session token are placeholders filled by GenerateScript.
		/// The script calls jQuery ($) and the page-defined wcpp* timing variables and wcpGet*
		/// callbacks. Polling runs every step_ms until the timeout, unless a delay variable is set,
		/// in which case it makes a single request.
		/// </summary>
		const string WCP_SCRIPT = "var jsWebClientPrint=(function(){var setA=function(){var e_id='id_'+new Date().getTime();if(window.chrome){$('body').append('<a id=\"'+e_id+'\"></a>');$('#'+e_id).attr('href','webclientprintiv:'+arguments[0]);var a=$('a#'+e_id)[0];var evObj=document.createEvent('MouseEvents');evObj.initEvent('click',true,true);a.dispatchEvent(evObj)}else{$('body').append('<iframe name=\"'+e_id+'\" id=\"'+e_id+'\" width=\"1\" height=\"1\" style=\"visibility:hidden;position:absolute\" />');$('#'+e_id).attr('src','webclientprintiv:'+arguments[0])}setTimeout(function(){$('#'+e_id).remove()},5000)};return{print:function(){setA('URL_PRINT_JOB'+(arguments.length==1?'&'+arguments[0]:''))},getPrinters:function(){setA('URL_WCP_AXD_WITH_GET_PRINTERS_COMMAND'+'<<<-NEO-SESSION-ID->>>');var delay_ms=(typeof wcppGetPrintersDelay_ms==='undefined')?0:wcppGetPrintersDelay_ms;if(delay_ms>0){setTimeout(function(){$.get('URL_WCP_AXD_GET_PRINTERS'+'<<<-NEO-SESSION-ID->>>',function(data){if(data.length>0){wcpGetPrintersOnSuccess(data)}else{wcpGetPrintersOnFailure()}})},delay_ms)}else{var fncGetPrinters=setInterval(getClientPrinters,wcppGetPrintersTimeoutStep_ms);var wcpp_count=0;function getClientPrinters(){if(wcpp_count<=wcppGetPrintersTimeout_ms){$.get('URL_WCP_AXD_GET_PRINTERS'+'<<<-NEO-SESSION-ID->>>',{'_':$.now()},function(data){if(data.length>0){clearInterval(fncGetPrinters);wcpGetPrintersOnSuccess(data)}});wcpp_count+=wcppGetPrintersTimeoutStep_ms}else{clearInterval(fncGetPrinters);wcpGetPrintersOnFailure()}}}},getPrintersInfo:function(){setA('URL_WCP_AXD_WITH_GET_PRINTERSINFO_COMMAND'+'<<<-NEO-SESSION-ID->>>');var delay_ms=(typeof wcppGetPrintersDelay_ms==='undefined')?0:wcppGetPrintersDelay_ms;if(delay_ms>0){setTimeout(function(){$.get('URL_WCP_AXD_GET_PRINTERSINFO'+'<<<-NEO-SESSION-ID->>>',function(data){if(data.length>0){wcpGetPrintersOnSuccess(data)}else{wcpGetPrintersOnFailure()}})},delay_ms)}else{var fncGetPrintersInfo=setInterval(getClientPrintersInfo,wcppGetPrintersTimeoutStep_ms);var wcpp_count=0;function getClientPrintersInfo(){if(wcpp_count<=wcppGetPrintersTimeout_ms){$.get('URL_WCP_AXD_GET_PRINTERSINFO'+'<<<-NEO-SESSION-ID->>>',{'_':$.now()},function(data){if(data.length>0){clearInterval(fncGetPrintersInfo);wcpGetPrintersOnSuccess(data)}});wcpp_count+=wcppGetPrintersTimeoutStep_ms}else{clearInterval(fncGetPrintersInfo);wcpGetPrintersOnFailure()}}}},getWcppVer:function(){setA('URL_WCP_AXD_WITH_GET_WCPPVERSION_COMMAND'+'<<<-NEO-SESSION-ID->>>');var delay_ms=(typeof wcppGetVerDelay_ms==='undefined')?0:wcppGetVerDelay_ms;if(delay_ms>0){setTimeout(function(){$.get('URL_WCP_AXD_GET_WCPPVERSION'+'<<<-NEO-SESSION-ID->>>',function(data){if(data.length>0){wcpGetWcppVerOnSuccess(data)}else{wcpGetWcppVerOnFailure()}})},delay_ms)}else{var fncWCPP=setInterval(getClientVer,wcppGetVerTimeoutStep_ms);var wcpp_count=0;function getClientVer(){if(wcpp_count<=wcppGetVerTimeout_ms){$.get('URL_WCP_AXD_GET_WCPPVERSION'+'<<<-NEO-SESSION-ID->>>',{'_':$.now()},function(data){if(data.length>0){clearInterval(fncWCPP);wcpGetWcppVerOnSuccess(data)}});wcpp_count+=wcppGetVerTimeoutStep_ms}else{clearInterval(fncWCPP);wcpGetWcppVerOnFailure()}}}},send:function(){setA.apply(this,arguments)}}})();";
		/// <summary>
		/// The HTML-ID, ping-URL and user-has-WCPP tokens are filled by GenerateScript. The HTML ID
		/// is also used inside a JS function name, so it must be a valid identifier.
		/// </summary>
		const string DETECT_WCPP_USING_PING_SCRIPT = "var jsWCPP=(function(){var set<<<-NEO-HTML-ID->>>=function(){if(window.chrome){$('#<<<-NEO-HTML-ID->>>').attr('href','webclientprintiv:'+arguments[0]);var a=$('a#<<<-NEO-HTML-ID->>>')[0];var evObj=document.createEvent('MouseEvents');evObj.initEvent('click',true,true);a.dispatchEvent(evObj)}else{$('#<<<-NEO-HTML-ID->>>').attr('src','webclientprintiv:'+arguments[0])}};return{init:function(){if(window.chrome){$('<a />',{id:'<<<-NEO-HTML-ID->>>'}).appendTo('body')}else{$('<iframe />',{name:'<<<-NEO-HTML-ID->>>',id:'<<<-NEO-HTML-ID->>>',width:'1',height:'1',style:'visibility:hidden;position:absolute'}).appendTo('body')}},ping:function(){set<<<-NEO-HTML-ID->>>('<<<-NEO-PING-URL->>>'+(arguments.length==1?'&'+arguments[0]:''));var delay_ms=(typeof wcppPingDelay_ms==='undefined')?0:wcppPingDelay_ms;if(delay_ms>0){setTimeout(function(){$.get('<<<-NEO-USER-HAS-WCPP->>>',function(data){if(data.length>0){wcppDetectOnSuccess(data)}else{wcppDetectOnFailure()}})},delay_ms)}else{var fncWCPP=setInterval(getWCPPVer,wcppPingTimeoutStep_ms);var wcpp_count=0;function getWCPPVer(){if(wcpp_count<=wcppPingTimeout_ms){$.get('<<<-NEO-USER-HAS-WCPP->>>',{'_':$.now()},function(data){if(data.length>0){clearInterval(fncWCPP);wcppDetectOnSuccess(data)}});wcpp_count+=wcppPingTimeoutStep_ms}else{clearInterval(fncWCPP);wcppDetectOnFailure()}}}}}})();$(document).ready(function(){jsWCPP.init();jsWCPP.ping()});";

		/// <summary>
        /// Creates the client print script including the necessary JavaScript for process printing at the client side
        /// </summary>
		/// <param name="webClientPrintAbsoluteUrl">The absolute URL to WebClientPrint.aspx (ASP.NET) or WebClientPrint.ashx (ASP.NET Core) located in your web site.</param>
		/// <param name="clientPrintJobAbsoluteUrl">The absolute URL to ClientPrintJob.aspx (ASP.NET) or ClientPrintJob.ashx (ASP.NET Core) located in your web site.</param>
		/// <param name="sessionID">The session ID string that uniquely identifies this user. Use this parameter if sticky sessions are turned off.</param>		
        /// <returns>The html script element string containing JavaScript for process printing at the client side</returns>
        public static string CreateScript(string webClientPrintAbsoluteUrl, string clientPrintJobAbsoluteUrl, string sessionID)
        {
			return PrivGetScript(webClientPrintAbsoluteUrl, clientPrintJobAbsoluteUrl, sessionID);
        }
		
		/// <summary>
		/// The returned tag makes the browser request webClientPrintAbsoluteUrl with "u=" and
		/// "sid=". GenerateScript turns that request into the print script.
		/// </summary>
		static string PrivGetScript(string webClientPrintAbsoluteUrl, string clientPrintJobAbsoluteUrl, string sessionID)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<script src=\"");
			sb.Append(webClientPrintAbsoluteUrl);
			sb.Append(QUESTION_CHAR);
			sb.Append(GEN_WCP_SCRIPT_VERSION);
			sb.Append(AMPERSAND_CHAR);
			// Ticks change on every call, so each page load requests a different script URL.
			sb.Append(DateTime.Now.Ticks.ToString());
			sb.Append(AMPERSAND_CHAR);
			sb.Append(SID);
			sb.Append(EQUAL_CHAR);
			sb.Append(sessionID);
			sb.Append(AMPERSAND_CHAR);
			sb.Append(GEN_WCP_SCRIPT_URL);
			sb.Append(EQUAL_CHAR);
			// The print-job URL is Base64-encoded so that its own '?', '&' and '=' do not break
			// this query string. GenerateScript decodes it.
			sb.Append(Convert.ToBase64String(ASCIIEncoding.UTF8.GetBytes(clientPrintJobAbsoluteUrl)));
			sb.Append("\" type=\"text/javascript\"></script>");
			
			return sb.ToString();
		}

		/// <summary>
        /// Returns an array of bytes containing the script to perform WCP's operations.
        /// </summary>
		/// <param name="webClientPrintAbsoluteUrl">The absolute URL to WebClientPrint.aspx (ASP.NET) or WebClientPrint.ashx (ASP.NET Core) located in your web site.</param>		
        /// <param name="queryString">The string that contains the client's request.</param>
        /// <returns>An array of bytes containing the script to perform WCP's operations.</returns>
        public static byte[] GenerateScript(string webClientPrintAbsoluteUrl, string queryString)
        {
            if (!String.IsNullOrEmpty(queryString))
            {
                // A leading '?' is dropped so the first parameter can match StartsWith(key + "=").
                string[] qs = (queryString.StartsWith("?") ? queryString.Substring(1) : queryString).Split('&');

                
                // The check is a substring match, so any parameter containing "u=" selects this
                // branch.
                if (QueryStringContainsValue(qs, GEN_WCP_SCRIPT_URL + "="))
                {
                    string b64 = QueryStringGetValue(qs, GEN_WCP_SCRIPT_URL);
                    string sid = QueryStringGetValue(qs, SID);
                    // Convert.FromBase64String throws FormatException if the "u" value is not
                    // valid Base64.
                    string clientPrintUrl = ASCIIEncoding.UTF8.GetString(Convert.FromBase64String(b64));
					// If the URL already has a query, '&' is used, otherwise '?'. For example,
					// "/job" becomes "/job?clientPrint" and "/job?a=1" becomes
					// "/job?a=1&clientPrint".
					if (clientPrintUrl.IndexOf(QUESTION_CHAR) > 0)
		             		clientPrintUrl += AMPERSAND_CHAR;
						else
		             		clientPrintUrl += QUESTION_CHAR;
		            clientPrintUrl += CLIENT_PRINT_URL_PARAM;
					clientPrintUrl = JsStringEncode(clientPrintUrl);
					sid = JsStringEncode(sid);
					
					string pWCPAbsURL = JsStringEncode(webClientPrintAbsoluteUrl);

                    // These values end with "sid=" because the session-ID token is replaced after
                    // them and appended there.
                    string pWCPAxdURLG = "-getPrinters:" + pWCPAbsURL + QUESTION_CHAR + SID + EQUAL_CHAR;
                    string pWCPAxdGetPr = pWCPAbsURL + QUESTION_CHAR + WCP_SCRIPT_AXD_GET_PRINTERS + AMPERSAND_CHAR + SID + EQUAL_CHAR;

                    string pWCPAxdURLG2 = "-getPrintersInfo:" + pWCPAbsURL + QUESTION_CHAR + SID + EQUAL_CHAR;
                    string pWCPAxdGetPr2 = pWCPAbsURL + QUESTION_CHAR + WCP_SCRIPT_AXD_GET_PRINTERSINFO + AMPERSAND_CHAR + SID + EQUAL_CHAR;

                    string pWCPAxdURLG3 = "-getWcppVersion:" + pWCPAbsURL + QUESTION_CHAR + SID + EQUAL_CHAR;
                    string pWCPAxdWCPPVer = pWCPAbsURL + QUESTION_CHAR + WCP_SCRIPT_AXD_GET_WCPPVERSION + AMPERSAND_CHAR + SID + EQUAL_CHAR;

                    // URL_WCP_AXD_GET_PRINTERS is a prefix of URL_WCP_AXD_GET_PRINTERSINFO, so the
                    // INFO tokens must be replaced first. The session ID must be replaced last,
                    // after the URLs ending in "sid=" are in place.
                    return ASCIIEncoding.UTF8.GetBytes(WCP_SCRIPT.Replace(URL_PRINT_JOB, clientPrintUrl)
                        .Replace(URL_WCP_AXD_GET_PRINTERSINFO, pWCPAxdGetPr2)
                        .Replace(URL_WCP_AXD_WITH_GET_PRINTERSINFO_COMMAND, pWCPAxdURLG2)

                        .Replace(URL_WCP_AXD_WITH_GET_PRINTERS_COMMAND, pWCPAxdURLG)
                        .Replace(URL_WCP_AXD_GET_PRINTERS, pWCPAxdGetPr)

                        .Replace(URL_WCP_AXD_WITH_GET_WCPPVERSION_COMMAND, pWCPAxdURLG3)
                        .Replace(URL_WCP_AXD_GET_WCPPVERSION, pWCPAxdWCPPVer)

                        .Replace(NEO_SESSION_ID, sid));
                }
                
                if (QueryStringContainsValue(qs, GEN_DETECT_WCPP_SCRIPT + "="))
                {
                    // In the detection request, the "d" value carries the session ID.
                    string sid = QueryStringGetValue(qs, GEN_DETECT_WCPP_SCRIPT);

                    // The ID is "i" plus three hex digits, so it starts with a letter even when
                    // the GUID starts with a digit. It is random per request.
                    string htmlId = "i" + Guid.NewGuid().ToString("N").Substring(0, 3);

                    // The ping URL and the polled URL share the same base; only the ping adds
                    // "&wcppping".
                    string pWCPPingURL = JsStringEncode(webClientPrintAbsoluteUrl + QUESTION_CHAR + SID + "=" + sid);
                    string pUserHasWCPP = pWCPPingURL;

                    return ASCIIEncoding.UTF8.GetBytes(DETECT_WCPP_USING_PING_SCRIPT.Replace(NEO_HTML_ID, htmlId)
                        .Replace(NEO_PING_URL, pWCPPingURL + AMPERSAND_CHAR + PING)
                        .Replace(NEO_USER_HAS_WCPP, pUserHasWCPP));

                }
            }
            
            // Null is returned when the query string is empty or holds neither "u=" nor "d=".
            return null;
        }

		static string JsStringEncode(string value)
		{
			if (String.IsNullOrEmpty(value)) return "";
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// This matches a substring anywhere in any parameter, not only whole keys.
		/// </summary>
		static bool QueryStringContainsValue(string[] queryString, string val)
		{
			if ((queryString != null) && (queryString.Length > 0))
			{
				foreach(string q in queryString) if (q.Contains(val)) return true;
			}
			
			return false;
		}

		/// <summary>
		/// Only an exact "key=" prefix matches, and the first match wins. A missing key gives "".
		/// </summary>
		static string QueryStringGetValue(string[] queryString, string key)
		{
			if ((queryString != null) && (queryString.Length > 0))
			{
				foreach (string data in queryString)
				{
						if (data.StartsWith(key + "=")) return data.Substring(key.Length + 1);
				}
			}
			
			return "";
		}

        /// <summary>
        /// Returns the type of the WCP's request (ProcessRequestType).
        /// </summary>
        /// <param name="queryString">The string that contains the WCP's request.</param>
        /// <returns>The WCP's request type (ProcessRequestType)</returns>
        public static RequestType GetProcessRequestType(string queryString)
        {
            string[] qs = (queryString.StartsWith("?") ? queryString.Substring(1) : queryString).Split('&');

            // Every request type except detect-script generation carries "sid=".
            if (QueryStringContainsValue(qs, SID + "="))
            {
				
				// The ping is checked first, so a ping request is always treated as a version
				// report.
				if (QueryStringContainsValue(qs, PING))
					return RequestType.ClientSetWcppVersion;
				
		        if (QueryStringContainsValue(qs, WCPP_SET_VERSION + "="))
		        {
		        	return RequestType.ClientSetWcppVersion;
		        }
		        else if (QueryStringContainsValue(qs, WCPP_SET_PRINTERS + "="))
		        {
		        	return RequestType.ClientSetInstalledPrinters;
		        }
		        else if (QueryStringContainsValue(qs, WCPP_SET_PRINTERS_INFO))
		        {
		        	return RequestType.ClientSetInstalledPrintersInfo;
		        }
		        else if (QueryStringContainsValue(qs, WCP_SCRIPT_AXD_GET_PRINTERSINFO))
		        {
                    return RequestType.ClientGetInstalledPrintersInfo;
		        }
		        else if (QueryStringContainsValue(qs, WCP_SCRIPT_AXD_GET_WCPPVERSION))
		        {
                    return RequestType.ClientGetWcppVersion;
		        }
		        else if (QueryStringContainsValue(qs, WCP_SCRIPT_AXD_GET_PRINTERS))
		        {
                    return RequestType.ClientGetInstalledPrinters;
		        }
		        else if (QueryStringContainsValue(qs, GEN_WCP_SCRIPT_URL + "="))
		        {
		        	return RequestType.GenPrintScript;
		        }
				else
				{
					//WCPP v4 was not detected at the client side
					return RequestType.ClientGetWcppVersion;
				}
            }
            else if (QueryStringContainsValue(qs, GEN_DETECT_WCPP_SCRIPT + "="))
            {
                return RequestType.GenWcppDetectScript;
            }

            // A query with neither "sid=" nor "d=" throws ArgumentException.
            throw new System.ArgumentException("No valid ProcessRequestType was found in the specified QueryString.");

        }

        /// <summary>
        /// Creates the script element including the JavaScript for detecting if the WCPP v4 is installed at the client side
        /// </summary>
        /// <param name="webClientPrintAbsoluteUrl">The absolute URL to WebClientPrint.aspx (ASP.NET) or WebClientPrint.ashx (ASP.NET Core) located in your web site.</param>
        /// <param name="sessionID">The session ID string that uniquely identifies this user. Use this parameter if sticky sessions are turned off.</param>		
        /// <returns>The html script element containing JavaScript for detecting if the WCPP v4 is installed at the client side</returns>
        public static string CreateWcppDetectionScript(string webClientPrintAbsoluteUrl, string sessionID)
        {
            return PrivGetWcppDetectionScript(webClientPrintAbsoluteUrl, sessionID);
        }

        /// <summary>
        /// The "d" key holds the session ID here; GenerateScript reads it back from the same key.
        /// </summary>
        static string PrivGetWcppDetectionScript(string webClientPrintAbsoluteUrl, string sessionID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script src=\"");
            sb.Append(webClientPrintAbsoluteUrl);
            sb.Append(QUESTION_CHAR);
            sb.Append(GEN_DETECT_WCPP_SCRIPT);//appending the reserved key specifying the wcpp v4 detection script
            sb.Append("=");
            sb.Append(sessionID);
            sb.Append("\" type=\"text/javascript\"></script>");

            return sb.ToString();
        }

        /// <summary>
		/// Tries to send a print job and returns a value indicating whether the operation was performed.
		/// </summary>
		/// <param name="queryString">The string that contains the client print job.</param>
		/// <returns>A bool value set to true if the client printJob was performed; otherwise, false.</returns>
        public static bool ProcessPrintJob(string queryString)
        {
			if (String.IsNullOrEmpty(queryString))
				return false;
			
            string[] qs = (queryString.StartsWith("?") ? queryString.Substring(1) : queryString).Split('&');
            // This is true when any parameter contains "clientPrint". That is the marker
            // GenerateScript appends to the print-job URL.
            return (QueryStringContainsValue(qs, CLIENT_PRINT_URL_PARAM));
        }

		/// <summary>
        /// Gets or sets the license owner.
        /// </summary>
        /// <value>
        /// The license owner.
        /// </value>
        public static string LicenseOwner { get; set; }

		/// <summary>
        /// Gets or sets the license key.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        public static string LicenseKey { get; set; }
		
    }
}
