/*
 * Wraps XPath queries on an XmlNode so callers get plain strings. The single-node methods return
 * the first match's inner text or inner XML, or an empty string when nothing matches. The list
 * method collects the inner text of every match, in the order SelectNodes returns them.
 */
using System.Collections.Generic;
using System.Xml;

namespace Valtatia.ExLabel
{
    public class XMLHelper
    {
        public XMLHelper()
        {
        }

        public static string SelectSingleNodeInnerText(XmlNode xNodeSrc, string xPath)
        {
            var xNodeResult = "";

            var xNode = xNodeSrc.SelectSingleNode(xPath);
            if (xNode != null)
                xNodeResult = xNode.InnerText;

            return xNodeResult;
        }

        public static string SelectSingleNodeInnerXml(XmlNode xNodeSrc, string xPath)
        {
            var xNodeResult = "";

            var xNode = xNodeSrc.SelectSingleNode(xPath);
            if (xNode != null)
                xNodeResult = xNode.InnerXml;

            return xNodeResult;
        }

        public static List<string> SelectNodesInnerText(XmlNode xNodeSrc, string xPath)
        {
            var result = new List<string>();

            // With no match the caller gets an empty list, not null.
            var xNodes = xNodeSrc.SelectNodes(xPath);
            if (xNodes != null)
                foreach (XmlNode xNode in xNodes)
                    result.Add(xNode.InnerText);

            return result;
        }
    }
}
