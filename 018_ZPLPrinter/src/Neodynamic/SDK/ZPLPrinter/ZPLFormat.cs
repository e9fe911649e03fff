/*
 * Fills a stored ZPL format from an XML slice description and carries a plain data holder for
 * label elements. ApplyXmlTemplate reads the XML once and collects three things: the last slice
 * index, the copy count, and a map from field names to text. It then looks for a DownloadFormatCmd
 * whose drive, name and extension match that index, ignoring case. If one matches, it builds a new
 * format that drops the download commands, fills in the matching field data and sets or adds a
 * print quantity. Otherwise it returns the input format.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Only holds values; the setters store whatever they are given and check nothing.
    /// </summary>
    public class ZPLElement
    {
        private string m_name;
        private string m_content;
        private int m_x;
        private int m_y;
        private int m_width;
        private int m_height;
        private char m_rotation;
        private int m_justification;
        private bool m_isReverse;

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Content
        {
            get
            {
                return m_content;
            }
            set
            {
                m_content = value;
            }
        }

        public int X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        public int Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        public int Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        public int Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        public char Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
            }
        }

        public int Justification
        {
            get
            {
                return m_justification;
            }
            set
            {
                m_justification = value;
            }
        }

        public bool IsReverse
        {
            get
            {
                return m_isReverse;
            }
            set
            {
                m_isReverse = value;
            }
        }
    }

    public partial class ZPLFormat
    {
        /// <summary>
        /// The list order is the order the commands are processed in. Commands hands out this same
        /// list, so callers change it in place.
        /// </summary>
        private List<ZPLCmd> m_commands = new List<ZPLCmd>();
        /// <summary>
        /// Copy carries all eight of these flags over to the new format.
        /// </summary>
        internal bool flagA = false;
        internal bool flagB = false;
        internal bool flagC = false;
        internal bool flagD = false;
        internal bool flagE = false;
        internal bool flagF = false;
        internal bool flagG = false;
        internal bool flagH = false;

        public ZPLFormat()
        {
        }

        public List<ZPLCmd> Commands
        {
            get { return m_commands; }
        }

        /// <summary>
        /// Each command is cloned, so changing the copy's commands leaves this format's commands as
        /// they were.
        /// </summary>
        internal ZPLFormat Copy()
        {
            ZPLFormat f = new ZPLFormat();
            foreach (ZPLCmd c in this.Commands)
                f.Commands.Add((ZPLCmd)c.Clone());
            f.flagA = this.flagA;
            f.flagB = this.flagB;
            f.flagC = this.flagC;
            f.flagE = this.flagE;
            f.flagD = flagD;
            f.flagF = this.flagF;
            f.flagG = this.flagG;
            f.flagH = this.flagH;

            return f;
        }

        internal static ZPLFormat ApplyXmlTemplate(ZPLFormat format, string sliceFormatXml, char locale)
        {
            // If the XML has several slice elements, the index and copy count of the last one win.
            string curSF = null;
            string curField = null;
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreComments = true;

            // Stays 1 when the copies attribute is missing; int.Parse throws FormatException on
            // text that is not a number.
            int copies = 1;
            Dictionary<string, string> sc = new Dictionary<string, string>();
            //get slice format 
            using (StringReader sr = new StringReader(sliceFormatXml))
            using (XmlReader r = XmlReader.Create(sr, xmlSettings))
            {
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        if (r.Name == FMT_XML_TAG_SLICE)
                        {
                            if (r.MoveToAttribute(FMT_XML_TAG_SLICE_INDEX))
                                curSF = r.Value;
                            if (r.MoveToAttribute(FMT_XML_TAG_SLICE_COPIES))
                                copies = int.Parse(r.Value, CultureInfo.InvariantCulture);
                        }
                        else if (r.Name == FMT_XML_TAG_CONTENT)
                        {
                            if (r.MoveToAttribute(FMT_XML_TAG_CONTENT_FIELD))
                                curField = r.Value;
                        }
                    }
                    else if (r.NodeType == XmlNodeType.Text)
                    {
                        string fr = r.Value;
                        // Text goes to the most recently named field. Dictionary.Add throws on a
                        // field name that repeats, and on a null key when text comes before any
                        // content element with a field attribute.
                        sc.Add(curField, fr);
                    }
                }
            }

            // With no slice index the input format is returned as it is.
            if (string.IsNullOrWhiteSpace(curSF))
                return format;

            bool existSF = false;
            foreach (ZPLCmd c in format.Commands)
            {
                if (c is DownloadFormatCmd)
                {
                    DownloadFormatCmd df = c as DownloadFormatCmd;
                    // For example, Drive "E:", FontName "FMT1" and Extension ".ZPL" give
                    // "E:FMT1.ZPL", which matches a slice index of "e:fmt1.zpl".
                    if ((df.Drive + df.FontName + df.Extension).ToUpperInvariant() == curSF.ToUpperInvariant())
                    {
                        existSF = true;
                        break;
                    }
                }
            }

            if (existSF)
            {
                ZPLFormat f = new ZPLFormat();

                foreach (ZPLCmd cmd in format.Commands)
                {
                    // DownloadFormatCmd entries are left out of the result; every other command
                    // keeps its place in the order.
                    if (!(cmd is DownloadFormatCmd) && !(cmd is ZPLCmdFD))
                        f.Commands.Add(cmd);
                    else if (cmd is ZPLCmdFD)
                    {
                        ZPLCmdFD fd = cmd as ZPLCmdFD;
                        bool hasValue = false;
                        foreach (var kvp in sc)
                        {
                            // The FD's current data is used as the field name. For example, an FD
                            // holding "name" with the map entry name→"Ann" ends up holding "Ann".
                            // Since keys are unique, at most one entry matches.
                            if (fd.A == kvp.Key)
                            {
                                // This changes the ZPLCmdFD inside format itself, because the commands
                                // are added to the new format without being cloned, so format and the
                                // result share these command objects.
                                fd.A = kvp.Value;
                                f.Commands.Add(fd);
                                hasValue = true;
                                break;
                            }
                        }

                        // An FD with no matching field is kept with its data unchanged.
                        if (!hasValue)
                            f.Commands.Add(fd);
                    }
                }

                bool hasQty = false;
                // Only the first PQ found gets the copy count.
                foreach (ZPLCmd c in f.Commands)
                {
                    if (c is ZPLCmdPQ)
                    {
                        (c as ZPLCmdPQ).Count = copies;
                        hasQty = true;
                        break;
                    }
                }

                if (!hasQty)
                {
                    // Puts the new PQ before the last command. With one command the index is 0;
                    // with an empty list it is -1 and Insert throws ArgumentOutOfRangeException.
                    f.Commands.Insert(f.Commands.Count - 1, new ZPLCmdPQ() { Count = copies });
                }

                return f;
            }
            else return format;
        }
    }
}
