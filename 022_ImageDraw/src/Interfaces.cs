/*
 * Declares three internal contracts: moving an object's state to and from XML, producing a Bitmap,
 * and a host that writes HTML and exchanges ImageDrawRenderer options.
 */
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Xml;

internal interface IXmlHolder
{
    XmlElement GetXml();
    void SetXml(XmlNode node);
}

internal interface IBitmapRenderer
{
    Bitmap GetBitmap();
}

internal interface IImageDrawHost
{
    void RenderHtml(HtmlTextWriter output);

    ImageDrawRenderer GetOptions();
    void SetOptions(ImageDrawRenderer renderer);
}
