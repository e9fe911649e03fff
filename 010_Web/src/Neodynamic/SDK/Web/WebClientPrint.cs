using Neodynamic.SDK.Web;
using System;
using System.Text;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// Possible values for RequestType
    /// </summary> 
    public enum RequestType
    {
        /// <summary>
        /// Request to process a client print job.
        /// </summary>
        GenPrintScript,
        
        /// <summary>
        /// Request to detect the WCPP client tool.
        /// </summary>
        GenWcppDetectScript,

        /// <summary>
        /// Request to set a list of client printers.
        /// </summary>
        ClientSetInstalledPrinters,

        /// <summary>
        /// Request to get a list of client printers.
        /// </summary>
        ClientGetInstalledPrinters,
        
        /// <summary>
        /// Request to set the WCPP version.
        /// </summary>
        ClientSetWcppVersion,
        
        /// <summary>
        /// Request to get the WCPP version.
        /// </summary>
        ClientGetWcppVersion,

        /// <summary>
        /// Request to set a list of client printers including additional information.
        /// </summary>
        ClientSetInstalledPrintersInfo,

        /// <summary>
        /// Request to get a list of client printers including additional information.
        /// </summary>
        ClientGetInstalledPrintersInfo
    }

    /// <summary>
    /// Provides methods and properties for the WebClientPrint service.
    /// </summary>
    public class WebClientPrint
    {
        /// <summary>
        /// These static fields are shared by every request in the process, so assigning them
        /// affects all callers.
        /// </summary>
        static string fLicenseOwner;
        static string fLicenseKey;

        #region Internal Members

        internal static readonly string P_CTR = ResourceStrings.aq(1027973852);
        internal static readonly string P_CPJR = ResourceStrings.aq(1027973871);
        internal static readonly string P_CWP = ResourceStrings.aq(1027973879);
        internal static readonly string CO_CGIP = ResourceStrings.aq(1027973887);
        internal static readonly string P_CSIP = ResourceStrings.aq(1027973901);
        internal static readonly string P_CSIPI = ResourceStrings.aq(1027973927);
        internal static readonly string P_CGIPI = ResourceStrings.aq(1027973942);
        internal static readonly string CO_CGWCPPV = ResourceStrings.aq(1027973957);
        internal static readonly string P_CSWCPPV = ResourceStrings.aq(1027973982);
        internal static readonly string P_WCPPV = ResourceStrings.aq(1027973992);
        internal static readonly string P_CSIP1 = ResourceStrings.aq(1027974012);
        internal static readonly string P_CSPFD = ResourceStrings.aq(1027974056);
        internal static readonly string P_CXRS = ResourceStrings.aq(1027974104);
        internal static readonly string CN_CPFD = ResourceStrings.aq(1027974139);

        internal static readonly string ASPA_WCPR = ResourceStrings.aq(1027976222);
        internal static readonly string ASPA_HWSF = ResourceStrings.aq(1027976265);
        internal static readonly string ASPA_CRTR = ResourceStrings.aq(1027976303);
        internal static readonly string ASPA_SPJR = ResourceStrings.aq(1027976311);
        internal static readonly string ASPA_GPJRI = ResourceStrings.aq(1027976319);
        internal static readonly string ASPA_SID = ResourceStrings.aq(1027976327);
        internal static readonly string ASPA_UCTR = ResourceStrings.aq(1027976333);
        internal static readonly string ASPA_LSP = ResourceStrings.aq(1027976348);
        internal static readonly string SE_DID = ResourceStrings.aq(1027976378);
        internal static readonly string SE_DPID = ResourceStrings.aq(1027976401);
        internal static readonly string SE_WSURL = ResourceStrings.aq(1027976433);
        internal static readonly string SE_WSURLI = ResourceStrings.aq(1027976469);
        internal static readonly string SE_WUURL = ResourceStrings.aq(1027976505);
        internal static readonly string SE_IRLC = ResourceStrings.aq(1027976538);
        internal static readonly string SE_DTS = ResourceStrings.aq(1027976552);
        internal static readonly string HTML_TEMPLATE = ResourceStrings.aq(1027975993);

        #endregion

        /// <summary>
        /// Creates the script that calls the WebClientPrint service.
        /// </summary>
        /// <param name="webClientPrintAbsoluteUrl">WebClientPrint.ashx absolute url in your server. It's suggested to use ssl in 'https'</param>
        /// <param name="clientPrintJobAbsoluteUrl">The URL to the Page or ashx that will return the PrintJob instance (in byte array), for example: https://www.contoso.com/MyPrintPage.ashx </param>
        /// <param name="sessionID">The HTTP Session ID</param>
        /// <returns>Script to implicitly invoke the WebClientPrint service</returns>
        public static string CreateScript(string webClientPrintAbsoluteUrl, string clientPrintJobAbsoluteUrl, string sessionID)
        {
            return CreateScript_vNext(webClientPrintAbsoluteUrl, clientPrintJobAbsoluteUrl, sessionID);
        }

        /// <summary>
        /// The output is the prefix, the service URL, the query parameters and the closing suffix.
        /// The session ID is appended as given, without escaping.
        /// </summary>
        static string CreateScript_vNext(string webClientPrintAbsoluteUrl, string clientPrintJobAbsoluteUrl, string sessionID)
        {
            StringBuilder script = new StringBuilder(ResourceStrings.aq(1027979078));

            //WebClientPrint service url (https://www.mysite.com/WebClientPrint.ashx)
            script.Append(webClientPrintAbsoluteUrl);

            //WebClientPrint params
            script.Append(ASPA_CRTR);
            script.Append(P_CTR); 
            script.Append(ASPA_SPJR);
            // Ticks give each generated script a different query value.
            script.Append(DateTime.Now.Ticks.ToString());
            script.Append(ASPA_SPJR);
            script.Append(ASPA_SID);
            script.Append(ResourceStrings.aq(1027976319));
            script.Append(sessionID);
            script.Append(ASPA_SPJR);
            script.Append(P_CPJR);
            script.Append(ResourceStrings.aq(1027976319));
            // Base64 keeps the job URL's own '&' and '=' from splitting the outer query string.
            // GenerateScript decodes it back.
            script.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(clientPrintJobAbsoluteUrl)));

            script.Append(ResourceStrings.aq(1027979098));
            
            return script.ToString();
        }
        
        /// <summary>
        /// Generates the script to be embeded in a web page to implicitly invoke WebClientPrint on load to print.
        /// </summary>
        /// <param name="webClientPrintAbsoluteUrl">URL of the WebClientPrint handler in the server (https://www.yourserver.com/WebClientPrint.ashx)</param>
        /// <param name="queryString">Query string of the request's URL to WebClientPrint.ashx.</param>
        /// <returns>The script to be returned to the web page to automatically print jobs</returns>
        public static byte[] GenerateScript(string webClientPrintAbsoluteUrl, string queryString)
        {
            // Returns null when the query string is empty or carries neither the print-job nor the
            // detection parameter.
            string generatedScript, jobPrinterParams;
            if (!string.IsNullOrEmpty(queryString))
            {
                // Only a single leading character is removed when the query starts with ASPA_CRTR.
                string[] requestParams = (queryString.StartsWith(ASPA_CRTR) ? queryString.Substring(1) : queryString).Split(new char[] { '&' });
                if (HasParam(requestParams, P_CPJR + ResourceStrings.aq(1027976319)))
                {
                    string paramClientPrintJobUrl = GetParamValue(requestParams, P_CPJR);
                    string paramSessionID = GetParamValue(requestParams, ASPA_SID);

                    // Convert.FromBase64String throws FormatException for a malformed value. A
                    // missing parameter yields an empty string, which decodes to an empty URL.
                    generatedScript = Encoding.UTF8.GetString(Convert.FromBase64String(paramClientPrintJobUrl));

                    // The separator depends on whether the decoded URL already contains ASPA_CRTR
                    // after its first character.
                    if (generatedScript.IndexOf(ASPA_CRTR) > 0)
                        generatedScript = generatedScript + ASPA_SPJR;
                    else
                        generatedScript = generatedScript + ASPA_CRTR;

                    // ProcessPrintJob looks for SE_IRLC to recognise the request this URL later
                    // triggers.
                    generatedScript = generatedScript + SE_IRLC;

                    string webClientPrintAbsoluteUrl_ = webClientPrintAbsoluteUrl;
                    string sss_wpptUrl = ResourceStrings.aq(1027979139) + webClientPrintAbsoluteUrl_ + ASPA_CRTR + ASPA_SID + ResourceStrings.aq(1027976319);

                    string jsss_wpptUrl = webClientPrintAbsoluteUrl_ + ASPA_CRTR + CO_CGIP + ASPA_SPJR + ASPA_SID + ResourceStrings.aq(1027976319);
                    string sss_itpWpptUrl = ResourceStrings.aq(1027979159) + webClientPrintAbsoluteUrl_ + ASPA_CRTR + ASPA_SID + ResourceStrings.aq(1027976319);
                    string jsss_itpWpptUrl = webClientPrintAbsoluteUrl_ + ASPA_CRTR + P_CSIP + ASPA_SPJR + ASPA_SID + ResourceStrings.aq(1027976319);

                    string sss_wcpcUrl = ResourceStrings.aq(1027979183) + webClientPrintAbsoluteUrl_ + ASPA_CRTR + ASPA_SID + ResourceStrings.aq(1027976319);
                    string jsss_wcpcUrl = webClientPrintAbsoluteUrl_ + ASPA_CRTR + CO_CGWCPPV + ASPA_SPJR + ASPA_SID + ResourceStrings.aq(1027976319);

                    // Replacements run in sequence on the growing string, so a later placeholder's
                    // text inside an earlier inserted value is also replaced.
                    return Encoding.UTF8.GetBytes((SE_DTS
                        .Replace(P_WCPPV, generatedScript)
                        .Replace(CN_CPFD, jsss_itpWpptUrl)
                        .Replace(P_CSPFD, sss_itpWpptUrl)
                        .Replace(P_CSIP1, sss_wpptUrl)
                        .Replace(P_CXRS, jsss_wpptUrl)
                        .Replace(ASPA_WCPR, sss_wcpcUrl)
                        .Replace(ASPA_HWSF, jsss_wcpcUrl)
                        .Replace(SE_WUURL, paramSessionID)));
                }
                else if (HasParam(requestParams, P_CWP + ResourceStrings.aq(1027976319)))
                {
                    string paramClientID = GetParamValue(requestParams, P_CWP);
                    // Only three characters of a fresh GUID are kept, so two calls can produce the
                    // same chunk ID.
                    string chunkID = ResourceStrings.aq(1027979206) + Guid.NewGuid().ToString(ResourceStrings.aq(1027979214)).Substring(0, 3);
                    jobPrinterParams = webClientPrintAbsoluteUrl + ASPA_CRTR + ASPA_SID + ResourceStrings.aq(1027976319) + paramClientID;
                    return Encoding.UTF8.GetBytes(HTML_TEMPLATE.Replace(ASPA_LSP, chunkID)
                        .Replace(SE_DID, jobPrinterParams + ASPA_SPJR + ASPA_UCTR)
                        .Replace(SE_DPID, jobPrinterParams));
                }
                
            }


            return null;
        }

        /// <summary>
        /// This is a substring test: it matches the text anywhere in any pair, including inside
        /// values.
        /// </summary>
        static bool HasParam(string[] arrParams, string param)
        {
            if (arrParams != null && arrParams.Length > 0)
            {
                foreach (string s in arrParams)
                {
                    if (s.Contains(param))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first pair starting with "name=" wins, and everything after the first '=' is
        /// returned without URL-decoding. Returns an empty string, never null, when the pair is
        /// missing.
        /// </summary>
        static string GetParamValue(string[] arrParams, string param)
        {
            if (arrParams != null && arrParams.Length > 0)
            {
                foreach (string s in arrParams)
                {
                    if (s.StartsWith(param + ResourceStrings.aq(1027976319)))
                        return s.Substring(param.Length + 1);
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Gets the request type based on request parameters sent by WebClientPrint script.
        /// </summary>
        /// <param name="queryString">Query string of the request's URL to WebClientPrint.ashx.</param>
        /// <returns>Possible values depend if it is a request to return a script to print, or a request to process server response or if it is a request to process an ajax call.</returns>
        public static RequestType GetProcessRequestType(string queryString)
        {
            // A null queryString throws NullReferenceException from StartsWith. Because HasParam
            // matches substrings, the order of the checks below decides the result.
            string[] requestParams = (queryString.StartsWith(ASPA_CRTR) ? queryString.Substring(1) : queryString).Split(new char[] { '&' });

            // Any request carrying the session parameter is treated as an ajax call, whatever else
            // it contains.
            if (HasParam(requestParams, ASPA_SID + ResourceStrings.aq(1027976319))) //process ajax
            {
                if (HasParam(requestParams, ASPA_UCTR))
                {
                   return RequestType.ClientSetWcppVersion;
                }
                else if (HasParam(requestParams, P_CSWCPPV + ResourceStrings.aq(1027976319))) {
                    return RequestType.ClientSetWcppVersion;
                }
                else if (HasParam(requestParams, P_CSIPI + ResourceStrings.aq(1027976319)))
                {
                    return RequestType.ClientSetInstalledPrinters;
                }
                else if (HasParam(requestParams, P_CGIPI))
                {
                    return RequestType.ClientSetInstalledPrintersInfo;
                }
                else if (HasParam(requestParams, P_CSIP))
                {
                    return RequestType.ClientGetInstalledPrintersInfo;
                }
                else if (HasParam(requestParams, CO_CGWCPPV))
                {
                    return RequestType.ClientGetWcppVersion;
                }
                else if (HasParam(requestParams, CO_CGIP))
                {
                    return RequestType.ClientGetInstalledPrinters;
                }
                else if (HasParam(requestParams, P_CPJR + ResourceStrings.aq(1027976319)))
                {
                    return RequestType.GenPrintScript;
                }
                else
                {
                    // A session request with no recognised keyword falls back to
                    // ClientGetWcppVersion.
                    return RequestType.ClientGetWcppVersion;
                }
                
            }
            else if (HasParam(requestParams, P_CWP + ResourceStrings.aq(1027976319)))
            {
                return RequestType.GenWcppDetectScript;
            }
            else
            {
                // Reached only when neither the session nor the detection parameter is present.
                throw new ArgumentException(ResourceStrings.aq(1027979222));
            }
        }
        
        /// <summary>
        /// Creates a script to be used in an HTML page to implicitly invoke the WebClientPrint service to detect if the WCPP client tool is available.
        /// </summary>
        /// <param name="webClientPrintAbsoluteUrl">WebClientPrint.ashx absolute url in your server. It is suggested to use ssl in 'https'</param>        
        /// <param name="sessionID">The HTTP Session ID</param>
        /// <returns>The script to be used to Detect the WCPP client tool before sending a print job.</returns>
        public static string CreateWcppDetectionScript(string webClientPrintAbsoluteUrl, string sessionID)
        {
            return CreateWcppDetectionScript_v5_0_0(webClientPrintAbsoluteUrl, sessionID);
        }

        /// <summary>
        /// Writes P_CWP=sessionID, which GenerateScript and GetProcessRequestType recognise as the
        /// detection branch.
        /// </summary>
        static string CreateWcppDetectionScript_v5_0_0(string webClientPrintAbsoluteUrl, string sessionID)
        {
            StringBuilder script = new StringBuilder(ResourceStrings.aq(1027979078));

            //WebClientPrint service url (https://www.mysite.com/WebClientPrint.ashx)
            script.Append(webClientPrintAbsoluteUrl);

            //WebClientPrint params
            script.Append(ASPA_CRTR);
            script.Append(P_CWP);
            script.Append('=');
            script.Append(sessionID);
            
            script.Append(ResourceStrings.aq(1027979098));

            return script.ToString();
        }

        /// <summary>
        /// Processes the HTTP request sent by WebClientPrint containing the PrintFile.
        /// </summary>
        /// <param name="queryString">Query string of the request's URL to WebClientPrint.ashx.</param>
        /// <returns>True if successfull. False if an error ocurred.</returns>
        public static bool ProcessPrintJob(string queryString)
        {
            // Null or empty input means no print job, without throwing.
            if (string.IsNullOrEmpty(queryString))
                return false;

            string[] requestParams = (queryString.StartsWith(ASPA_CRTR) ? queryString.Substring(1) : queryString).Split(new char[] { '&' });

            // Returns true whenever the marker appears anywhere in the query, including inside a
            // value.
            return HasParam(requestParams, SE_IRLC);
            
        }
        

        #region Static Members

        /// <summary>
        /// Gets or sets the WebClientPrint license owner.
        /// </summary>
        public static string LicenseOwner
        {
            get
            {
                return fLicenseOwner;
            }
            set
            {
                fLicenseOwner = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebClientPrint license key.
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                return fLicenseKey;
            }
            set
            {
                fLicenseKey = value;
            }
        }

        #endregion
    }
}
