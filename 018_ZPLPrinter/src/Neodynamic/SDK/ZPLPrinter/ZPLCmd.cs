using Newtonsoft.Json;


namespace Neodynamic.SDK.ZPLPrinter
{
    /// <summary>
    /// Defines the ZPL commands that can be inserted in a Designer control.
    /// </summary>
    [JsonConverter(typeof(ZPLCmdConverter))]
    public abstract class ZPLCmd
    {
        //used to identify the ZPL command
        char _prefix = '^';
        /// <summary>
        /// Never assigned, so subclasses must override Name to report their command.
        /// </summary>
        readonly ZPL _name;
        readonly bool _isOptional = false;
        readonly bool _isCompound = false;

        /// <summary>
        /// Gets the ZPL command.
        /// </summary>
        public virtual ZPL Name { get { return _name; } }

        /// <summary>
        /// Gets the ZPL command prefix.
        /// </summary>
        public virtual char Prefix
        {
            get { return _prefix; }
            // Only code in this assembly can change the prefix.
            internal set { _prefix = value; }
        }

        internal virtual bool _IsOptional { get { return _isOptional; } }

        internal virtual bool IsCompound()
        {
            //Default is false.
            return _isCompound;
        }

        // Whether the command puts something on the label (the renderer then makes a page for
        // it). Subclasses answer under one of three names; each defaults to the next.
        internal virtual bool _isCommandWithParams { get { return false; } }

        internal virtual bool RequiresStoredImage()
        {
            return _isCommandWithParams;
        }

        internal virtual bool IsFieldContent()
        {
            return RequiresStoredImage();
        }

        internal virtual void ParseArguments(string _cmd, char separator)
        {
            //do nothing - use this method to populate the command in a derived class
        }

        /// <summary>
        /// This is a shallow copy, so reference-type fields are shared with the original.
        /// </summary>
        protected internal virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }    
}
