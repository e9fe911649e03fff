/*
 * Parses command-line arguments into options for the label application in a single pass inside the
 * constructor; after that, the properties only hold the results. Each argument is split at its
 * first '=' into a key, which is lower-cased and trimmed, and a value, which is kept as written.
 * The key is then matched against dash- or slash-prefixed option names. Flags set booleans and
 * value options store text or a copy count. A help option stops parsing, and a bare argument
 * ending in ".etl" becomes the label file. Options apply in order, so a later repeat overrides an
 * earlier one, and a missing required value throws ApplicationException.
 */
using System;
using System.Diagnostics;

namespace Valtatia.ExLabel
{
    public class CommandLineParams
    {
        /// <summary>
        /// Starting values for these fields are set at the top of the constructor, except
        /// _ShowHelp, which stays false until -? or /? is seen.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ShowHelp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LabelFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DataSourceTextFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PrinterName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Copies;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _PrintLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _SystemTrayMode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _NoSplash;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _NoUI;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _DataSourceClipboard;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ReloadLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ExitApplicaion;

        public bool ShowHelp
        {
            get { return _ShowHelp; }
            set { _ShowHelp = value; }
        }

        public string LabelFile
        {
            get { return _LabelFile; }
            set { _LabelFile = value; }
        }

        public string DataSourceTextFile
        {
            get { return _DataSourceTextFile; }
            set { _DataSourceTextFile = value; }
        }

        public string PrinterName
        {
            get { return _PrinterName; }
            set { _PrinterName = value; }
        }

        public int Copies
        {
            get { return _Copies; }
            set { _Copies = value; }
        }

        public bool PrintLabel
        {
            get { return _PrintLabel; }
            set { _PrintLabel = value; }
        }

        public bool SystemTrayMode
        {
            get { return _SystemTrayMode; }
            set { _SystemTrayMode = value; }
        }

        public bool NoSplash
        {
            get { return _NoSplash; }
            set { _NoSplash = value; }
        }

        public bool NoUI
        {
            get { return _NoUI; }
            set { _NoUI = value; }
        }

        public bool DataSourceClipboard
        {
            get { return _DataSourceClipboard; }
            set { _DataSourceClipboard = value; }
        }

        public bool ReloadLabel
        {
            get { return _ReloadLabel; }
            set { _ReloadLabel = value; }
        }

        public bool ExitApplicaion
        {
            get { return _ExitApplicaion; }
            set { _ExitApplicaion = value; }
        }


        /// <summary>
        /// A null args falls back to Environment.GetCommandLineArgs(), whose first element is the
        /// program path; that element reaches the catch-all branch and is kept only if it ends in
        /// .etl.
        /// </summary>
        public CommandLineParams(string[] args)
        {
            this.LabelFile = "";
            this.DataSourceTextFile = "";
            this.PrinterName = "";
            this.Copies = 1;
            this.PrintLabel = false;
            this.SystemTrayMode = false;
            this.NoSplash = false;
            this.NoUI = false;
            this.DataSourceClipboard = false;
            // ReloadLabel starts true; -af turns it off and -f turns it back on, so with both
            // given the last one decides.
            this.ReloadLabel = true;
            this.ExitApplicaion = false;


            if (args == null) args = Environment.GetCommandLineArgs();

            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                string strArgValue = "";

                // Only the text before '=' is compared, so a flag with a value such as "-p=yes"
                // still sets PrintLabel and its value is ignored.
                if (arg.Contains("="))
                {
                    // The value is everything after the first '=', so "-f=a=b.etl" gives "a=b.etl".
                    string[] split = arg.Split(new[] { '=' }, 2);
                    arg = split[0].ToLower().Trim();
                    strArgValue = split[1];
                }
                else
                {
                    // Lower-casing makes option names case-insensitive, so "/NOUI" matches
                    // "/noui".
                    arg = arg.ToLower().Trim();
                }

                // Help ends the loop at once: later arguments are never parsed while earlier ones
                // keep their effect, so "-p -? -x" leaves PrintLabel true and ExitApplicaion
                // false.
                if (arg == "-?" || arg == "/?")
                {
                    this.ShowHelp = true;
                    break;
                }
                else if (arg == "-p" || arg == "/p")
                {
                    this.PrintLabel = true;
                }
                else if (arg == "-stm" || arg == "/stm" || arg == "-min" || arg == "/min")
                {
                    this.SystemTrayMode = true;
                }
                else if (arg == "-f" || arg == "/f")
                {
                    // The value is checked after trimming but stored untrimmed, so "-f= " throws
                    // while "-f= a.etl" stores " a.etl" with its leading space.
                    if (strArgValue.Trim().Length > 0)
                    {
                        this.ReloadLabel = true;
                        this.LabelFile = strArgValue;
                    }
                    else
                    {
                        throw new ApplicationException("Missing parameter for command line option \"-f\"");
                    }
                }
                else if (arg == "-af" || arg == "/af")
                {
                    if (strArgValue.Trim().Length > 0)
                    {
                        // Sets the same LabelFile as -f but clears ReloadLabel.
                        this.ReloadLabel = false;
                        this.LabelFile = strArgValue;
                    }
                    else
                    {
                        throw new ApplicationException("Missing parameter for command line option \"-af\"");
                    }
                }
                else if (arg == "-d" || arg == "/d")
                {
                    // Unlike -f, an empty value is not an error: "-d=" or a bare "-d" clears any
                    // data file set by an earlier -d, and -prn below treats PrinterName the same
                    // way.
                    if (strArgValue.Trim().Length > 0)
                    {
                        this.DataSourceTextFile = strArgValue;
                    }
                    else
                    {
                        this.DataSourceTextFile = "";
                    }
                }
                else if (arg == "-prn" || arg == "/prn")
                {
                    if (strArgValue.Trim().Length > 0)
                    {
                        this.PrinterName = strArgValue;
                    }
                    else
                    {
                        this.PrinterName = "";
                    }
                }
                else if (arg == "-c" || arg == "/c")
                {
                    if (strArgValue.Trim().Length > 0)
                    {
                        // For example, "-c=3" stores 3, "-c=abc" or "-c=1.5" fails TryParse and
                        // throws, and "-c=" or a bare "-c" resets the count to 1.
                        int copies = this.Copies;
                        if (!int.TryParse(strArgValue, out copies))
                        {
                            throw new ApplicationException("Command line option \"-c\" requires a valid integer value");
                        }
                        this.Copies = copies;
                    }
                    else
                    {
                        this.Copies = 1;
                    }
                }
                else if (arg == "-nosplash" || arg == "/nosplash")
                {
                    this.NoSplash = true;
                }
                else if (arg == "-noui" || arg == "/noui")
                {
                    this.NoUI = true;
                }
                else if (arg == "-dcb" || arg == "/dcb")
                {
                    this.DataSourceClipboard = true;
                }
                else if (arg == "-x" || arg == "/x")
                {
                    this.ExitApplicaion = true;
                }
                else
                {
                    // A bare argument with a ".etl" extension is taken as the label file. The
                    // check runs on the lower-cased text; the path is stored as given. Any other
                    // unknown argument is ignored.
                    if (i < args.Length)
                    {
                        // For an argument that contains '=', only the part before it is tested
                        // here, while args[i] stores the whole argument.
                        System.IO.FileInfo fi = new System.IO.FileInfo(arg);
                        if (fi.Extension.ToLower() == ".etl")
                        {
                            this.LabelFile = args[i];
                        }
                    }
                }
            }

        }

    }
}
