using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdAAt : ZPLCmd
    {
        public override ZPL Name { get { return ZPL.AAt; } }

        char _o;
        float _h, _w;
        string _d = "B:";
        string _f = string.Empty;
        string _x = string.Empty;

        public char Orientation { get { return _o; } set { _o = value; } }
        public float Height { get { return _h; } set { _h = value; } }
        public float Width { get { return _w; } set { _w = value; } }
        public string Drive { get { return _d; } set { _d = value; } }
        public string FileName { get { return _f; } set { _f = value; } }
        public string FileExtension { get { return _x; } set { _x = value; } }

        internal override void ParseArguments(string cmdAsText, char separator)
        {
            //^AO[a],[b],[c],[d]                //all on the same line

            //a = orientation (A, R, I, B)
            //b = character height in inches
            //c = character width in inches
            //d = font (d: , d:o, d:o.x, d:o.x.y) where:
            // d: = device letter (A through Z and 0 though 9)
            // o = font name (any letter A through Z)
            // x = extension (.TTF, .FNT, .TTE, .FON)
            // y = base font name (any letter A through Z)

            string[] cmdParams = cmdAsText.Replace(StringTable.buo(-1373929785), String.Empty).Split(separator);

            // Only the first character of the orientation parameter is kept.
            if (cmdParams.Length > 0)
                if (!String.IsNullOrWhiteSpace(cmdParams[0]))
                    _o = cmdParams[0].ToUpperInvariant()[0];

            if (cmdParams.Length > 1)
                if (!String.IsNullOrWhiteSpace(cmdParams[1]))
                    _h = Math.Abs(ChecksumHelper.ReadValueF(cmdParams[1], _h, true));

            if (cmdParams.Length > 2)
                if (!String.IsNullOrWhiteSpace(cmdParams[2]))
                    _w = Math.Abs(ChecksumHelper.ReadValueF(cmdParams[2], _w, true));

            if (cmdParams.Length > 3)
            {
                // A font name of '0' selects the default TrueType font and
                // returns immediately, so no other field is parsed.
                if (cmdParams[3].Trim().Substring(cmdParams[3].Trim().IndexOf(':') + 1).Split('.')[0] == "0")
                {
                    _d = StringTable.buo(-1374001950);
                    _f = "0";
                    _x = ".TTF";
                    return;
                }

                int dev_idx = cmdParams[3].IndexOf(':');
                // A name with no drive gets the B: drive, so later indexes always find a colon.
                if (dev_idx < 0)
                {
                    cmdParams[3] = "B:" + cmdParams[3];
                    dev_idx = cmdParams[3].IndexOf(':');
                }

                // The last dot marks the extension, so a name like "B:A.B.TTF" takes ".TTF".
                int ext_idx = cmdParams[3].LastIndexOf('.');

                //load device
                _d = cmdParams[3].Substring(0, dev_idx + 1).ToUpperInvariant();

                //load font
                if (dev_idx < cmdParams[3].Length - 1)
                {
                    // Length ext_idx-2 assumes a two-character drive. For example, "B:X.TTF" has
                    // dev_idx 1 and ext_idx 3, which gives Substring(2,1) = "X".
                    if (ext_idx > 2)
                        _f = cmdParams[3].Substring((dev_idx + 1), (ext_idx - 2)).ToUpperInvariant();
                    else
                        _f = cmdParams[3].Substring((dev_idx + 1)).ToUpperInvariant();
                }

                //load extension
                if (ext_idx > 0 && ext_idx < cmdParams[3].Length - 1)
                    _x = cmdParams[3].Substring(ext_idx).ToUpperInvariant();
            }
        }
    }
}
