namespace Neodynamic.SDK.ZPLPrinter
{
    public partial class ZPLFormat
    {
        // Element and attribute names of the XML slice template that may follow a stored format
        // (see ApplyXmlTemplate): <slice index="drive:name.ext" copies="n"><content
        // field="name">value</content>...</slice>.
        internal const string FMT_XML_TAG_SLICE = "slice";
        internal const string FMT_XML_TAG_SLICE_INDEX = "index";
        internal const string FMT_XML_TAG_SLICE_COPIES = "copies";
        internal const string FMT_XML_TAG_CONTENT = "content";
        internal const string FMT_XML_TAG_CONTENT_FIELD = "field";
    }
}
