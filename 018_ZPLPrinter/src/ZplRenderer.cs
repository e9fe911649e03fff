/*
 * Turns parsed ZPL formats into encoded label pages. RenderLabel walks Formats and first rewrites
 * each format in place: it merges numbered field groups, expands serialized copies, splits
 * multi-origin PDF417 data and inlines recalled formats. It then replays the format's commands
 * against shared fields such as origin, font, barcode and field data. At each field separator,
 * RenderCommand hands that state to the shared FieldRenderer and draws the returned bitmap onto
 * LabelCanvas. At ZPLCmdXZ, EmitOutput composes the page through RenderBitmap, encodes it in
 * OutputFormat and raises the render event. Downloads persist in Resources across formats until
 * ResetState replaces them, and PDF pages are combined after the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Neodynamic.SDK.ZPLPrinter;
using SkiaSharp;

/// <summary>
/// All parsing state lives in fields rather than being passed between methods, so command order
/// matters. A field's font, origin, barcode and data must be set by earlier commands before the
/// ZPLCmdFS or ZPLCmdMU that draws it. Two RenderLabel calls running at once on one instance would
/// share and overwrite these fields.
/// </summary>
internal sealed class ZplRenderer : IDisposable
{
    /// <summary>
    /// Set after the first RenderLabel call. ResetState never clears it, so LicenseValidator runs
    /// only once for the life of the instance.
    /// </summary>
    private bool licenseChecked;
    /// <summary>
    /// Result of that check. PrepareRenderContext copies it into Context, and when it is true
    /// RenderBitmap lays the tiled placeholder pattern over each composed page.
    /// </summary>
    private bool licenseState = true;

    /// <summary>
    /// Passed with FontFileName to LicenseValidator.IsValidLicense on the first render; nothing
    /// else in this class reads either field.
    /// </summary>
    internal string FontDirectory = string.Empty;
    internal string FontFileName = string.Empty;

    /// <summary>
    /// Stores for downloaded graphics, fonts, bitmap fonts, font assignments, font links and
    /// formats, keyed by strings built as drive + name + extension. It survives from one format to
    /// the next and is replaced by ResetState, so a ZPLCmdJR discards everything downloaded before
    /// it.
    /// </summary>
    internal Palette Resources = new Palette();
    /// <summary>
    /// Formats to render. RenderLabel edits this list while it loops: formats are merged, replaced
    /// by serial copies, expanded for multiple origins, or replaced by recalled content.
    /// </summary>
    internal List<ZPLFormat> Formats = new List<ZPLFormat>();

    /// <summary>
    /// These three label offset commands hold values already converted to dots. RenderCommand
    /// starts every field at LabelHome minus LabelShift.LeftMargin horizontally and LabelHome plus
    /// LabelTop.LabelTop vertically.
    /// </summary>
    internal ZPLCmdLH LabelHome = new ZPLCmdLH();
    internal ZPLCmdLS LabelShift = new ZPLCmdLS();
    internal ZPLCmdLT LabelTop = new ZPLCmdLT();

    /// <summary>
    /// Text or graphic-symbol command of the field being built: ZPLCmdA, ZPLCmdAAt or ZPLCmdGS, or
    /// a default ZPLCmdA made when a field closes without one. It is cleared after every field.
    /// </summary>
    internal ZPLCmd ActiveCommand;
    /// <summary>
    /// Page size in the current print units; RenderLabel converts it to dots when it creates
    /// LabelBitmap. IsPrintWidthLocked and IsLabelLengthLocked make width and length commands in
    /// the data be ignored.
    /// </summary>
    internal ZPLCmdPW PrintWidth = new ZPLCmdPW();
    internal ZPLCmdLL LabelLength = new ZPLCmdLL();

    /// <summary>
    /// Data of the current field. It is null between fields because the FS/MU branch clears it, and
    /// RenderCommand reads it both to draw and to record element content and data-kind rectangles.
    /// </summary>
    internal ZPLCmdFD FieldData = new ZPLCmdFD();

    /// <summary>
    /// Per-field direction. RenderCommand puts a new ZPLCmdFP here after each drawn element, so a
    /// direction applies to one field only.
    /// </summary>
    internal ZPLCmdFP FieldDirection = new ZPLCmdFP();
    /// <summary>
    /// Holds either a ZPLCmdFO or a ZPLCmdFT. RenderCommand casts to ZPLCmdFT whenever it is not a
    /// ZPLCmdFO, so no other command type may be stored here.
    /// </summary>
    internal ZPLCmd FieldOrigin = new ZPLCmdFO();
    /// <summary>
    /// Running typeset position used when a ZPLCmdFT gives a negative coordinate. RenderCommand
    /// sets it from explicit coordinates and advances its X by the width of each text element drawn
    /// from a -1 X.
    /// </summary>
    internal ZPLCmdFT FieldTypeset = new ZPLCmdFT();

    /// <summary>
    /// Block commands for the current field; both are cleared after each field and after each
    /// immediately drawn graphic command.
    /// </summary>
    internal ZPLCmdFB FieldBlockCommand;
    internal ZPLCmdTB TextBlockCommand;

    /// <summary>
    /// FieldHexEnabled makes FieldHex a one-shot setting: RenderCommand passes FieldHex to Context
    /// for the next drawn element and then clears the flag.
    /// </summary>
    internal ZPLCmdFH FieldHex = new ZPLCmdFH();
    internal bool FieldHexEnabled;

    internal ZPLCmdMU PrintUnits = new ZPLCmdMU();

    /// <summary>
    /// Per-format output settings. ZPLCmdPO orientation 'I' and ZPLCmdPM mirror 'Y' flip the bitmap
    /// at ZPLCmdXZ, and PrintQuantity.Count sets how many times EmitOutput records a page.
    /// </summary>
    internal ZPLCmdPO PrintOrientation = new ZPLCmdPO();
    internal ZPLCmdPQ PrintQuantity = new ZPLCmdPQ();
    internal ZPLCmdPM MirrorSetting = new ZPLCmdPM();

    /// <summary>
    /// A ReversePrint of 'Y' makes every following field draw with XOR blending until another
    /// ZPLCmdLR changes it.
    /// </summary>
    internal ZPLCmdLR ReverseSetting = new ZPLCmdLR();
    /// <summary>
    /// DefaultFieldOrientation is what the next field uses, and font or barcode commands may change
    /// it for that field. InitialFieldOrientation keeps the last ZPLCmdFW values, and RenderCommand
    /// copies them back after each drawn element.
    /// </summary>
    internal ZPLCmdFW DefaultFieldOrientation = new ZPLCmdFW();
    internal ZPLCmdFW InitialFieldOrientation = new ZPLCmdFW();

    /// <summary>
    /// Merged barcode defaults: a ZplBarcodeDefaultsCmd only overrides the parts it supplies,
    /// because values of -1 are skipped.
    /// </summary>
    internal ZplBarcodeDefaultsCmd BarcodeDefaults = new ZplBarcodeDefaultsCmd();

    /// <summary>
    /// PendingBarcodeCommand is the symbology waiting for field data. PendingGraphicCommand holds
    /// an RFID command, which keeps the default text font from being used for that field and is
    /// itself never drawn.
    /// </summary>
    internal ZPLCmd PendingBarcodeCommand;
    internal ZPLCmd PendingGraphicCommand;

    /// <summary>
    /// Default font used when a field has data but no font, barcode or RFID command; the ZPLCmdA
    /// built then takes its FontChar, Height and Width.
    /// </summary>
    internal DefaultFontCmd FontSettings = new DefaultFontCmd();
    internal ZPLCmdAAt PendingFontCommand;

    /// <summary>
    /// Last code-page command. UpdateEncoding maps its CodePage to CurrentEncoding, and RenderLabel
    /// resets it to a fresh CodePageCmd at the start of every format.
    /// </summary>
    internal CodePageCmd CharacterEncodingCommand = new CodePageCmd();

    internal ZPLCmdPA AdvancedTextProperties = new ZPLCmdPA();

    /// <summary>
    /// Encoding that follows CharacterEncodingCommand; code page 850 is the fallback for unknown
    /// values.
    /// </summary>
    internal Encoding CurrentEncoding = Encoding.GetEncoding(850);
    /// <summary>
    /// One-field reverse flag. It is set by ZPLCmdFR or a 'Y' ZPLCmdLR and read by RenderCommand to
    /// pick XOR blending. It is cleared after each drawn element and after each field with empty
    /// data.
    /// </summary>
    internal bool IsReversePrinting;
    /// <summary>
    /// Canvas and bitmap of the format being drawn. RenderLabel disposes and replaces them when a
    /// new format with printable content starts; a format without such content keeps drawing into,
    /// and saving from, the previous ones.
    /// </summary>
    internal SKBitmap LabelBitmap;
    internal SKCanvas LabelCanvas;
    internal bool UseAntiAlias;
    internal SKColor ForegroundColor = SKColors.Black;
    /// <summary>
    /// BackgroundColor is passed to Context. EraseColor fills the composed page and the ZPLCmdMC
    /// snapshot, and an EraseColor whose alpha is not 255 keeps PNG output unoptimized.
    /// </summary>
    internal SKColor BackgroundColor = SKColors.Transparent;
    internal SKColor EraseColor = SKColors.Transparent;
    /// <summary>
    /// OutputFormat picks the encoder in EmitOutput. OutputRotation turns each page 90, 180 or 270
    /// degrees clockwise, and RenderLabel moves collected element rectangles to match.
    /// </summary>
    internal RenderOutputFormat OutputFormat;
    internal RenderOutputRotation OutputRotation;
    /// <summary>
    /// Passed to Context and used to turn ZPLCmdDY data into font bytes.
    /// </summary>
    internal Encoding DataEncoding = Encoding.GetEncoding(850);
    /// <summary>
    /// These five texts are written into the PDF metadata by CreatePdfMetadata.
    /// </summary>
    internal string PdfAuthor = string.Empty;
    internal string PdfCreator = string.Empty;
    internal string PdfProducer = string.Empty;
    internal string PdfTitle = string.Empty;
    internal string PdfSubject = string.Empty;
    /// <summary>
    /// Background sources. DrawBackground tries them in the order bytes, path, data URI, file, and
    /// draws only the first one that is set.
    /// </summary>
    internal string BackgroundPath = string.Empty;
    internal string BackgroundFile = string.Empty;
    internal string BackgroundDataUri = string.Empty;
    internal byte[] BackgroundImageBytes;
    /// <summary>
    /// Watermark sources, tried in the same order as the background ones. WatermarkOpacity is a
    /// percentage that DrawWatermark clamps to 0..100.
    /// </summary>
    internal string WatermarkPath = string.Empty;
    internal string WatermarkFile = string.Empty;
    internal string WatermarkDataUri = string.Empty;
    internal byte[] WatermarkImageBytes;
    internal int WatermarkOpacity = 100;
    /// <summary>
    /// When true, a printable format that contains an RFID command gets a faint centred texture
    /// drawn before its fields.
    /// </summary>
    internal bool EnableBackgroundTexture = true;

    /// <summary>
    /// When above zero, EmitOutput passes the page through BitmapHelper.FitBitmapToSquare with this
    /// width and does not write DPI into PNG or JPG output.
    /// </summary>
    internal int BorderWidth;
    internal bool IsPrintWidthLocked;
    internal bool IsLabelLengthLocked;

    /// <summary>
    /// Encoded pages in emit order, copies included. When OutputFormat is PDF, RenderLabel replaces
    /// them at the end with one PDF document.
    /// </summary>
    internal List<byte[]> RenderedPages;
    /// <summary>
    /// When CollectElements is set, holds one element list per page entry; copies of a page share
    /// the same list object.
    /// </summary>
    internal List<List<ZPLElement>> RenderedElementsPerPage;
    /// <summary>
    /// Zero-based indexes of printable formats to emit at ZPLCmdXZ; an empty list emits every page.
    /// Pages emitted by a ZPLCmdIS with flag 'Y' bypass this filter.
    /// </summary>
    internal List<int> SelectedPages;
    /// <summary>
    /// Elements drawn on the current page, in canvas pixels. EmitOutput hands the list to the page
    /// and starts a new one.
    /// </summary>
    internal List<ZPLElement> CurrentElements;
    internal bool CollectElements;
    /// <summary>
    /// Set by ZPLCmdFC so the next field with data runs ApplyClockSubstitution once; that field
    /// then clears it.
    /// </summary>
    internal bool IsCharacterSubstitutionPending;

    /// <summary>
    /// ZPLCmdFC holds the indicator characters for the three clocks, and ZPLCmdSL picks the culture
    /// used to format their values.
    /// </summary>
    internal ZPLCmdFC CharacterSubstitution = new ZPLCmdFC();
    internal ZPLCmdSL LocaleSetting = new ZPLCmdSL();
    /// <summary>
    /// PrimaryClock is set by ZPLCmdST. ZPLCmdSO modes 2 and 3 set SecondaryClock and TertiaryClock
    /// as offsets from it.
    /// </summary>
    internal RealTimeClock PrimaryClock = new RealTimeClock();
    internal RealTimeClock SecondaryClock = new RealTimeClock();
    internal RealTimeClock TertiaryClock = new RealTimeClock();

    /// <summary>
    /// When true, RenderBitmap inverts LabelBitmap with BitmapHelper.InvertBitmap before composing
    /// it.
    /// </summary>
    internal bool SkipBackgroundFill;
    /// <summary>
    /// JPEG quality for JPG and PDF pages.
    /// </summary>
    internal int JpegQuality = 100;
    /// <summary>
    /// Wraps GRF, EPL, FP and PCL output in their start and end sequences. It also makes NV output
    /// the full byte sequence built in EmitOutput instead of the BitmapHelper.BuildRasterCommand
    /// result.
    /// </summary>
    internal bool IncludeHeaderBytes;
    /// <summary>
    /// Lets PNG output go through JpegOptimizer.EncodePng, but only when EraseColor is fully
    /// opaque.
    /// </summary>
    internal bool OptimizeImageBytes = true;
    internal ZPLCmdFM MultiOriginCommand = new ZPLCmdFM();

    /// <summary>
    /// Resolution used for every unit conversion, the PDF page size and the DPI written into
    /// images; ResetState sets it back to 203.
    /// </summary>
    internal float DotsPerInch = 203f;

    /// <summary>
    /// Rectangles as (x, y, width, height) in canvas pixels of fields drawn from ZPLCmdFV,
    /// serial-number and serial-field data. ZPLCmdMC erases them from its snapshot and then clears
    /// the lists.
    /// </summary>
    internal List<Tuple<int, int, int, int>> VariableFieldRects = new List<Tuple<int, int, int, int>>();
    internal List<Tuple<int, int, int, int>> SerialNumberRects = new List<Tuple<int, int, int, int>>();
    internal List<Tuple<int, int, int, int>> SerialFieldRects = new List<Tuple<int, int, int, int>>();
    /// <summary>
    /// Typeface cache keyed by font character. A font reassignment removes the entry for that
    /// character so the new font is loaded next time.
    /// </summary>
    internal TypefaceCache Typefaces = new TypefaceCache();

    /// <summary>
    /// Handler chains, changed only through the compare-and-swap loops below.
    /// </summary>
    private RenderEventHandler renderHandlers;
    private PrinterControlEventHandler printerControlHandlers;

    /// <summary>
    /// Shared drawer. PrepareRenderContext and RenderCommand copy state into it before each
    /// DrawCommand call, so its values only describe the element currently being drawn.
    /// </summary>
    internal FieldRenderer Context = new FieldRenderer();

    /// <summary>
    /// Registers CodePagesEncodingProvider so that Encoding.GetEncoding can return code pages such
    /// as 850 and 1250 to 1255 on runtimes where they are not built in.
    /// </summary>
    internal ZplRenderer()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    /// <summary>
    /// Returns parse state to its defaults. It leaves output settings (colors, OutputFormat,
    /// background, watermark), LabelBitmap, LabelCanvas and the license flags untouched, and sets
    /// PrintQuantity to null rather than a new command. RenderLabel calls it for ZPLCmdJR and then
    /// restores the job lists it must keep.
    /// </summary>
    internal void ResetState()
    {
        DotsPerInch = 203f;

        // A new Palette drops every downloaded graphic, font, bitmap font and stored format.
        Resources = new Palette();
        Formats = new List<ZPLFormat>();

        LabelHome = new ZPLCmdLH();
        LabelShift = new ZPLCmdLS();
        LabelTop = new ZPLCmdLT();

        ActiveCommand = null;
        PrintWidth = new ZPLCmdPW();
        LabelLength = new ZPLCmdLL();

        FieldData = new ZPLCmdFD();

        FieldDirection = new ZPLCmdFP();
        FieldOrigin = new ZPLCmdFO();
        FieldTypeset = new ZPLCmdFT();

        FieldBlockCommand = null;
        TextBlockCommand = null;

        FieldHex = new ZPLCmdFH();
        FieldHexEnabled = false;

        PrintUnits = new ZPLCmdMU();

        PrintOrientation = new ZPLCmdPO();
        PrintQuantity = null;
        MirrorSetting = new ZPLCmdPM();

        ReverseSetting = new ZPLCmdLR();
        DefaultFieldOrientation = new ZPLCmdFW();
        InitialFieldOrientation = new ZPLCmdFW();

        BarcodeDefaults = new ZplBarcodeDefaultsCmd();

        PendingBarcodeCommand = null;
        PendingGraphicCommand = null;

        FontSettings = new DefaultFontCmd();
        PendingFontCommand = null;

        CharacterEncodingCommand = new CodePageCmd();

        AdvancedTextProperties = new ZPLCmdPA();

        CurrentEncoding = Encoding.GetEncoding(850);
        IsReversePrinting = false;

        IsPrintWidthLocked = false;
        IsLabelLengthLocked = false;
        RenderedPages = new List<byte[]>();

        RenderedElementsPerPage = new List<List<ZPLElement>>();
        SelectedPages = new List<int>();
        CurrentElements = new List<ZPLElement>();
        CollectElements = false;
        VariableFieldRects = new List<Tuple<int, int, int, int>>();
        SerialNumberRects = new List<Tuple<int, int, int, int>>();
        SerialFieldRects = new List<Tuple<int, int, int, int>>();

        // Cached typefaces are released with RemoveAll before the cache object is replaced.
        Typefaces.RemoveAll();
        Typefaces = new TypefaceCache();
        IsCharacterSubstitutionPending = false;

        CharacterSubstitution = new ZPLCmdFC();
        LocaleSetting = new ZPLCmdSL();
    }

    /// <summary>
    /// Adds a handler without a lock. It reads the chain, builds a combined chain and publishes it
    /// with Interlocked.CompareExchange only if no other thread changed the field meanwhile;
    /// otherwise it retries from the newer chain.
    /// </summary>
    internal void AddRenderHandler(RenderEventHandler handler)
    {
        RenderEventHandler current = renderHandlers;
        RenderEventHandler previous;
        do
        {
            previous = current;
            RenderEventHandler combined = (RenderEventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref renderHandlers, combined, previous);
        }
        while (current != (object)previous);
    }

    /// <summary>
    /// Same retry loop as AddRenderHandler but with Delegate.Remove; removing a handler that is not
    /// in the chain leaves the chain unchanged.
    /// </summary>
    internal void RemoveRenderHandler(RenderEventHandler handler)
    {
        RenderEventHandler current = renderHandlers;
        RenderEventHandler previous;
        do
        {
            previous = current;
            RenderEventHandler remaining = (RenderEventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref renderHandlers, remaining, previous);
        }
        while (current != (object)previous);
    }

    /// <summary>
    /// Copies the field to a local first, so a handler removed on another thread between the null
    /// check and the call cannot cause a null invocation. Handlers run synchronously on the
    /// rendering thread.
    /// </summary>
    protected void OnRender(RenderEventArgs e) { RenderEventHandler handler = renderHandlers; if ((object)handler == null) return; handler(this, e); }

    /// <summary>
    /// Same lock-free add as AddRenderHandler, applied to printer control handlers.
    /// </summary>
    internal void AddPrinterControlHandler(PrinterControlEventHandler handler)
    {
        PrinterControlEventHandler current = printerControlHandlers;
        PrinterControlEventHandler previous;
        do
        {
            previous = current;
            PrinterControlEventHandler combined = (PrinterControlEventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref printerControlHandlers, combined, previous);
        }
        while (current != (object)previous);
    }

    /// <summary>
    /// Same lock-free removal as RemoveRenderHandler.
    /// </summary>
    internal void RemovePrinterControlHandler(PrinterControlEventHandler handler)
    {
        PrinterControlEventHandler current = printerControlHandlers;
        PrinterControlEventHandler previous;
        do
        {
            previous = current;
            PrinterControlEventHandler remaining = (PrinterControlEventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref printerControlHandlers, remaining, previous);
        }
        while (current != (object)previous);
    }

    /// <summary>
    /// Raised for printer setting commands. Each handler receives the command object and runs
    /// before the next command is processed.
    /// </summary>
    protected void OnPrinterControl(PrinterControlEventArgs e) { PrinterControlEventHandler handler = printerControlHandlers; if ((object)handler == null) return; handler(this, e); }

    /// <summary>
    /// Renders every format in Formats. For each index i it rewrites the format in place, scans it
    /// once for size, content, download and recall commands, then replays its commands and draws. A
    /// recalled or serialized format is swapped into the list and i is stepped back so the next
    /// pass renders the replacement; a download format is only stored. Pages are emitted at
    /// ZPLCmdXZ, and PDF pages are combined after the loop.
    /// </summary>
    internal void RenderLabel()
    {
        // The license check runs once per instance, on the first call.
        if (!licenseChecked)
        {
            licenseState = LicenseValidator.IsValidLicense(FontDirectory, FontFileName);
            licenseChecked = true;
        }

        // Output lists are emptied, so results of an earlier call are lost unless the caller
        // already took them.
        RenderedPages.Clear();
        RenderedElementsPerPage.Clear();
        CurrentElements.Clear();

        // Counts printable formats. It starts at -1 so that the first printable format is page 0
        // for SelectedPages.
        int pageIndex = -1;

        // formatCount is kept in step when serial expansion grows the list, because the loop bound
        // does not reread Formats.Count.
        int formatCount = Formats.Count;
        for (int i = 0; i < formatCount; i++)
        {
            // Each format starts from the default code page.
            CharacterEncodingCommand = new CodePageCmd();
            UpdateEncoding();

            // Field-group merge for formats with flagE set and neither flagC nor flagD. Commands
            // after a ZPLCmdFN that carries content are cut out and stored by field number, then
            // pasted where a ZPLCmdFN with the same number stands directly before a ZPLCmdFS. For
            // XA, FN 1, FS, FN 1, FD "abc", FS, XZ the merged format becomes XA, FD "abc", FS, FS,
            // XZ.
            if (Formats[i].flagE)
            {
                if (!Formats[i].flagC && !Formats[i].flagD)
                {
                    ZPLFormat merged = new ZPLFormat();
                    Dictionary<int, List<ZPLCmd>> fieldGroups = new Dictionary<int, List<ZPLCmd>>();
                    int commandCount = Formats[i].Commands.Count;
                    List<ZPLCmd> groupCommands = null;
                    bool inGroup = false;
                    ZPLCmdFN groupField = null;

                    for (int c = 0; c < commandCount; c++)
                    {
                        ZPLCmd cmd = Formats[i].Commands[c];
                        if (cmd is ZPLCmdFN)
                        {
                            // A ZPLCmdFN that is the last command of the format is not copied into
                            // merged.
                            if (c + 1 < commandCount)
                            {
                                ZPLCmd next = Formats[i].Commands[c + 1];
                                // A ZPLCmdFN followed by real content opens a group only if some
                                // ZPLCmdFN with the same number elsewhere is directly followed by
                                // a ZPLCmdFS. Either way this ZPLCmdFN itself is not copied into
                                // merged.
                                if (!(next is ZPLCmdFS) && !(next is ZPLCmdXZ))
                                {
                                    bool hasPlaceholder = false;
                                    for (int k = 0; k < commandCount; k++)
                                    {
                                        if (Formats[i].Commands[k] is ZPLCmdFN)
                                        {
                                            if (((ZPLCmdFN)Formats[i].Commands[k]).N == ((ZPLCmdFN)cmd).N)
                                            {
                                                if (k + 1 < commandCount)
                                                {
                                                    if (Formats[i].Commands[k + 1] is ZPLCmdFS)
                                                    {
                                                        hasPlaceholder = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (hasPlaceholder)
                                    {
                                        inGroup = true;
                                        groupField = cmd as ZPLCmdFN;
                                        groupCommands = new List<ZPLCmd>();
                                    }
                                }
                                else
                                {
                                    // A ZPLCmdFN directly followed by ZPLCmdFS or ZPLCmdXZ is a
                                    // placeholder and is kept for the second pass.
                                    merged.Commands.Add(cmd);
                                }
                            }
                        }
                        else if (inGroup)
                        {
                            // Group commands are collected until the next command is a ZPLCmdFS or
                            // ZPLCmdXZ. That terminator is then copied into merged by the final
                            // else branch on the next iteration.
                            groupCommands.Add(cmd);
                            if (c + 1 < commandCount)
                            {
                                ZPLCmd next = Formats[i].Commands[c + 1];
                                if (next is ZPLCmdFS || next is ZPLCmdXZ)
                                {
                                    // A later group with the same field number replaces an earlier
                                    // one.
                                    if (fieldGroups.ContainsKey(groupField.N))
                                    {
                                        fieldGroups[groupField.N] = groupCommands;
                                    }
                                    else
                                    {
                                        fieldGroups.Add(groupField.N, groupCommands);
                                    }
                                    inGroup = false;
                                    groupField = null;
                                    groupCommands = null;
                                }
                            }
                        }
                        else
                        {
                            merged.Commands.Add(cmd);
                        }
                    }

                    // Second pass: walks merged up to its first ZPLCmdXZ, replacing each
                    // placeholder that has a stored group.
                    if (fieldGroups.Count > 0)
                    {
                        for (int c = 0; !(merged.Commands[c] is ZPLCmdXZ); c++)
                        {
                            ZPLCmd cmd = merged.Commands[c];
                            if (cmd is ZPLCmdFN)
                            {
                                if (c + 1 < merged.Commands.Count)
                                {
                                    ZPLCmd next = merged.Commands[c + 1];
                                    if (next is ZPLCmdFS)
                                    {
                                        ZPLCmdFN fieldNumber = (ZPLCmdFN)cmd;
                                        if (fieldGroups.ContainsKey(fieldNumber.N))
                                        {
                                            // The placeholder ZPLCmdFN is removed and the stored
                                            // group is inserted in its place. The group's command
                                            // objects are inserted by reference, so a truncation
                                            // here also affects every other placeholder with the
                                            // same number.
                                            merged.Commands.RemoveAt(c);
                                            // A FieldAllocate above zero cuts field data to that
                                            // many characters, and data shorter than the
                                            // allocation stays as it is. For FieldAllocate 3 and
                                            // data "ABCDE" the result is "ABC".
                                            if (fieldNumber.FieldAllocate > 0)
                                            {
                                                for (int k = 0; k < fieldGroups[fieldNumber.N].Count; k++)
                                                {
                                                    if (fieldGroups[fieldNumber.N][k] is ZPLCmdFD)
                                                    {
                                                        ZPLCmdFD fieldData = (ZPLCmdFD)fieldGroups[fieldNumber.N][k];
                                                        if (fieldNumber.FieldAllocate <= fieldData.A.Length)
                                                        {
                                                            fieldData.A = fieldData.A.Substring(0, fieldNumber.FieldAllocate);
                                                        }
                                                    }
                                                }
                                            }
                                            merged.Commands.InsertRange(c, fieldGroups[fieldNumber.N]);

                                            // Moves c onto the last inserted command, so the
                                            // loop's increment lands on the ZPLCmdFS that followed
                                            // the placeholder.
                                            c += fieldGroups[fieldNumber.N].Count - 1;
                                        }
                                    }
                                }
                            }
                        }
                        // The merged format replaces the original at the same index.
                        Formats.RemoveAt(i);
                        Formats.Insert(i, merged);
                    }
                }
            }

            // Formats with flagA or flagB, and neither flagC nor flagD, are replaced by the labels
            // ZplSerialHelper.GenerateCombinedSerialLabels builds from a copy. formatCount is
            // updated because the list length changes.
            if (Formats[i].flagA || Formats[i].flagB)
            {
                if (!Formats[i].flagC && !Formats[i].flagD)
                {
                    ZPLFormat copy = Formats[i].Copy();

                    Formats.RemoveAt(i);
                    Formats.InsertRange(i, ZplSerialHelper.GenerateCombinedSerialLabels(ref copy));
                    formatCount = Formats.Count;
                }
            }

            // Marks every format containing a ZPLCmdFM with flagF. The scan covers the whole list
            // on each pass, so formats inserted just above are marked too.
            for (int total = Formats.Count, f = 0; f < total; f++)
            {
                if (Formats[f].Commands.Exists(x => x is ZPLCmdFM))
                {
                    Formats[f].flagF = true;
                }
            }

            // Multi-origin expansion. Each ZPLCmdFM becomes a list of origins, with "?"
            // coordinates read as -1. A single origin replaces the ZPLCmdFM with a ZPLCmdFO; with
            // several, a PDF417 or MicroPDF417 command seen earlier becomes a template and the
            // next ZPLCmdFD is split across the origins.
            if (Formats[i].flagF)
            {
                int commandCount = Formats[i].Commands.Count;
                int c = 0;

                List<ZPLCmdFO> origins = new List<ZPLCmdFO>();
                Pdf417Command pdf417Template = null;
                MicroPdf417Command microPdfTemplate = null;
                List<ZPLCmd> expanded = new List<ZPLCmd>();
                for (; c < commandCount; c++)
                {
                    if (Formats[i].Commands[c] is ZPLCmdFM)
                    {
                        origins.Clear();
                        ZPLCmdFM multiOrigin = Formats[i].Commands[c] as ZPLCmdFM;
                        for (int k = 0; k < multiOrigin.X.Length; k++)
                        {
                            origins.Add(new ZPLCmdFO() { X = multiOrigin.X[k].Trim() == "?" ? -1f : ChecksumHelper.ReadValueF(multiOrigin.X[k], 0f, true), Y = multiOrigin.Y[k].Trim() == "?" ? -1f : ChecksumHelper.ReadValueF(multiOrigin.Y[k], 0f, true) });
                        }

                        Formats[i].Commands.RemoveAt(c);

                        // Inserting at c keeps commandCount unchanged. With several origins the
                        // ZPLCmdFM is only removed, and c and commandCount step back so the
                        // command that moved into slot c is not skipped.
                        if (origins.Count == 1)
                        {
                            Formats[i].Commands.Insert(c, origins[0]);
                        }
                        else
                        {
                            c--;
                            commandCount--;
                        }
                    }
                    else if (Formats[i].Commands[c] is Pdf417Command)
                    {
                        // Template commands are cloned and removed from the format; each split
                        // segment later gets its own clone of the template.
                        pdf417Template = Formats[i].Commands[c].Clone() as Pdf417Command;
                        Formats[i].Commands.RemoveAt(c);
                        c--;
                        commandCount--;
                    }
                    else if (Formats[i].Commands[c] is MicroPdf417Command)
                    {
                        microPdfTemplate = Formats[i].Commands[c].Clone() as MicroPdf417Command;
                        Formats[i].Commands.RemoveAt(c);
                        c--;
                        commandCount--;
                    }
                    else if (Formats[i].Commands[c] is ZPLCmdFD && origins.Count > 1)
                    {
                        // Data is split only when a template exists; without one, this ZPLCmdFD is
                        // left as it is.
                        if (pdf417Template != null || microPdfTemplate != null)
                        {
                            // Text is read through Context.GetFieldText with the current FieldHex
                            // and FieldDirection, so hex escapes are resolved before splitting.
                            string data = Context.GetFieldText(Formats[i].Commands[c] as ZPLCmdFD, FieldHex, FieldDirection, false);

                            int parts = origins.Count;
                            // Each part is ceil(length / origins) characters long, and the last
                            // one is shortened by the padding. For 10 characters over 3 origins,
                            // partLength is 4 and padding is 2, giving slices of 4, 4 and 2
                            // characters starting at 0, 4 and 8.
                            int partLength = (int)Math.Ceiling(data.Length / (decimal)parts);

                            int padding = (partLength * parts) - data.Length;

                            for (int p = 0; p < parts; p++)
                            {
                                // Origins with a -1 coordinate are skipped together with their
                                // slice of the data.
                                if (origins[p].X > -1f && origins[p].Y > -1f)
                                {
                                    expanded.Add(origins[p]);

                                    if (pdf417Template != null)
                                    {
                                        Pdf417Command segment = pdf417Template.Clone() as Pdf417Command;
                                        // Each segment clone records the total number of parts and
                                        // its own zero-based index.
                                        segment.reservedFieldS = parts;
                                        segment.reservedFieldT = p;
                                        expanded.Add(segment);
                                    }
                                    else if (microPdfTemplate != null)
                                    {
                                        MicroPdf417Command segment = microPdfTemplate.Clone() as MicroPdf417Command;
                                        // For a MicroPdf417Command the same two values go into
                                        // secondaryMode and errorLevel.
                                        segment.secondaryMode = parts;
                                        segment.errorLevel = p;
                                        expanded.Add(segment);
                                    }

                                    if (p == parts - 1)
                                    {
                                        expanded.Add(new ZPLCmdFD() { A = data.Substring(partLength * p, partLength - padding) });
                                    }
                                    else
                                    {
                                        expanded.Add(new ZPLCmdFD() { A = data.Substring(partLength * p, partLength) });
                                    }
                                    // Each segment forms a complete field: origin, barcode clone,
                                    // data slice and ZPLCmdFS.
                                    expanded.Add(new ZPLCmdFS());
                                }
                            }

                            // The original ZPLCmdFD is removed and the loop counters are stepped
                            // back to match.
                            Formats[i].Commands.RemoveAt(c);
                            c--;
                            commandCount--;
                            if (c < commandCount && Formats[i].Commands[c] is ZPLCmdFS)
                            {
                                Formats[i].Commands.RemoveAt(c);
                                c--;
                                commandCount--;
                            }

                            // All segments are inserted before the last command of the format. The
                            // templates are then reset, so a later ZPLCmdFD is not split with
                            // them.
                            Formats[i].Commands.InsertRange(Formats[i].Commands.Count - 1, expanded);
                            expanded.Clear();
                            pdf417Template = null;
                            microPdfTemplate = null;
                        }
                    }
                }
            }

            // First scan: finds whether anything printable exists, whether RFID is used, and the
            // page size. It also handles download commands (stored, never drawn) and recall
            // commands before anything is drawn.
            int formatCommandCount = Formats[i].Commands.Count;

            bool hasPrintableContent = false;
            bool isDownloadFormat = false;
            bool isRecallFormat = false;
            // Size starts from values kept from earlier formats, so a format without ZPLCmdPW or
            // ZPLCmdLL inherits them.
            float labelWidth = PrintWidth.Width;
            float labelHeight = LabelLength.Length;
            bool labelLengthSet = false;
            bool hasRfid = false;
            int insertedFormats = 0;

            for (int c = 0; c < formatCommandCount; c++)
            {
                ZPLCmd cmd = Formats[i].Commands[c];

                if (cmd.IsFieldContent())
                {
                    hasPrintableContent = true;
                }

                if (!hasRfid)
                {
                    if (cmd is ZPLCmdRF || cmd is ZPLCmdRQ || cmd is ZPLCmdWF || cmd is ZPLCmdWT)
                    {
                        hasRfid = true;
                    }
                }

                // The last ZPLCmdPW wins but only the first ZPLCmdLL counts. labelLengthSet
                // enforces this and is reset before the second scan so the same rule applies
                // there.
                if (cmd is ZPLCmdPW && !IsPrintWidthLocked)
                {
                    labelWidth = ((ZPLCmdPW)cmd).Width;
                }

                if (cmd is ZPLCmdLL && !IsLabelLengthLocked && !labelLengthSet)
                {
                    labelHeight = ((ZPLCmdLL)cmd).Length;
                    labelLengthSet = true;
                }

                // A download format is stored whole, minus this command, under drive + name +
                // extension, replacing any earlier format with that key. The scan then stops and
                // the format is never drawn.
                if (cmd is DownloadFormatCmd)
                {
                    isDownloadFormat = true;

                    DownloadFormatCmd download = cmd as DownloadFormatCmd;
                    string key = download.Drive + download.FontName + download.Extension;

                    Formats[i].Commands.RemoveAt(c);
                    if (Resources.ZplFormats.ContainsKey(key))
                    {
                        Resources.ZplFormats[key] = Formats[i];
                    }
                    else
                    {
                        Resources.ZplFormats.Add(key, Formats[i]);
                    }
                    break;
                }
                // Recall: the stored format is copied, the field data that follows here is merged
                // into it, and the result replaces this format. insertedFormats makes the loop
                // step i back, so the replacement is scanned and drawn on the next pass.
                if (cmd is ZPLCmdXF)
                {
                    isRecallFormat = true;
                    insertedFormats = 1;

                    ZPLCmdXF recall = cmd as ZPLCmdXF;
                    string key = recall.Drive + recall.Path + recall.Extension;

                    ZPLFormat stored = null;
                    // An exact key match wins. Otherwise stored keys are compared by the part
                    // between the first ':' and the last '.', so the key "R:LABEL.ZPL" matches the
                    // path "LABEL". A key with no '.' makes Substring throw, and the catch ends
                    // the search with no match.
                    if (Resources.ZplFormats.ContainsKey(key))
                    {
                        stored = Resources.ZplFormats[key].Copy();
                    }
                    else
                    {
                        try
                        {
                            //remove the extension part
                            foreach (string storedKey in Resources.ZplFormats.Keys)
                            {
                                if (storedKey.Substring(storedKey.IndexOf(':') + 1, (storedKey.LastIndexOf('.') - storedKey.IndexOf(':')) - 1) == recall.Path)
                                {
                                    stored = Resources.ZplFormats[storedKey].Copy();
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            stored = null;
                        }
                    }
                    if (stored != null)
                    {
                        ZPLCmdFN field = null;
                        // First pass over the recall's fields. For each ZPLCmdFN, the commands up
                        // to the next ZPLCmdFS, ZPLCmdXZ or differently numbered ZPLCmdFN replace
                        // every ZPLCmdFN with that number in the stored copy.
                        for (int k = c + 1; k < formatCommandCount; k++)
                        {
                            cmd = Formats[i].Commands[k];
                            if (cmd is ZPLCmdFN)
                            {
                                field = cmd as ZPLCmdFN;

                                List<ZPLCmd> fieldCommands = new List<ZPLCmd>();

                                while (true)
                                {
                                    k++;

                                    if (k >= Formats[i].Commands.Count)
                                        break;

                                    //we stop if we find any of the following commands,
                                    // Field Separator; End of Format; or another Field Number
                                    cmd = Formats[i].Commands[k];
                                    if (cmd is ZPLCmdFS || cmd is ZPLCmdXZ || (cmd is ZPLCmdFN && ((ZPLCmdFN)cmd).N != field.N))
                                    {
                                        //now we merge cmds
                                        if (fieldCommands.Count > 0)
                                        {
                                            for (int s = 0; s < stored.Commands.Count; s++)
                                            {
                                                ZPLCmd storedCmd = stored.Commands[s];
                                                if (storedCmd is ZPLCmdFN && ((ZPLCmdFN)storedCmd).N == field.N)
                                                {
                                                    // The stored ZPLCmdFN's FieldAllocate limits the
                                                    // inserted data. ZPLCmdFD text is cut to it at once,
                                                    // while ZPLCmdSN and ZPLCmdSF get it as pendingCount
                                                    // and extraCount for the per-copy truncation further
                                                    // down.
                                                    int allocate = ((ZPLCmdFN)storedCmd).FieldAllocate;
                                                    if (allocate > 0)
                                                    {
                                                        for (int m = 0; m < fieldCommands.Count; m++)
                                                        {
                                                            if (fieldCommands[m] is ZPLCmdFD)
                                                            {
                                                                if (allocate <= ((ZPLCmdFD)fieldCommands[m]).A.Length)
                                                                {
                                                                    ((ZPLCmdFD)fieldCommands[m]).A = ((ZPLCmdFD)fieldCommands[m]).A.Substring(0, allocate);
                                                                }
                                                            }
                                                            else if (fieldCommands[m] is ZPLCmdSN)
                                                            {
                                                                ((ZPLCmdSN)fieldCommands[m]).pendingCount = allocate;
                                                            }
                                                            else if (fieldCommands[m] is ZPLCmdSF)
                                                            {
                                                                ((ZPLCmdSF)fieldCommands[m]).extraCount = allocate;
                                                            }
                                                        }
                                                    }
                                                    stored.Commands.RemoveAt(s);
                                                    stored.Commands.InsertRange(s, fieldCommands);

                                                    // Skips over the inserted commands so they are not
                                                    // matched again; the loop still goes on to later
                                                    // ZPLCmdFN entries with the same number.
                                                    s += fieldCommands.Count - 1;
                                                }
                                            }
                                        }
                                        // Steps back so that the outer loop's k++ lands on the
                                        // terminator; a differently numbered ZPLCmdFN there starts
                                        // a new group.
                                        k--;
                                        break;
                                    }
                                    else
                                    {
                                        fieldCommands.Add(cmd);
                                    }
                                }
                            }
                        }

                        // Second pass: copies everything outside field groups into the stored
                        // copy. Field groups are skipped, and ZPLCmdXA, ZPLCmdXZ and most ZPLCmdFS
                        // commands are dropped. ZPLCmdPQ replaces the stored quantity, and any
                        // other command goes before the stored format's last command.
                        for (int k = c + 1; k < formatCommandCount; k++)
                        {
                            cmd = Formats[i].Commands[k];
                            if (cmd is ZPLCmdFN)
                            {
                                field = cmd as ZPLCmdFN;
                                bool reachedEnd = false;
                                while (true)
                                {
                                    k++;
                                    if (k >= Formats[i].Commands.Count)
                                    {
                                        reachedEnd = true;
                                        break;
                                    }

                                    //we jump over all commands until we find any of the
                                    //following commands: Field Number, Field Separator or End of Format
                                    cmd = Formats[i].Commands[k];
                                    if (cmd is ZPLCmdFS || cmd is ZPLCmdXZ || (cmd is ZPLCmdFN && ((ZPLCmdFN)cmd).N != field.N))
                                        break;
                                }
                                if (!reachedEnd)
                                    k--;
                                continue;
                            }
                            else if (cmd is ZPLCmdXA || cmd is ZPLCmdXZ || cmd is ZPLCmdFS)
                            {
                                // A ZPLCmdFS is kept only when the stored copy ends in ZPLCmdXZ
                                // and the command before that is not already a ZPLCmdFS; this
                                // closes a field left open at the end of the stored format.
                                if (cmd is ZPLCmdFS && stored.Commands.Count - 1 > 0 && stored.Commands[stored.Commands.Count - 1] is ZPLCmdXZ && stored.Commands.Count - 2 > 0 && !(stored.Commands[stored.Commands.Count - 2] is ZPLCmdFS))
                                    stored.Commands.Insert(stored.Commands.Count - 1, cmd);
                            }
                            else if (cmd is ZPLCmdPQ)
                            {
                                // Every ZPLCmdPQ in the stored copy is replaced. Without one, the
                                // quantity goes before a final ZPLCmdXZ or at the end, but only if
                                // the copy has more than one command.
                                bool replaced = false;
                                for (int m = 0; m < stored.Commands.Count; m++)
                                {
                                    if (stored.Commands[m] is ZPLCmdPQ)
                                    {
                                        stored.Commands[m] = cmd;
                                        replaced = true;
                                    }
                                }
                                if (!replaced && stored.Commands.Count > 1)
                                {
                                    if (stored.Commands.Count - 1 > 0 && stored.Commands[stored.Commands.Count - 1] is ZPLCmdXZ)
                                    {
                                        stored.Commands.Insert(stored.Commands.Count - 1, cmd);
                                    }
                                    else
                                    {
                                        stored.Commands.Add(cmd);
                                    }
                                }
                            }
                            else
                            {
                                stored.Commands.Insert(stored.Commands.Count - 1, cmd);
                            }
                        }

                        // The last ZPLCmdPQ in the merged copy sets how many serialized labels are
                        // made.
                        bool hasSerialNumber = false, hasSerialField = false;
                        ZPLCmdPQ quantity = new ZPLCmdPQ();
                        foreach (ZPLCmd storedCmd in stored.Commands)
                        {
                            if (storedCmd is ZPLCmdSN) hasSerialNumber = true;
                            if (storedCmd is ZPLCmdSF) hasSerialField = true;
                            if (storedCmd is ZPLCmdPQ) quantity = storedCmd as ZPLCmdPQ;
                        }
                        // Without serial commands the merged copy simply replaces this format. The
                        // break ends the scan, and the step back below makes the next pass render
                        // it.
                        if (!hasSerialNumber && !hasSerialField)
                        {
                            Formats[i] = stored;
                            break;
                        }

                        // Builds the data for each serialized copy. Each SerialBinding carries a
                        // sequence number, the originating ZPLCmdSN or ZPLCmdSF and the ZPLCmdFD
                        // that takes its place.
                        List<SerialBinding> bindings = ZplSerialHelper.BuildSerialFieldEntries(ref stored);

                        Formats.RemoveAt(i);

                        // Makes one format per copy. Each ZPLCmdSN or ZPLCmdSF whose parameters
                        // match a binding for copy q is replaced by that binding's ZPLCmdFD, cut
                        // to pendingCount or extraCount. Each copy's ZPLCmdPQ is set to 1 so every
                        // copy prints once.
                        for (int q = 0; q < quantity.Count; q++)
                        {
                            ZPLFormat label = stored.Copy();
                            for (int k = 0; k < label.Commands.Count; k++)
                            {
                                ZPLCmd labelCmd = label.Commands[k];
                                if (labelCmd is ZPLCmdSN)
                                {
                                    ZPLCmdSN serialNumber = labelCmd as ZPLCmdSN;
                                    foreach (SerialBinding binding in bindings)
                                    {
                                        if (binding.sequence == q && binding.snCommand != null && binding.snCommand.Increment == serialNumber.Increment && binding.snCommand.StartValue == serialNumber.StartValue && binding.snCommand.LeadingZeros == serialNumber.LeadingZeros)
                                        {
                                            if (serialNumber.pendingCount > 0 && serialNumber.pendingCount <= binding.fdCommand.A.Length)
                                            {
                                                binding.fdCommand.A = binding.fdCommand.A.Substring(0, serialNumber.pendingCount);
                                            }
                                            binding.fdCommand.IsSN = true;
                                            label.Commands[k] = binding.fdCommand;
                                        }
                                    }
                                }
                                else if (labelCmd is ZPLCmdSF)
                                {
                                    ZPLCmdSF serialField = labelCmd as ZPLCmdSF;
                                    foreach (SerialBinding binding in bindings)
                                    {
                                        if (binding.sequence == q && binding.sfCommand != null && binding.sfCommand.Mask == serialField.Mask && binding.sfCommand.Fallback == serialField.Fallback)
                                        {
                                            if (serialField.extraCount > 0 && serialField.extraCount <= binding.fdCommand.A.Length)
                                            {
                                                binding.fdCommand.A = binding.fdCommand.A.Substring(0, serialField.extraCount);
                                            }
                                            binding.fdCommand.IsSF = true;
                                            label.Commands[k] = binding.fdCommand;
                                        }
                                    }
                                }
                                else if (labelCmd is ZPLCmdPQ)
                                {
                                    ((ZPLCmdPQ)label.Commands[k]).Count = 1;
                                }
                            }

                            // The first copy takes index i, and each later one goes right after it
                            // while formatCount and insertedFormats grow. For a quantity of 3,
                            // insertedFormats ends at 3 and i points at the third copy, so the
                            // step back returns to the first copy.
                            if (q > 0)
                            {
                                i++;
                                formatCount++;
                                insertedFormats++;
                            }

                            Formats.Insert(i, label);
                        }

                        break;
                    }
                    else
                    {
                        // A recall whose key matches no stored format ends the whole render with
                        // an exception.
                        throw new Exception(String.Format("Format ({0}) specified in ^XF command was not found", key));
                    }
                }
            }

            // Reset so that the second scan again takes only the first ZPLCmdLL.
            labelLengthSet = false;

            if (!isDownloadFormat)
            {
                if (isRecallFormat)
                {
                    // Moves i back so the loop's increment revisits the first replacement format.
                    i -= insertedFormats;
                }
                else
                {
                    // A format with printable content gets a new page. The old canvas and bitmap
                    // are disposed and replaced by a transparent bitmap sized from the scanned
                    // width and length in dots, at least 1 by 1 pixel.
                    if (hasPrintableContent)
                    {
                        pageIndex++;

                        if (LabelCanvas != null)
                        {
                            LabelCanvas.Dispose();
                        }
                        if (LabelBitmap != null)
                        {
                            LabelBitmap.Dispose();
                        }

                        int width = PixelRounder.Round(ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, labelWidth));
                        if (width < 1) width = 1;
                        int height = PixelRounder.Round(ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, labelHeight));
                        if (height < 1) height = 1;

                        LabelBitmap = new SKBitmap(width, height, false);
                        LabelCanvas = new SKCanvas(LabelBitmap);
                        LabelCanvas.Clear(SKColors.Transparent);

                        // Only a ZPLCmdPQ inside this format sets copies; a quantity from an
                        // earlier format is dropped here.
                        PrintQuantity = null;

                        // RFID formats get the default texture at white alpha 63 of 255, centred
                        // on the label and below everything else.
                        if (hasRfid && EnableBackgroundTexture)
                        {
                            using (SKBitmap texture = BitmapHelper.LoadDefaultBitmap())
                            {
                                using (SKPaint paint = new SKPaint())
                                {
                                    SKColor tint = SKColors.White.WithAlpha(63);
                                    paint.Color = tint;
                                    LabelCanvas.DrawBitmap(texture, (width - texture.Width) / 2, (height - texture.Height) / 2, paint);
                                }
                            }
                        }

                        // A pattern saved by an earlier ZPLCmdMC under ZPLCmdMC.defaultValue is
                        // drawn first, so the new label starts from that fixed content.
                        string patternKey = ZPLCmdMC.defaultValue;
                        if (Resources.Graphics.ContainsKey(patternKey) && Resources.Graphics[patternKey] != null)
                        {
                            PrepareRenderContext();

                            Context.Command = Resources.Graphics[patternKey];

                            using (SKBitmap pattern = Context.DrawCommand())
                            {
                                if (pattern != null)
                                    LabelCanvas.DrawBitmap(pattern, 0f, 0f, null);
                            }
                        }
                    }

                    // Second scan: replays commands in order, updating state and drawing at field
                    // separators and graphic commands.
                    for (int c = 0; c < formatCommandCount; c++)
                    {
                        ZPLCmd cmd = Formats[i].Commands[c];
                        if (cmd is ZPLCmdXZ)
                        {
                            if (hasPrintableContent)
                            {
                                // Inversion flips both axes and mirroring flips horizontally.
                                // Collected element rectangles are moved the same way so they
                                // still match the pixels.
                                bool invert = (PrintOrientation.Orientation == 'I');
                                bool mirror = (MirrorSetting.Mirror == 'Y');

                                if (LabelBitmap != null && (invert || mirror))
                                {
                                    LabelBitmap = BitmapHelper.FlipBitmap(ref LabelBitmap, invert, mirror);
                                }

                                if (LabelBitmap != null)
                                {
                                    if (invert || mirror || OutputRotation != RenderOutputRotation.None)
                                    {
                                        //update element positions
                                        if (CollectElements && CurrentElements.Count > 0)
                                        {
                                            for (int k = 0; k < CurrentElements.Count; k++)
                                            {
                                                // Flip: X becomes width minus X minus element width.
                                                // On a 400-pixel-wide label, an element 50 pixels
                                                // wide at X 10 moves to X 340.
                                                if (invert)
                                                {
                                                    CurrentElements[k].X = LabelBitmap.Width - CurrentElements[k].X - CurrentElements[k].Width;
                                                    CurrentElements[k].Y = LabelBitmap.Height - CurrentElements[k].Y - CurrentElements[k].Height;
                                                }

                                                if (mirror)
                                                {
                                                    CurrentElements[k].X = LabelBitmap.Width - CurrentElements[k].X - CurrentElements[k].Width;
                                                }

                                                // Only the element rectangles are rotated here;
                                                // EmitOutput rotates the pixels. For 90 degrees
                                                // clockwise on a 600-pixel-high label, an element at
                                                // (10, 20) sized 50 by 30 moves to (550, 10) sized
                                                // 30 by 50.
                                                if (OutputRotation != RenderOutputRotation.None)
                                                {
                                                    int elementX = CurrentElements[k].X;
                                                    int elementY = CurrentElements[k].Y;
                                                    int elementWidth = CurrentElements[k].Width;
                                                    int elementHeight = CurrentElements[k].Height;

                                                    if (OutputRotation == RenderOutputRotation.Rot90Clockwise)
                                                    {
                                                        int oldX = elementX;
                                                        elementX = LabelBitmap.Height - elementY - elementHeight;
                                                        elementY = oldX;

                                                        int oldWidth = elementWidth;
                                                        elementWidth = elementHeight;
                                                        elementHeight = oldWidth;
                                                    }
                                                    else if (OutputRotation == RenderOutputRotation.Rot270Clockwise)
                                                    {
                                                        // For 270 degrees the new Y comes from the label
                                                        // width and the old X and width, and the new X is
                                                        // the old Y.
                                                        int oldY = elementY;
                                                        elementY = LabelBitmap.Width - elementX - elementWidth;
                                                        elementX = oldY;

                                                        int oldWidth = elementWidth;
                                                        elementWidth = elementHeight;
                                                        elementHeight = oldWidth;
                                                    }
                                                    else if (OutputRotation == RenderOutputRotation.Rot180)
                                                    {
                                                        elementX = LabelBitmap.Width - elementX - elementWidth;
                                                        elementY = LabelBitmap.Height - elementY - elementHeight;
                                                    }

                                                    CurrentElements[k].X = elementX;
                                                    CurrentElements[k].Y = elementY;
                                                    CurrentElements[k].Width = elementWidth;
                                                    CurrentElements[k].Height = elementHeight;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Emits only pages listed in SelectedPages, or every page when
                                // that list is empty.
                                if (LabelBitmap != null && (SelectedPages.Count == 0 || SelectedPages.Contains(pageIndex)))
                                {
                                    EmitOutput();
                                }
                            }
                        }
                        else if (cmd is ZPLCmdJR)
                        {
                            //reset defaults; the job being rendered, its pages and page selection stay
                            List<ZPLFormat> formats = Formats;
                            List<byte[]> pages = RenderedPages;
                            List<List<ZPLElement>> pageElements = RenderedElementsPerPage;
                            List<int> selectedPages = SelectedPages;
                            bool collectElements = CollectElements;
                            // ResetState also clears CurrentElements, Resources and Typefaces. The
                            // saved job lists are put back so pages rendered before the ZPLCmdJR
                            // stay in the result; without restoring Formats, the outer loop would
                            // index an empty list.
                            ResetState();
                            Formats = formats;
                            RenderedPages = pages;
                            RenderedElementsPerPage = pageElements;
                            SelectedPages = selectedPages;
                            CollectElements = collectElements;
                        }
                        else if (cmd is ZPLCmdLH)
                        {
                            // The command object is converted to dots in place using the current
                            // PrintUnits, so its fields hold dots from here on.
                            LabelHome = cmd as ZPLCmdLH;
                            LabelHome.OffsetX = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, LabelHome.OffsetX);
                            LabelHome.OffsetY = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, LabelHome.OffsetY);
                        }
                        else if (cmd is ZPLCmdLS)
                        {
                            LabelShift = cmd as ZPLCmdLS;
                            LabelShift.LeftMargin = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, LabelShift.LeftMargin);
                        }
                        else if (cmd is ZPLCmdLT)
                        {
                            LabelTop = cmd as ZPLCmdLT;
                            LabelTop.LabelTop = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, LabelTop.LabelTop);
                        }
                        else if (cmd is ZPLCmdPW && !IsPrintWidthLocked)
                        {
                            PrintWidth = cmd as ZPLCmdPW;
                        }
                        else if (cmd is ZPLCmdLL && !IsLabelLengthLocked && !labelLengthSet)
                        {
                            // Only the first ZPLCmdLL of a format is taken.
                            LabelLength = cmd as ZPLCmdLL;
                            labelLengthSet = true;
                        }
                        else if (cmd is ZPLCmdFO)
                        {
                            // Origins are converted to dots in place. A justification of -1 means
                            // none was given, and the ZPLCmdFW default fills it in.
                            FieldOrigin = cmd as ZPLCmdFO;
                            ((ZPLCmdFO)FieldOrigin).X = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, ((ZPLCmdFO)FieldOrigin).X);
                            ((ZPLCmdFO)FieldOrigin).Y = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, ((ZPLCmdFO)FieldOrigin).Y);

                            if (((ZPLCmdFO)FieldOrigin).Z == -1)
                            {
                                ((ZPLCmdFO)FieldOrigin).Z = DefaultFieldOrientation.Justification;
                            }
                        }
                        else if (cmd is ZPLCmdFT)
                        {
                            // The same conversion for ZPLCmdFT, which then becomes the field
                            // origin. A negative coordinate is resolved in RenderCommand against
                            // the running typeset position.
                            FieldOrigin = cmd as ZPLCmdFT;
                            ((ZPLCmdFT)FieldOrigin).PositionX = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, ((ZPLCmdFT)FieldOrigin).PositionX);
                            ((ZPLCmdFT)FieldOrigin).PositionY = ChecksumHelper.ToDots(PrintUnits.Unit, DotsPerInch, ((ZPLCmdFT)FieldOrigin).PositionY);

                            if (((ZPLCmdFT)FieldOrigin).Justification == -1)
                            {
                                ((ZPLCmdFT)FieldOrigin).Justification = DefaultFieldOrientation.Justification;
                            }
                        }
                        else if (cmd is ZPLCmdFR)
                        {
                            // Affects only the next drawn field.
                            IsReversePrinting = true;
                        }
                        else if (cmd is ZPLCmdFC)
                        {
                            CharacterSubstitution = cmd as ZPLCmdFC;
                            IsCharacterSubstitutionPending = true;
                        }
                        else if (cmd is ZPLCmdSL)
                        {
                            LocaleSetting = cmd as ZPLCmdSL;
                        }
                        else if (cmd is ZPLCmdST)
                        {
                            ZPLCmdST setTime = cmd as ZPLCmdST;
                            // A 'P' suffix adds 12 to hours below 12, so 3 with 'P' becomes 15.
                            // Values that do not form a valid date and time are ignored, and the
                            // clock keeps its previous time.
                            int hour = setTime.Suffix == 'P' && setTime.Hour < 12 ? setTime.Hour + 12 : setTime.Hour;
                            try
                            {
                                DateTime now = new DateTime(setTime.Year, setTime.Month, setTime.Day, hour, setTime.Minute, setTime.Second);
                                PrimaryClock.Now = now;
                            }
                            catch
                            {
                            }
                        }
                        else if (cmd is ZPLCmdSO)
                        {
                            ZPLCmdSO setOffset = cmd as ZPLCmdSO;

                            RealTimeClock clock = null;

                            // Only modes 2 and 3 are handled. They set SecondaryClock and
                            // TertiaryClock to PrimaryClock plus years from Width and months from
                            // Direction, plus days, hours, minutes and seconds from Count, Height,
                            // Spacing and Offset.
                            if (setOffset.Mode == 2)
                            {
                                clock = SecondaryClock;
                            }
                            else if (setOffset.Mode == 3)
                            {
                                clock = TertiaryClock;
                            }

                            if (clock != null)
                            {
                                TimeSpan offset = new TimeSpan(setOffset.Count, setOffset.Height, setOffset.Spacing, setOffset.Offset);
                                clock.Now = PrimaryClock.Now.AddYears(setOffset.Width).AddMonths(setOffset.Direction).Add(offset);
                            }
                        }
                        else if (cmd is ZPLCmdFH)
                        {
                            // Enables hex escapes for the next drawn element only.
                            FieldHex = cmd as ZPLCmdFH;
                            FieldHexEnabled = true;
                        }
                        else if (cmd is ZPLCmdPO)
                        {
                            PrintOrientation = cmd as ZPLCmdPO;
                        }
                        else if (cmd is ZPLCmdPQ)
                        {
                            PrintQuantity = cmd as ZPLCmdPQ;
                        }
                        else if (cmd is ZPLCmdPM)
                        {
                            MirrorSetting = cmd as ZPLCmdPM;
                        }
                        else if (cmd is ZPLCmdLR)
                        {
                            ReverseSetting = cmd as ZPLCmdLR;
                            // Turns reverse printing on or off for the following fields.
                            IsReversePrinting = ReverseSetting.ReversePrint == 'Y';
                        }
                        else if (cmd is ZPLCmdFW)
                        {
                            DefaultFieldOrientation = cmd as ZPLCmdFW;
                            // A separate copy is kept so per-field orientation changes can be
                            // undone after each element.
                            InitialFieldOrientation = new ZPLCmdFW() { Orientation = DefaultFieldOrientation.Orientation, Justification = DefaultFieldOrientation.Justification };
                        }
                        else if (cmd is ZPLCmdFP)
                        {
                            FieldDirection = cmd as ZPLCmdFP;
                        }
                        else if (cmd is ZPLCmdPA)
                        {
                            AdvancedTextProperties = cmd as ZPLCmdPA;
                        }
                        else if (cmd is ZplBarcodeDefaultsCmd)
                        {
                            // -1 marks a value that was not given, so only supplied values change
                            // the defaults.
                            ZplBarcodeDefaultsCmd defaults = cmd as ZplBarcodeDefaultsCmd;
                            if (defaults.ModuleWidth > -1f)
                            {
                                BarcodeDefaults.ModuleWidth = defaults.ModuleWidth;
                            }

                            if (defaults.WideBarRatio > -1f)
                            {
                                BarcodeDefaults.WideBarRatio = defaults.WideBarRatio;
                            }

                            if (defaults.Height > -1f)
                            {
                                BarcodeDefaults.Height = defaults.Height;
                            }
                        }
                        else if (cmd is DefaultFontCmd)
                        {
                            DefaultFontCmd fontCmd = cmd as DefaultFontCmd;

                            Dictionary<string, byte[]> fonts = Resources.ZplFonts;

                            // If the font character names a known font, the command object itself
                            // becomes the default, with height 9 and width 5 when it gives neither
                            // size. Otherwise only its sizes are copied, and the current default
                            // font character stays.
                            if (fonts.ContainsKey(fontCmd.FontChar.ToString()))
                            {
                                FontSettings = fontCmd;//pre-defined font
                                if (FontSettings.Height == 0f && FontSettings.Width == 0f)
                                {
                                    FontSettings.Height = 9f;
                                    FontSettings.Width = 5f;
                                }
                            }
                            else
                            {
                                FontSettings.Height = fontCmd.Height;
                                FontSettings.Width = fontCmd.Width;
                            }
                        }
                        else if (cmd is CodePageCmd)
                        {
                            CharacterEncodingCommand = cmd as CodePageCmd;
                            UpdateEncoding();
                        }
                        else if (cmd is ZPLCmdA)
                        {
                            // A font command does not clear PendingBarcodeCommand. A field with
                            // both draws the barcode and passes this font as
                            // Context.InterpretationFont.
                            ActiveCommand = cmd as ZPLCmdA;
                            PendingGraphicCommand = null;
                            ApplyFieldOrientation(((ZPLCmdA)ActiveCommand).Orientation);
                        }
                        else if (cmd is ZPLCmdAAt)
                        {
                            PendingFontCommand = cmd as ZPLCmdAAt;
                            ActiveCommand = cmd as ZPLCmdAAt;
                            PendingGraphicCommand = null;
                            ApplyFieldOrientation(((ZPLCmdAAt)ActiveCommand).Orientation);
                        }
                        else if (cmd is ZPLCmdGS)
                        {
                            // ZPLCmdGS clears any pending barcode, unlike the font commands.
                            ActiveCommand = cmd as ZPLCmdGS;
                            PendingBarcodeCommand = null;
                            PendingGraphicCommand = null;
                            ApplyFieldOrientation(((ZPLCmdGS)ActiveCommand).Symbol);
                        }
                        else if (cmd is FontAssignmentCmd)
                        {
                            FontAssignmentCmd assignment = cmd as FontAssignmentCmd;
                            // The target character must be A-Z or 0-9, or the render stops with an
                            // ArgumentOutOfRangeException. Keys found in neither ZplFonts nor
                            // BitmapFonts are ignored.
                            if ((assignment.FontChar >= 'A' && assignment.FontChar <= 'Z') || (assignment.FontChar >= '0' && assignment.FontChar <= '9'))
                            {
                                string fontKey = assignment.Drive + assignment.FontName + assignment.Extension;
                                string fontChar = assignment.FontChar.ToString();

                                // A stored font's bytes are copied under the character and the
                                // assignment is recorded. When the character already had bytes,
                                // its cached typeface is removed so it reloads.
                                if (Resources.ZplFonts.ContainsKey(fontKey))
                                {
                                    //pre-defined font
                                    if (Resources.ZplFonts.ContainsKey(fontChar))
                                    {
                                        Resources.ZplFonts[fontChar] = Resources.ZplFonts[fontKey];
                                        if (Resources.FontAssignments.ContainsKey(fontChar))
                                        {
                                            Resources.FontAssignments[fontChar] = fontKey;
                                        }
                                        else
                                        {
                                            Resources.FontAssignments.Add(fontChar, fontKey);
                                        }

                                        if (Typefaces.Contains(fontChar))
                                        {
                                            Typefaces.Remove(fontChar);
                                        }
                                    }
                                    else
                                    {
                                        Resources.ZplFonts.Add(fontChar, Resources.ZplFonts[fontKey]);
                                        if (Resources.FontAssignments.ContainsKey(fontChar))
                                        {
                                            Resources.FontAssignments[fontChar] = fontKey;
                                        }
                                        else
                                        {
                                            Resources.FontAssignments.Add(fontChar, fontKey);
                                        }
                                    }
                                }
                                else if (Resources.BitmapFonts.ContainsKey(fontKey))
                                {
                                    // For a bitmap font the character maps to the UTF-8 bytes of
                                    // the font key rather than to font data.
                                    if (Resources.ZplFonts.ContainsKey(fontChar))
                                    {
                                        Resources.ZplFonts[fontChar] = Encoding.UTF8.GetBytes(fontKey);
                                        if (Resources.FontAssignments.ContainsKey(fontChar))
                                        {
                                            Resources.FontAssignments[fontChar] = fontKey;
                                        }
                                        else
                                        {
                                            Resources.FontAssignments.Add(fontChar, fontKey);
                                        }

                                        if (Typefaces.Contains(fontChar))
                                        {
                                            Typefaces.Remove(fontChar);
                                        }
                                    }
                                    else
                                    {
                                        Resources.ZplFonts.Add(fontChar, Encoding.UTF8.GetBytes(fontKey));
                                        if (Resources.FontAssignments.ContainsKey(fontChar))
                                        {
                                            Resources.FontAssignments[fontChar] = fontKey;
                                        }
                                        else
                                        {
                                            Resources.FontAssignments.Add(fontChar, fontKey);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException("CW Command:", "Custom Font Character Code must be between A-Z or 0-9");
                            }
                        }
                        else if (cmd is ZPLCmdFB)
                        {
                            FieldBlockCommand = cmd as ZPLCmdFB;
                        }
                        else if (cmd is ZPLCmdTB)
                        {
                            TextBlockCommand = cmd as ZPLCmdTB;
                            // ApplyFieldOrientation receives TextBlockCommand.Justification here.
                            ApplyFieldOrientation(TextBlockCommand.Justification);
                        }
                        else if (cmd is ZPLCmdB1 || cmd is InterleavedTwoOfFiveCommand || cmd is Code39Command || cmd is Code49Command || cmd is PlanetCodeCommand || cmd is BarCodeOrientationCmd || cmd is Standard2of5Command || cmd is CodabarCommand || cmd is LogmarsCommand || cmd is MsiCommand || cmd is Interleaved2of5Command || cmd is Ean8Command || cmd is UpcECommand || cmd is Ean8BarcodeCommand || cmd is ZplUpcABarcodeCmd || cmd is ZplUpcEanExtensionCmd || cmd is Code93Command || cmd is CodablockCommand || cmd is ZplSerialBarcodeCmd || cmd is Code128BarcodeCommand || cmd is MaxiCodeCommand || cmd is Pdf417Command || cmd is MicroPdf417Command || cmd is ZPLCmdB0 || cmd is AztecCommand || cmd is ZplDataMatrixCmd || cmd is ZplQrCodeCmd || cmd is ZplTlc39BarcodeCmd || cmd is ZplDataBarCmd)
                        {
                            // The symbology waits for field data, and the ZPLCmdFS branch draws
                            // it. Each type's orientation, when it is one of the accepted letters,
                            // becomes the field orientation.
                            PendingBarcodeCommand = cmd;
                            PendingGraphicCommand = null;

                            if (cmd is ZPLCmdB1)
                            {
                                ApplyFieldOrientation(((ZPLCmdB1)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is InterleavedTwoOfFiveCommand)
                            {
                                ApplyFieldOrientation(((InterleavedTwoOfFiveCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Code39Command)
                            {
                                ApplyFieldOrientation(((Code39Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Code49Command)
                            {
                                ApplyFieldOrientation(((Code49Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is PlanetCodeCommand)
                            {
                                ApplyFieldOrientation(((PlanetCodeCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is BarCodeOrientationCmd)
                            {
                                ApplyFieldOrientation(((BarCodeOrientationCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Standard2of5Command)
                            {
                                ApplyFieldOrientation(((Standard2of5Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is CodabarCommand)
                            {
                                ApplyFieldOrientation(((CodabarCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is LogmarsCommand)
                            {
                                ApplyFieldOrientation(((LogmarsCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is MsiCommand)
                            {
                                ApplyFieldOrientation(((MsiCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Interleaved2of5Command)
                            {
                                ApplyFieldOrientation(((Interleaved2of5Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Ean8Command)
                            {
                                ApplyFieldOrientation(((Ean8Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is UpcECommand)
                            {
                                ApplyFieldOrientation(((UpcECommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Ean8BarcodeCommand)
                            {
                                ApplyFieldOrientation(((Ean8BarcodeCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplUpcABarcodeCmd)
                            {
                                ApplyFieldOrientation(((ZplUpcABarcodeCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplUpcEanExtensionCmd)
                            {
                                ApplyFieldOrientation(((ZplUpcEanExtensionCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Code93Command)
                            {
                                ApplyFieldOrientation(((Code93Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is CodablockCommand)
                            {
                                ApplyFieldOrientation(((CodablockCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplSerialBarcodeCmd)
                            {
                                ApplyFieldOrientation(((ZplSerialBarcodeCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Code128BarcodeCommand)
                            {
                                ApplyFieldOrientation(((Code128BarcodeCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is Pdf417Command)
                            {
                                ApplyFieldOrientation(((Pdf417Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is MicroPdf417Command)
                            {
                                ApplyFieldOrientation(((MicroPdf417Command)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZPLCmdB0)
                            {
                                ApplyFieldOrientation(((ZPLCmdB0)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is AztecCommand)
                            {
                                ApplyFieldOrientation(((AztecCommand)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplDataMatrixCmd)
                            {
                                ApplyFieldOrientation(((ZplDataMatrixCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplDataBarCmd)
                            {
                                ApplyFieldOrientation(((ZplDataBarCmd)PendingBarcodeCommand).Orientation);
                            }
                            if (cmd is ZplTlc39BarcodeCmd)
                            {
                                ApplyFieldOrientation(((ZplTlc39BarcodeCmd)PendingBarcodeCommand).Orientation);
                            }
                        }
                        else if (cmd is ZPLCmdRF || cmd is ZPLCmdRQ || cmd is ZPLCmdWF || cmd is ZPLCmdWT)
                        {
                            // RFID commands take over the field: no default text font or barcode
                            // is drawn for it, and the whole field state is cleared at ZPLCmdFS.
                            PendingGraphicCommand = cmd;
                            PendingBarcodeCommand = null;
                            ActiveCommand = null;
                        }
                        else if (cmd is ZPLCmdIS)
                        {
                            // Image save stores the current label in Resources.Graphics under
                            // drive + name + extension. One extension kind is kept as encoded PNG
                            // text; any other is kept as hex graphic data from
                            // BitmapHelper.EncodeGraphicHex.
                            if (LabelBitmap != null)
                            {
                                ZPLCmdIS imageSave = cmd as ZPLCmdIS;
                                string imageKey = imageSave.Drive + imageSave.FileName + imageSave.Extension;

                                // The PNG form is a StringTable prefix, the base64 PNG, a ':' and
                                // ChecksumHelper.Crc16 of the base64 text; the byte counts in the
                                // ZPLCmdGF stay 0.
                                if (imageSave.Extension.ToUpperInvariant().EndsWith(StringTable.buo(-1374002070)))
                                {
                                    StringBuilder imageData = new StringBuilder();

                                    using (SKImage image = SKImage.FromBitmap(LabelBitmap))
                                    {
                                        using (SKData encoded = image.Encode(SKEncodedImageFormat.Png, 100))
                                        {
                                            using (MemoryStream stream = new MemoryStream())
                                            {
                                                encoded.SaveTo(stream);
                                                imageData.Append(StringTable.buo(-1373960611));

                                                string base64 = Convert.ToBase64String(stream.ToArray());
                                                imageData.Append(base64);
                                                imageData.Append(':');

                                                imageData.Append(ChecksumHelper.Crc16(base64));
                                            }
                                        }
                                    }

                                    ZPLCmdGF graphic = new ZPLCmdGF() { Format = 'A', TotalByteCount = 0, DataByteCount = 0, BytesPerRow = 0, Data = imageData.ToString() };
                                    if (Resources.Graphics.ContainsKey(imageKey))
                                    {
                                        Resources.Graphics[imageKey] = graphic;
                                    }
                                    else
                                    {
                                        Resources.Graphics.Add(imageKey, graphic);
                                    }
                                }
                                else
                                {
                                    int totalBytes = 0, bytesPerRow = 0;
                                    string hexData = string.Empty;

                                    // EncodeGraphicHex takes its bitmap by reference and receives
                                    // this drawn copy, not LabelBitmap itself.
                                    SKBitmap copy = new SKBitmap(LabelBitmap.Width, LabelBitmap.Height, false);
                                    SKCanvas copyCanvas = new SKCanvas(copy);
                                    try
                                    {
                                        copyCanvas.DrawBitmap(LabelBitmap, 0f, 0f, null);
                                    }
                                    finally
                                    {
                                        copyCanvas.Dispose();
                                    }

                                    hexData = Encoding.ASCII.GetString(BitmapHelper.EncodeGraphicHex(ref copy, out totalBytes, out bytesPerRow, false));

                                    copy.Dispose();

                                    ZPLCmdGF graphic = new ZPLCmdGF() { Format = 'A', TotalByteCount = totalBytes, DataByteCount = totalBytes, BytesPerRow = bytesPerRow, Data = hexData };
                                    if (Resources.Graphics.ContainsKey(imageKey))
                                    {
                                        Resources.Graphics[imageKey] = graphic;
                                    }
                                    else
                                    {
                                        Resources.Graphics.Add(imageKey, graphic);
                                    }
                                }

                                // Flag 'Y' emits the page now, outside the SelectedPages filter.
                                // Any other value marks the format as not printable, so its
                                // ZPLCmdXZ emits nothing.
                                if (imageSave.Flag == 'Y')
                                {
                                    if (LabelBitmap != null)
                                    {
                                        EmitOutput();
                                    }
                                }
                                else
                                {
                                    hasPrintableContent = false;
                                }
                            }
                        }
                        else if (cmd is ZPLCmdMC)
                        {
                            ZPLCmdMC mapClear = cmd as ZPLCmdMC;

                            string mapKey = ZPLCmdMC.defaultValue;

                            // Enabled 'Y' clears the saved pattern. Otherwise the current label is
                            // saved as PNG text under ZPLCmdMC.defaultValue with every variable
                            // and serial field rectangle erased, and it is drawn beneath the next
                            // printable format.
                            if (mapClear.Enabled == 'Y')
                            {
                                if (Resources.Graphics.ContainsKey(mapKey))
                                {
                                    Resources.Graphics[mapKey] = null;
                                }
                            }
                            else
                            {
                                if (LabelBitmap != null)
                                {
                                    using (SKBitmap snapshot = new SKBitmap(LabelBitmap.Width, LabelBitmap.Height, false))
                                    {
                                        using (SKCanvas snapshotCanvas = new SKCanvas(snapshot))
                                        {
                                            // The whole snapshot is first filled with EraseColor,
                                            // then the label is drawn over it.
                                            snapshot.Erase(EraseColor);
                                            snapshotCanvas.DrawBitmap(LabelBitmap, 0f, 0f, null);

                                            if (VariableFieldRects.Count > 0)
                                            {
                                                foreach (Tuple<int, int, int, int> rect in VariableFieldRects)
                                                {
                                                    // A tuple (x, y, w, h) becomes the rectangle with
                                                    // left x, top y, right x + w and bottom y + h. The
                                                    // lists are cleared afterwards, so the next snapshot
                                                    // erases only newer fields.
                                                    snapshot.Erase(EraseColor, new SKRectI(rect.Item1, rect.Item2, rect.Item1 + rect.Item3, rect.Item2 + rect.Item4));
                                                }
                                                VariableFieldRects.Clear();
                                            }
                                            if (SerialNumberRects.Count > 0)
                                            {
                                                foreach (Tuple<int, int, int, int> rect in SerialNumberRects)
                                                {
                                                    snapshot.Erase(EraseColor, new SKRectI(rect.Item1, rect.Item2, rect.Item1 + rect.Item3, rect.Item2 + rect.Item4));
                                                }
                                                SerialNumberRects.Clear();
                                            }
                                            if (SerialFieldRects.Count > 0)
                                            {
                                                foreach (Tuple<int, int, int, int> rect in SerialFieldRects)
                                                {
                                                    snapshot.Erase(EraseColor, new SKRectI(rect.Item1, rect.Item2, rect.Item1 + rect.Item3, rect.Item2 + rect.Item4));
                                                }
                                                SerialFieldRects.Clear();
                                            }

                                            StringBuilder patternData = new StringBuilder();
                                            using (SKImage image = SKImage.FromBitmap(snapshot))
                                            {
                                                using (SKData encoded = image.Encode(SKEncodedImageFormat.Png, 100))
                                                {
                                                    using (MemoryStream stream = new MemoryStream())
                                                    {
                                                        encoded.SaveTo(stream);

                                                        patternData.Append(StringTable.buo(-1373960611));

                                                        string base64 = Convert.ToBase64String(stream.ToArray());
                                                        patternData.Append(base64);
                                                        patternData.Append(':');
                                                        patternData.Append(ChecksumHelper.Crc16(base64));
                                                    }
                                                }
                                            }

                                            ZPLCmdGF pattern = new ZPLCmdGF() { Format = 'A', TotalByteCount = 0, DataByteCount = 0, BytesPerRow = 0, Data = patternData.ToString() };

                                            if (Resources.Graphics.ContainsKey(mapKey))
                                            {
                                                Resources.Graphics[mapKey] = pattern;
                                            }
                                            else
                                            {
                                                Resources.Graphics.Add(mapKey, pattern);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With no label drawn yet, the saved pattern is cleared.
                                    if (Resources.Graphics.ContainsKey(mapKey))
                                    {
                                        Resources.Graphics[mapKey] = null;
                                    }
                                }
                            }
                        }
                        else if (cmd is ZPLCmdGB || cmd is ZPLCmdGC || cmd is ZPLCmdGE || cmd is ZPLCmdGD || cmd is ZPLCmdGF || cmd is ZPLCmdXG || cmd is ZPLCmdIM || cmd is ZPLCmdIL || cmd is ZPLCmdWC)
                        {
                            // Graphic and image commands carry their own data and draw at once,
                            // then reset the field state like a ZPLCmdFS, though FieldData is
                            // kept.
                            RenderCommand(cmd);
                            ActiveCommand = null;
                            FieldBlockCommand = null;
                            TextBlockCommand = null;
                            PendingBarcodeCommand = null;
                            PendingGraphicCommand = null;
                        }
                        else if (cmd is ZPLCmdFD || cmd is ZPLCmdFV)
                        {
                            if (cmd is ZPLCmdFD)
                            {
                                FieldData = cmd as ZPLCmdFD;
                            }
                            else if (cmd is ZPLCmdFV)
                            {
                                // ZPLCmdFV data is marked IsFV so that its rectangle is recorded
                                // for ZPLCmdMC.
                                FieldData = new ZPLCmdFD() { A = ((ZPLCmdFV)cmd).VariableData, IsFV = true };
                            }
                        }
                        else if (cmd is ZPLCmdFS || cmd is ZPLCmdMU)
                        {
                            // Null, empty or whitespace-only data draws nothing and only cancels a
                            // pending reverse.
                            if (FieldData != null && !string.IsNullOrWhiteSpace(FieldData.A))
                            {
                                // Data with no font, barcode or RFID command uses the default
                                // font.
                                if (ActiveCommand == null && PendingBarcodeCommand == null && PendingGraphicCommand == null)
                                {
                                    ActiveCommand = new ZPLCmdA() { FontName = FontSettings.FontChar.ToString(), Height = FontSettings.Height, Width = FontSettings.Width };
                                }

                                // Clock placeholders in FieldData.A are replaced before drawing.
                                if (IsCharacterSubstitutionPending)
                                {
                                    ApplyClockSubstitution();
                                    IsCharacterSubstitutionPending = false;
                                }

                                // InterpretationFont is reset for every field so a font from an
                                // earlier barcode field does not carry over.
                                Context.InterpretationFont = null;

                                // Font plus barcode draws the barcode with the font as its
                                // interpretation font. Otherwise ActiveCommand is drawn if set,
                                // else PendingBarcodeCommand.
                                if ((ActiveCommand is ZPLCmdA || ActiveCommand is ZPLCmdAAt) && PendingBarcodeCommand != null)
                                {
                                    Context.InterpretationFont = ActiveCommand;
                                    RenderCommand(PendingBarcodeCommand);
                                }
                                else
                                {
                                    if (ActiveCommand != null)
                                    {
                                        RenderCommand(ActiveCommand);
                                    }
                                    else if (PendingBarcodeCommand != null)
                                    {
                                        RenderCommand(PendingBarcodeCommand);
                                    }
                                }
                            }
                            else
                            {
                                if (IsReversePrinting)
                                {
                                    IsReversePrinting = false;
                                }
                            }

                            // All per-field state is cleared whether or not anything was drawn.
                            // This includes AdvancedTextProperties, which becomes null rather than
                            // a default command.
                            ActiveCommand = null;
                            FieldBlockCommand = null;
                            TextBlockCommand = null;
                            PendingBarcodeCommand = null;
                            AdvancedTextProperties = null;
                            PendingGraphicCommand = null;

                            FieldData = null;

                            // ZPLCmdMU closes the field first; the new unit applies only to later
                            // commands.
                            if (cmd is ZPLCmdMU) PrintUnits = cmd as ZPLCmdMU;
                        }
                        else if (cmd is DownloadBitmapFontCmd)
                        {
                            DownloadBitmapFontCmd bitmapFont = cmd as DownloadBitmapFontCmd;

                            string fontKey = bitmapFont.Drive + bitmapFont.FontName + bitmapFont.Extension;

                            // A replaced bitmap font has its bitmapFont disposed before the new
                            // command takes its key.
                            if (Resources.BitmapFonts.ContainsKey(fontKey))
                            {
                                Resources.BitmapFonts[fontKey].bitmapFont.Dispose();
                                Resources.BitmapFonts[fontKey] = bitmapFont;
                            }
                            else
                            {
                                Resources.BitmapFonts.Add(fontKey, bitmapFont);
                            }
                        }
                        else if (cmd is DownloadGraphicCmd)
                        {
                            DownloadGraphicCmd download = cmd as DownloadGraphicCmd;

                            string graphicKey = download.Drive + download.FontName + download.Extension;

                            // Stored as a ZPLCmdGF with Format 'A' so that later references draw
                            // it like an inline graphic.
                            ZPLCmdGF graphic = new ZPLCmdGF() { Format = 'A', TotalByteCount = download.TotalBytes, DataByteCount = download.TotalBytes, BytesPerRow = download.BytesPerRow, Data = download.Data };
                            if (Resources.Graphics.ContainsKey(graphicKey))
                            {
                                Resources.Graphics[graphicKey] = graphic;
                            }
                            else
                            {
                                Resources.Graphics.Add(graphicKey, graphic);
                            }
                        }
                        else if (cmd is ZPLCmdDU)
                        {
                            ZPLCmdDU download = cmd as ZPLCmdDU;

                            // Bytes come from GraphicDataDecoder.HexToBytes, and empty results are
                            // not stored.
                            string fontKey = download.D + download.O + download.X;
                            byte[] fontBytes = GraphicDataDecoder.HexToBytes(ref download);
                            if (fontBytes != null && fontBytes.Length != 0)
                            {
                                if (Resources.ZplFonts.ContainsKey(fontKey))
                                {
                                    Resources.ZplFonts[fontKey] = fontBytes;
                                }
                                else
                                {
                                    Resources.ZplFonts.Add(fontKey, fontBytes);
                                }
                            }
                        }
                        else if (cmd is ZPLCmdDY)
                        {
                            ZPLCmdDY download = cmd as ZPLCmdDY;

                            // The key is drive + name, and X and B are compared upper-cased with
                            // StringTable constants. The first two cases add a .PNG or .TTF
                            // extension when missing and store the data as a ZPLCmdGF; the third
                            // stores the data, encoded with DataEncoding, as font bytes.
                            string objectKey = download.D + download.F;

                            if (download.X.ToUpper() == StringTable.buo(-1373933441))
                            {
                                if (!objectKey.ToUpper().EndsWith(".PNG"))
                                {
                                    objectKey += ".PNG";
                                }

                                if (download.B.ToUpper() == StringTable.buo(-1373933393))
                                {
                                    ZPLCmdGF graphic = new ZPLCmdGF() { Format = 'A', TotalByteCount = download.T, DataByteCount = download.T, BytesPerRow = download.W, Data = download.Data };
                                    if (Resources.Graphics.ContainsKey(objectKey))
                                    {
                                        Resources.Graphics[objectKey] = graphic;
                                    }
                                    else
                                    {
                                        Resources.Graphics.Add(objectKey, graphic);
                                    }
                                }
                            }
                            else if (download.X.ToUpper() == StringTable.buo(-1373933529))
                            {
                                if (!objectKey.ToUpper().EndsWith(".TTF"))
                                {
                                    objectKey += ".TTF";
                                }

                                if (download.B.ToUpper() == StringTable.buo(-1373933529))
                                {
                                    ZPLCmdGF graphic = new ZPLCmdGF() { Format = 'A', TotalByteCount = download.T, DataByteCount = download.T, BytesPerRow = download.W, Data = download.Data };
                                    if (Resources.Graphics.ContainsKey(objectKey))
                                    {
                                        Resources.Graphics[objectKey] = graphic;
                                    }
                                    else
                                    {
                                        Resources.Graphics.Add(objectKey, graphic);
                                    }
                                }
                            }
                            else if (download.X.ToUpper() == StringTable.buo(-1373933113) && download.B.ToUpper() == StringTable.buo(-1373933481))
                            {
                                byte[] fontBytes = DataEncoding.GetBytes(download.Data);
                                if (fontBytes != null && fontBytes.Length != 0)
                                {
                                    if (Resources.ZplFonts.ContainsKey(objectKey))
                                    {
                                        Resources.ZplFonts[objectKey] = fontBytes;
                                    }
                                    else
                                    {
                                        Resources.ZplFonts.Add(objectKey, fontBytes);
                                    }
                                }
                            }
                        }
                        else if (cmd is ZPLCmdID || cmd is ZPLCmdEG)
                        {
                            // A ZPLCmdEG is turned into an equivalent ZPLCmdID so one deletion
                            // path serves both.
                            ZPLCmdID delete = null;
                            if (cmd is ZPLCmdID)
                            {
                                delete = cmd as ZPLCmdID;
                            }
                            if (cmd is ZPLCmdEG)
                            {
                                ZPLCmdEG erase = cmd as ZPLCmdEG;
                                delete = new ZPLCmdID()
                                {
                                    Drive = erase.D,
                                    FileName = erase.O,
                                    Extension = erase.X
                                };
                            }
                            // The name becomes a regular expression with '*' as '.+' and '?' as
                            // '.'. Other characters, '.' included, keep their regex meaning, and
                            // the pattern is not anchored, so a key matches when any part of it
                            // fits. "R:*.GRF" becomes "R:.+.GRF".
                            Regex pattern = new Regex((delete.Drive + delete.FileName + delete.Extension).Replace("*", ".+").Replace("?", "."));
                            // Matches are collected before removal because a Dictionary cannot
                            // change while its keys are enumerated. The same pattern then clears
                            // graphics, fonts, stored formats and bitmap fonts.
                            List<string> matches = new List<string>();
                            foreach (string name in Resources.Graphics.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    matches.Add(name);
                                }
                            }

                            foreach (string name in matches)
                            {
                                Resources.Graphics.Remove(name);
                            }

                            matches.Clear();

                            foreach (string name in Resources.ZplFonts.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    matches.Add(name);
                                }
                            }

                            foreach (string name in matches)
                            {
                                Resources.ZplFonts.Remove(name);
                            }

                            matches.Clear();

                            foreach (string name in Resources.ZplFormats.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    matches.Add(name);
                                }
                            }

                            foreach (string name in matches)
                            {
                                Resources.ZplFormats.Remove(name);
                            }

                            matches.Clear();

                            foreach (string name in Resources.BitmapFonts.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    matches.Add(name);
                                }
                            }

                            foreach (string name in matches)
                            {
                                Resources.BitmapFonts.Remove(name);
                            }

                            matches.Clear();
                        }
                        else if (cmd is ZPLCmdTO)
                        {
                            ZPLCmdTO transfer = cmd as ZPLCmdTO;

                            // Transfer copies entries. Source and destination names are built like
                            // other keys, and the source wildcards become a regex as in the
                            // deletion branch. Each '*' in the destination becomes a numbered
                            // StringTable token, counting from 1.
                            string source = transfer.SourceDrive + transfer.SourcePath + transfer.SourceExtension;
                            string destination = transfer.DestinationDrive + transfer.DestinationPath + transfer.DestinationExtension;

                            string sourcePattern = source.Replace("*", ".+").Replace("?", ".");

                            StringBuilder replacementBuilder = new StringBuilder();

                            int groupNumber = 1;
                            foreach (char ch in destination)
                            {
                                if (ch == '*')
                                {
                                    replacementBuilder.Append(StringTable.buo(-1374004685) + groupNumber.ToString() + StringTable.buo(-1374000475));
                                    groupNumber++;
                                }
                                else
                                {
                                    replacementBuilder.Append(ch);
                                }
                            }
                            string replacement = replacementBuilder.ToString();

                            // Each matching key whose replaced name differs is added under the new
                            // name and shares the same value; the originals stay. Dictionary.Add
                            // throws if the new name already exists.
                            Regex pattern = new Regex(sourcePattern);
                            Dictionary<string, string> renames = new Dictionary<string, string>();

                            //graphic images
                            foreach (string name in Resources.Graphics.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    string newName = pattern.Replace(name, replacement);
                                    if (name != newName)
                                    {
                                        renames.Add(name, newName);
                                    }
                                }
                            }

                            foreach (var rename in renames)
                            {
                                Resources.Graphics.Add(rename.Value, Resources.Graphics[rename.Key]);
                            }
                            renames.Clear();

                            //fonts
                            foreach (string name in Resources.ZplFonts.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    string newName = pattern.Replace(name, replacement);
                                    if (name != newName)
                                    {
                                        renames.Add(name, newName);
                                    }
                                }
                            }

                            foreach (var rename in renames)
                            {
                                Resources.ZplFonts.Add(rename.Value, Resources.ZplFonts[rename.Key]);
                            }
                            renames.Clear();

                            //formats
                            foreach (string name in Resources.ZplFormats.Keys)
                            {
                                if (pattern.IsMatch(name))
                                {
                                    string newName = pattern.Replace(name, replacement);
                                    if (name != newName)
                                    {
                                        renames.Add(name, newName);
                                    }
                                }
                            }

                            foreach (var rename in renames)
                            {
                                Resources.ZplFormats.Add(rename.Value, Resources.ZplFormats[rename.Key]);
                            }
                            renames.Clear();
                        }
                        else if (cmd is ZPLCmdFL)
                        {
                            ZPLCmdFL link = cmd as ZPLCmdFL;

                            // Link '1' adds a font link when its Ext contains a '.' and,
                            // upper-cased, a StringTable string. Link '0' removes every link with
                            // the same Ext and Base.
                            if (link.Link == '1')
                            {
                                if (link.Ext.Contains(".") && link.Ext.ToUpperInvariant().Contains(StringTable.buo(-1374004680)))
                                {
                                    Resources.FontLinks.Add(link);
                                }
                            }
                            else if (link.Link == '0')
                            {
                                Resources.FontLinks.RemoveAll(x => x.Ext == link.Ext && x.Base == link.Base);
                            }
                        }
                        else if (cmd is ZPLCmdPR
                            || cmd is ZPLCmdHB
                            || cmd is ZPLCmdHD
                            || cmd is ZPLCmdHI
                            || cmd is ZPLCmdHM
                            || cmd is ZPLCmdHQ
                            || cmd is ZPLCmdHS
                            || cmd is ZPLCmdJA
                            || cmd is ZPLCmdJC
                            || cmd is ZPLCmdJG
                            || cmd is ZPLCmdJL
                            || cmd is ZPLCmdJS
                            || cmd is ZPLCmdPP
                            || cmd is ZPLCmdPS
                            || cmd is ZPLCmdSD
                            || cmd is ZPLCmdTA
                            || cmd is ZPLCmdWQ
                            )
                        {
                            //raise event that will give to the user a chance to change anything in the printer
                            OnPrinterControl(new PrinterControlEventArgs() { Command = cmd });
                        }
                    }
                }
            }
        }

        // PDF output: EmitOutput encoded every page as JPEG, and here each one is decoded and put
        // on a page sized in points as pixels / DotsPerInch * 72. At 203 dpi, 812 pixels give a
        // 288-point page. The canvas is scaled by 72 / DotsPerInch so the bitmap fills the page.
        if (OutputFormat == RenderOutputFormat.PDF && RenderedPages.Count > 0)
        {
            using (MemoryStream pdfStream = new MemoryStream())
            {
                using (SKManagedWStream pdfWStream = new SKManagedWStream(pdfStream))
                {
                    using (SKDocument document = SKDocument.CreatePdf(pdfWStream, CreatePdfMetadata()))
                    {
                        for (int p = 0; p < RenderedPages.Count; p++)
                        {
                            using (MemoryStream pageStream = new MemoryStream(RenderedPages[p]))
                            {
                                using (SKManagedStream pageSkStream = new SKManagedStream(pageStream))
                                {
                                    using (var page = SKBitmap.Decode(pageSkStream))
                                    {
                                        int pageWidth = PixelRounder.Round(page.Width / DotsPerInch * 72f);
                                        int pageHeight = PixelRounder.Round(page.Height / DotsPerInch * 72f);

                                        using (var pageCanvas = document.BeginPage(pageWidth, pageHeight))
                                        {
                                            // Each page is cleared to white before the bitmap is
                                            // drawn.
                                            pageCanvas.Clear(SKColors.White);
                                            pageCanvas.Scale(72f / DotsPerInch);

                                            pageCanvas.DrawBitmap(page, 0f, 0f, null);
                                            document.EndPage();
                                        }
                                    }
                                }
                            }
                        }

                        document.Close();

                        // RenderedPages ends with a single entry, the PDF, while
                        // RenderedElementsPerPage keeps one list per former page.
                        RenderedPages.Clear();
                        RenderedPages.Add(pdfStream.ToArray());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies renderer state into Context before a draw. FieldOrientation is a new copy, so a
    /// justification that ZPLCmdFO or ZPLCmdFT sets for one field does not change
    /// DefaultFieldOrientation.
    /// </summary>
    internal void PrepareRenderContext()
    {
        Context.AntiAlias = UseAntiAlias;
        Context.ForegroundColor = ForegroundColor;
        Context.BackgroundColor = BackgroundColor;
        Context.EraseColor = EraseColor;
        Context.PrintUnits = PrintUnits;
        Context.DataEncoding = DataEncoding;
        Context.CurrentEncoding = CurrentEncoding;
        Context.CharacterEncodingCommand = CharacterEncodingCommand;
        Context.Resources = Resources;
        Context.DotsPerInch = DotsPerInch;
        Context.bou = licenseState;
        Context.FieldOrientation = new ZPLCmdFW() { Orientation = DefaultFieldOrientation.Orientation, Justification = DefaultFieldOrientation.Justification };
        Context.FieldDirection = FieldDirection;
        Context.FieldOrigin = FieldOrigin;
        Context.DefaultFont = FontSettings;
        Context.BarcodeDefaults = BarcodeDefaults;
        Context.AdvancedTextProperties = AdvancedTextProperties;
        Context.LabelHome = LabelHome;
        Context.Typefaces = Typefaces;
    }

    /// <summary>
    /// Draws one command at the current field position. The canvas state is saved first and
    /// restored at the end, so translations and scaling stay local to this element. Context
    /// receives the field state, the returned bitmap is drawn and its rectangle recorded, and
    /// direction, orientation and reverse are reset.
    /// </summary>
    internal void RenderCommand(ZPLCmd cmd)
    {
        LabelCanvas.Save();
        PrepareRenderContext();
        Context.Command = cmd;
        Context.FieldData = FieldData;
        Context.FieldBlockCommand = FieldBlockCommand;
        Context.TextBlockCommand = TextBlockCommand;
        Context.PendingBarcodeCommand = PendingBarcodeCommand;
        // Hex escapes apply to this element only.
        if (FieldHexEnabled)
        {
            Context.FieldHex = FieldHex;
            FieldHexEnabled = false;
        }
        else
        {
            Context.FieldHex = null;
        }

        // Configuration label: a box 40 characters wide listing resource counts and label
        // settings, stored in the command's entries for DrawCommand. Each row pads the value with
        // '.' to 19 characters and the caption with spaces to 20, between border strings.
        if (cmd is ZPLCmdWC)
        {
            int boxWidth = 40;
            string border = StringTable.buo(-1374004319);
            string separator = StringTable.buo(-1373929785);
            Func<string, string, string> row = (value, caption) => string.Concat(border, value.PadRight(boxWidth / 2 - 1, '.'), separator, caption.PadRight(boxWidth / 2, ' '), border);

            List<string> lines = new List<string>();
            lines.Add(string.Concat(StringTable.buo(-1374004698), string.Empty.PadRight(boxWidth, '═'), StringTable.buo(-1374004689)));
            lines.Add(StringTable.buo(-1374004268));
            lines.Add(string.Concat(StringTable.buo(-1374004301), string.Empty.PadRight(boxWidth, '═'), StringTable.buo(-1374004296)));
            lines.Add(string.Concat(border, string.Concat(StringTable.buo(-1374002766), Neodynamic.SDK.ZPLPrinter.ZPLPrinter.PdfMetadataSuffix).PadRight(boxWidth, ' '), border));
            lines.Add(string.Concat(StringTable.buo(-1374004301), string.Empty.PadRight(boxWidth, '═'), StringTable.buo(-1374004296)));
            lines.Add(row(Resources.Name, StringTable.buo(-1374004306)));
            lines.Add(row(Resources.Description, StringTable.buo(-1374004395)));
            lines.Add(row(StringTable.buo(-1374004405), StringTable.buo(-1374004364)));
            lines.Add(row(DotsPerInch.ToString(), StringTable.buo(-1374004377)));
            lines.Add(row(Resources.ZplFonts.Count.ToString(), StringTable.buo(-1374004456)));
            lines.Add(row(Resources.BitmapFonts.Count.ToString(), StringTable.buo(-1374004465)));
            lines.Add(row(Resources.Graphics.Count.ToString(), StringTable.buo(-1374004442)));
            lines.Add(row(PrintWidth.Width.ToString(), StringTable.buo(-1374005032)));
            lines.Add(row(LabelLength.Length.ToString(), StringTable.buo(-1374005042)));
            lines.Add(row(LabelTop.LabelTop.ToString(), StringTable.buo(-1374004995)));
            lines.Add(row(LabelShift.LeftMargin.ToString(), StringTable.buo(-1374005011)));
            lines.Add(string.Concat(StringTable.buo(-1374005112), string.Empty.PadRight(boxWidth, '═'), StringTable.buo(-1374005071)));
            ((ZPLCmdWC)cmd).entries = lines;
        }

        // Start position in dots: x = LabelHome.OffsetX - LabelShift.LeftMargin and y =
        // LabelHome.OffsetY + LabelTop.LabelTop. With LabelHome (10, 20), LabelShift 5 and
        // LabelTop 0, the base is (5, 20).
        float x = LabelHome.OffsetX;
        float y = LabelHome.OffsetY;
        x -= LabelShift.LeftMargin;
        y += LabelTop.LabelTop;

        // ZPLCmdFO adds its coordinates. A justification above -1 overrides the default for this
        // element only, because Context.FieldOrientation is a copy.
        if (FieldOrigin is ZPLCmdFO)
        {
            ZPLCmdFO origin = (ZPLCmdFO)FieldOrigin;
            x += origin.X;
            y += origin.Y;
            if (origin.Z > -1)
            {
                Context.FieldOrientation.Justification = origin.Z;
            }
        }
        else
        {
            // ZPLCmdFT sets the running typeset position to base plus coordinate. A negative
            // coordinate instead adds the base and that value to the running position, so the
            // field keeps following the previous element.
            ZPLCmdFT typeset = (ZPLCmdFT)FieldOrigin;
            if (typeset.PositionX > -1f)
            {
                FieldTypeset.PositionX = x + typeset.PositionX;
            }
            else
            {
                FieldTypeset.PositionX += x + typeset.PositionX;
            }
            if (typeset.PositionY > -1f)
            {
                FieldTypeset.PositionY = y + typeset.PositionY;
            }
            else
            {
                FieldTypeset.PositionY += y + typeset.PositionY;
            }
            x = FieldTypeset.PositionX;
            y = FieldTypeset.PositionY;
            if (typeset.Justification > -1)
            {
                Context.FieldOrientation.Justification = typeset.Justification;
            }
        }

        // ZPLCmdIL always draws at the canvas origin, ignoring home and field offsets.
        if (cmd is ZPLCmdIL)
        {
            x = 0f;
            y = 0f;
        }

        LabelCanvas.Translate(x, y);

        using (SKPaint paint = new SKPaint())
        {
            paint.IsAntialias = UseAntiAlias;
            // A ZPLCmdLR 'Y' also turns the reverse flag on. In reverse, the element is drawn with
            // Porter-Duff XOR blending, which keeps each side only where the other is empty and
            // clears opaque overlaps.
            if (!IsReversePrinting)
            {
                IsReversePrinting = ReverseSetting.ReversePrint == 'Y';
            }
            paint.BlendMode = IsReversePrinting ? SKBlendMode.Xor : SKBlendMode.SrcOver;

            // A null bitmap from DrawCommand draws nothing and leaves direction and orientation
            // unchanged, but the reverse flag is still cleared below.
            using (SKBitmap element = Context.DrawCommand())
            {
                if (element != null)
                {
                    if (cmd is ZPLCmdXG)
                    {
                        // Magnification is clamped to 1..10 on each axis, so 0 becomes 1 and 12
                        // becomes 10.
                        float scaleX = ((ZPLCmdXG)cmd).MagnificationX;
                        float scaleY = ((ZPLCmdXG)cmd).MagnificationY;
                        if (scaleX < 1f) scaleX = 1f;
                        if (scaleX > 10f) scaleX = 10f;
                        if (scaleY < 1f) scaleY = 1f;
                        if (scaleY > 10f) scaleY = 10f;
                        LabelCanvas.Scale(scaleX, scaleY);
                    }

                    // Text and graphic-symbol elements always shift by Context.BitmapOffset. For a
                    // typeset origin whose X is -1, the running X moves past this element so the
                    // next one follows it.
                    if (cmd is ZPLCmdA || cmd is ZPLCmdAAt || cmd is ZPLCmdGS)
                    {
                        LabelCanvas.Translate(Context.BitmapOffset.X, Context.BitmapOffset.Y);
                        if (FieldOrigin is ZPLCmdFT && ((ZPLCmdFT)FieldOrigin).PositionX == -1f)
                        {
                            FieldTypeset.PositionX += element.Width;
                        }
                    }
                    else if (cmd is ZPLCmdGB || cmd is ZPLCmdGC || cmd is ZPLCmdGE || cmd is ZPLCmdGD || cmd is ZPLCmdGF || cmd is ZPLCmdXG || cmd is ZPLCmdIM || FieldBlockCommand != null || TextBlockCommand != null || PendingBarcodeCommand != null)
                    {
                        // Other drawn commands shift only when the offset is not zero.
                        if (Context.BitmapOffset.X != 0f || Context.BitmapOffset.Y != 0f)
                        {
                            LabelCanvas.Translate(Context.BitmapOffset.X, Context.BitmapOffset.Y);
                        }
                    }

                    LabelCanvas.DrawBitmap(element, 0f, 0f, paint);

                    if (FieldData != null)
                    {
                        // The position is read from the canvas total matrix after all
                        // translations. Rectangles are kept per data kind so ZPLCmdMC can erase
                        // variable and serial fields from its snapshot.
                        Tuple<int, int, int, int> rect = new Tuple<int, int, int, int>((int)LabelCanvas.TotalMatrix.TransX, (int)LabelCanvas.TotalMatrix.TransY, element.Width, element.Height);
                        if (FieldData.IsFV)
                        {
                            VariableFieldRects.Add(rect);
                        }
                        if (FieldData.IsSN)
                        {
                            SerialNumberRects.Add(rect);
                        }
                        if (FieldData.IsSF)
                        {
                            SerialFieldRects.Add(rect);
                        }
                    }

                    // Configuration labels are not collected. Element names come from cmd.Name
                    // with a StringTable replacement applied, and the orientation and
                    // justification recorded are the ones this field used, before they are reset
                    // below.
                    if (CollectElements && !(cmd is ZPLCmdWC))
                    {
                        int elementX = (int)LabelCanvas.TotalMatrix.TransX;
                        int elementY = (int)LabelCanvas.TotalMatrix.TransY;
                        int elementWidth = element.Width;
                        int elementHeight = element.Height;
                        CurrentElements.Add(new ZPLElement()
                        {
                            Name = cmd.Name.ToString().Replace(StringTable.buo(-1374003173), StringTable.buo(-1374003199)),
                            Content = FieldData == null ? string.Empty : FieldData.A,
                            X = elementX,
                            Y = elementY,
                            Width = elementWidth,
                            Height = elementHeight,
                            Rotation = DefaultFieldOrientation.Orientation,
                            Justification = DefaultFieldOrientation.Justification,
                            IsReverse = IsReversePrinting
                        });
                    }

                    // Direction and orientation revert after each drawn element.
                    FieldDirection = new ZPLCmdFP();
                    DefaultFieldOrientation.Orientation = InitialFieldOrientation.Orientation;
                    DefaultFieldOrientation.Justification = InitialFieldOrientation.Justification;
                }
            }

            // Reverse applies to one element only.
            if (IsReversePrinting)
            {
                IsReversePrinting = false;
            }
        }

        LabelCanvas.Restore();
    }

    /// <summary>
    /// Maps the code-page number to an encoding. 0-13 give 850, 27 gives 1252, and 15 a name from
    /// StringTable. 17 and 28 give UTF-8, 29 big-endian UTF-16, and 14, 16, 24, 26 and 30
    /// little-endian UTF-16. 31, 33, 34, 35 and 36 give 1250, 1251, 1253, 1254 and 1255; any other
    /// value gives 850.
    /// </summary>
    internal void UpdateEncoding()
    {
        int codePage = CharacterEncodingCommand.CodePage;
        if (codePage >= 0 && codePage <= 13)
        {
            CurrentEncoding = Encoding.GetEncoding(850);
            return;
        }
        if (codePage == 27)
        {
            CurrentEncoding = Encoding.GetEncoding(1252);
            return;
        }
        if (codePage == 15)
        {
            CurrentEncoding = Encoding.GetEncoding(StringTable.buo(-1373946841));
            return;
        }
        if (codePage == 28 || codePage == 17)
        {
            CurrentEncoding = Encoding.UTF8;
            return;
        }
        if (codePage == 29)
        {
            CurrentEncoding = Encoding.BigEndianUnicode;
            return;
        }
        if (codePage == 30 || codePage == 14 || codePage == 16 || codePage == 24 || codePage == 26)
        {
            CurrentEncoding = Encoding.Unicode;
            return;
        }
        if (codePage == 31)
        {
            CurrentEncoding = Encoding.GetEncoding(1250);
            return;
        }
        if (codePage == 33)
        {
            CurrentEncoding = Encoding.GetEncoding(1251);
            return;
        }
        if (codePage == 34)
        {
            CurrentEncoding = Encoding.GetEncoding(1253);
            return;
        }
        if (codePage == 35)
        {
            CurrentEncoding = Encoding.GetEncoding(1254);
            return;
        }
        if (codePage == 36)
        {
            CurrentEncoding = Encoding.GetEncoding(1255);
            return;
        }
        CurrentEncoding = Encoding.GetEncoding(850);
    }

    private void ApplyFieldOrientation(char orientation)
    {
        switch (orientation)
        {
            case 'N':
            case 'R':
            case 'I':
            case 'B':
                DefaultFieldOrientation.Orientation = orientation;
                return;

            default:
                DefaultFieldOrientation.Orientation = InitialFieldOrientation.Orientation;
                return;
        }
    }

    /// <summary>
    /// Composes a page: an EraseColor fill, the background image, the label, the watermark, then
    /// the overlay pattern when licenseState is true. Returns a new bitmap that the caller must
    /// dispose, or null when no label has been drawn.
    /// </summary>
    internal SKBitmap RenderBitmap()
    {
        if (LabelBitmap != null)
        {
            SKBitmap result = new SKBitmap(LabelBitmap.Width, LabelBitmap.Height, false);

            using (SKCanvas canvas = new SKCanvas(result))
            {
                canvas.Clear(EraseColor);

                DrawBackground(canvas);

                // InvertBitmap works on LabelBitmap itself, by reference, before it is drawn.
                if (SkipBackgroundFill)
                {
                    BitmapHelper.InvertBitmap(ref LabelBitmap, EraseColor);
                }

                canvas.DrawBitmap(LabelBitmap, 0f, 0f, null);

                DrawWatermark(canvas);

                if (licenseState)
                {
                    //add some transparency Pepper&Salt Effect
                    using (SKPaint paint = new SKPaint())
                    {
                        // Tile size is a tenth of the label width, at least 1, and the tiles
                        // repeat in both directions on a grid turned 45 degrees. An 812-pixel-wide
                        // label gets 81-pixel tiles.
                        int tileSize = LabelBitmap.Width / 10;
                        if (tileSize <= 0)
                            tileSize = 1;

                        using (SKBitmap tile = PlaceholderImage.CreatePlaceholderBitmap(tileSize, tileSize, UseAntiAlias))
                        {
                            using (SKShader shader = SKShader.CreateBitmap(tile, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat, SKMatrix.CreateRotation((float)(Math.PI / 4))))
                            {
                                paint.Shader = shader;
                                canvas.DrawRect(0f, 0f, LabelBitmap.Width, LabelBitmap.Height, paint);
                            }
                        }
                    }
                }
            }

            return result;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Draws the first background source that is set, unscaled at the top-left corner; nothing is
    /// drawn when none is set.
    /// </summary>
    internal void DrawBackground(SKCanvas canvas)
    {
        SKPoint origin = SKPoint.Empty;

        if (BackgroundImageBytes != null)
        {
            canvas.DrawBitmap(BitmapHelper.DecodeBitmap(BackgroundImageBytes), origin, null);
        }
        else if (!string.IsNullOrWhiteSpace(BackgroundPath))
        {
            canvas.DrawBitmap(BitmapHelper.LoadBitmap(BackgroundPath), origin, null);
        }
        else if (!string.IsNullOrWhiteSpace(BackgroundDataUri))
        {
            canvas.DrawBitmap(BitmapHelper.DecodeBase64Bitmap(BackgroundDataUri), origin, null);
        }
        else if (!string.IsNullOrWhiteSpace(BackgroundFile))
        {
            canvas.DrawBitmap(BitmapHelper.LoadBitmap(BackgroundFile), origin, null);
        }
    }

    /// <summary>
    /// Tiles the first watermark source that is set over the label area. The paint's white color
    /// carries the opacity as alpha: 100 gives 255 and 50 gives 127, after values outside 0..100
    /// are clamped.
    /// </summary>
    internal void DrawWatermark(SKCanvas canvas)
    {
        SKBitmap watermark = null;

        if (WatermarkImageBytes != null)
        {
            watermark = BitmapHelper.DecodeBitmap(WatermarkImageBytes);
        }
        else if (!string.IsNullOrWhiteSpace(WatermarkPath))
        {
            watermark = BitmapHelper.LoadBitmap(WatermarkPath);
        }
        else if (!string.IsNullOrWhiteSpace(WatermarkDataUri))
        {
            watermark = BitmapHelper.DecodeBase64Bitmap(WatermarkDataUri);
        }
        else if (!string.IsNullOrWhiteSpace(WatermarkFile))
        {
            watermark = BitmapHelper.LoadBitmap(WatermarkFile);
        }

        if (watermark != null)
        {
            using (SKPaint paint = new SKPaint())
            {
                int opacity = WatermarkOpacity < 0 ? 0 : WatermarkOpacity > 100 ? 100 : WatermarkOpacity;
                SKColor tint = SKColors.White.WithAlpha((byte)(opacity * 255 / 100));
                paint.Color = tint;

                using (SKShader shader = SKShader.CreateBitmap(watermark, SKShaderTileMode.Repeat, SKShaderTileMode.Repeat))
                {
                    paint.Shader = shader;
                    canvas.DrawRect(0, 0, LabelBitmap.Width, LabelBitmap.Height, paint);
                }

                watermark.Dispose();
            }
        }
    }

    /// <summary>
    /// Encodes the composed page in OutputFormat and appends it to RenderedPages, once per copy.
    /// The order is compose, optional border, rotation and encoding, then bookkeeping and events.
    /// </summary>
    internal void EmitOutput()
    {
        byte[] output = null;
        double rotation;

        List<byte> nvData;
        SKBitmap framed;

        SKBitmap rendered = RenderBitmap();

        if (rendered != null)
        {
            rotation = 0;
            if (OutputRotation == RenderOutputRotation.Rot90Clockwise)
            {
                rotation = 90;
            }
            else if (OutputRotation == RenderOutputRotation.Rot180)
            {
                rotation = 180;
            }
            else if (OutputRotation == RenderOutputRotation.Rot270Clockwise)
            {
                rotation = 270;
            }

            // With a border, the padded bitmap replaces the composed one, which is disposed.
            // Without a border both names refer to the same bitmap, which is disposed once at the
            // end.
            framed = (BorderWidth > 0) ? BitmapHelper.FitBitmapToSquare(ref rendered, BorderWidth, (OutputFormat == RenderOutputFormat.PNG) ? SKColors.Transparent : SKColors.White) : rendered;
            if (BorderWidth > 0) rendered.Dispose();

            if (OutputFormat == RenderOutputFormat.PNG)
            {
                // Rotation makes a new bitmap only when needed, and that bitmap is disposed
                // separately because framed is disposed below.
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                using (SKImage image = SKImage.FromBitmap(rotated))
                {
                    using (SKData encoded = image.Encode(SKEncodedImageFormat.Png, 100))
                    {
                        using (MemoryStream png = new MemoryStream())
                        {
                            encoded.SaveTo(png);
                            // A non-opaque EraseColor or disabled optimization keeps the plain
                            // PNG. Otherwise JpegOptimizer.EncodePng re-encodes it, falling back
                            // to the plain PNG on any exception.
                            if (EraseColor.Alpha != 255 || !OptimizeImageBytes)
                            {
                                output = png.ToArray();
                            }
                            else
                            {
                                try
                                {
                                    using (MemoryStream optimized = new MemoryStream())
                                    {
                                        JpegOptimizer.EncodePng(png, optimized);
                                        output = optimized.ToArray();
                                    }
                                }
                                catch (Exception)
                                {
                                    output = png.ToArray();
                                }
                            }
                        }
                    }

                    if (rotation != 0) rotated.Dispose();
                }

                // DPI is written into the PNG only when no border was added.
                if (OutputFormat == RenderOutputFormat.PNG && BorderWidth <= 0)
                {
                    BitmapHelper.InjectPngDpi(ref output, DotsPerInch);
                }
            }
            else if (OutputFormat == RenderOutputFormat.JPG || OutputFormat == RenderOutputFormat.PDF)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                using (SKImage image = SKImage.FromBitmap(rotated))
                {
                    // JPG and PDF share JPEG encoding; RenderLabel combines PDF pages later.
                    using (SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, JpegQuality))
                    {
                        using (MemoryStream jpeg = new MemoryStream())
                        {
                            encoded.SaveTo(jpeg);
                            output = jpeg.ToArray();
                        }
                    }

                    if (rotation != 0) rotated.Dispose();
                }

                // JPG gets its DPI through BitmapHelper.SetPngDpi, and only when no border was
                // added.
                if (BorderWidth <= 0 && OutputFormat == RenderOutputFormat.JPG)
                {
                    BitmapHelper.SetPngDpi(ref output, DotsPerInch);
                }
            }
            else if (OutputFormat == RenderOutputFormat.PCX)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);
                // PCX output is produced by BitmapHelper.EncodeBmp with the current DPI.
                output = BitmapHelper.EncodeBmp(ref rotated, DotsPerInch);
                if (rotation != 0) rotated.Dispose();
            }
            else if (OutputFormat == RenderOutputFormat.GRF)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                int totalBytes = 0, bytesPerRow = 0;
                // GRF output is hex graphic data after a header with total bytes and bytes per
                // row. For 10000 bytes at 100 per row the header is "~DGSTDOUT.GRF,10000,100,",
                // and IncludeHeaderBytes wraps the result in ^XA and ^XZ.
                byte[] graphic = BitmapHelper.EncodeGraphicHex(ref rotated, out totalBytes, out bytesPerRow, false);

                byte[] header = Encoding.ASCII.GetBytes(string.Format("~DGSTDOUT.GRF,{0},{1},", totalBytes.ToString(), bytesPerRow.ToString()));

                if (rotation != 0) rotated.Dispose();

                byte[] formatStart = Encoding.ASCII.GetBytes("^XA");
                byte[] formatEnd = Encoding.ASCII.GetBytes("^XZ");

                int length = header.Length + graphic.Length;
                if (IncludeHeaderBytes)
                {
                    length += formatStart.Length + formatEnd.Length;
                }

                output = new byte[length];
                if (IncludeHeaderBytes)
                {
                    Buffer.BlockCopy(formatStart, 0, output, 0, formatStart.Length);
                    Buffer.BlockCopy(header, 0, output, formatStart.Length, header.Length);
                    Buffer.BlockCopy(graphic, 0, output, formatStart.Length + header.Length, graphic.Length);
                    Buffer.BlockCopy(formatEnd, 0, output, formatStart.Length + header.Length + graphic.Length, formatEnd.Length);
                }
                else
                {
                    Buffer.BlockCopy(header, 0, output, 0, header.Length);
                    Buffer.BlockCopy(graphic, 0, output, header.Length, graphic.Length);
                }
            }
            else if (OutputFormat == RenderOutputFormat.EPL)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                int height = 0, widthBytes = 0;
                // EPL output is packed monochrome rows after a header with row width in bytes and
                // height. IncludeHeaderBytes adds N before and P1 after, each between newlines.
                byte[] graphic = BitmapHelper.PackMonochromeBits(ref rotated, out height, out widthBytes, false);

                byte[] header = Encoding.ASCII.GetBytes(string.Format("GW0,0,{0},{1},", widthBytes.ToString(), height.ToString()));

                if (rotation != 0) rotated.Dispose();

                char newLine = '\n';
                byte[] formatStart = Encoding.ASCII.GetBytes(newLine.ToString() + "N" + newLine.ToString());
                byte[] formatEnd = Encoding.ASCII.GetBytes(newLine.ToString() + "P1" + newLine.ToString());

                int length = header.Length + graphic.Length;
                if (IncludeHeaderBytes)
                {
                    length += formatStart.Length + formatEnd.Length;
                }

                output = new byte[length];
                if (IncludeHeaderBytes)
                {
                    Buffer.BlockCopy(formatStart, 0, output, 0, formatStart.Length);
                    Buffer.BlockCopy(header, 0, output, formatStart.Length, header.Length);
                    Buffer.BlockCopy(graphic, 0, output, formatStart.Length + header.Length, graphic.Length);
                    Buffer.BlockCopy(formatEnd, 0, output, formatStart.Length + header.Length + graphic.Length, formatEnd.Length);
                }
                else
                {
                    Buffer.BlockCopy(header, 0, output, 0, header.Length);
                    Buffer.BlockCopy(graphic, 0, output, header.Length, graphic.Length);
                }
            }
            else if (OutputFormat == RenderOutputFormat.FP)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                // FP output is run-length data after a header carrying its byte length.
                byte[] packed = BitmapHelper.EncodeRunLength(ref rotated);

                byte[] header = Encoding.ASCII.GetBytes(string.Format("^DFSTDOUT.FPX,{0}", packed.Length.ToString()));

                if (rotation != 0) rotated.Dispose();

                byte[] formatStart = Encoding.ASCII.GetBytes("^XA");
                byte[] formatEnd = Encoding.ASCII.GetBytes("^XZ");

                int length = header.Length + packed.Length;
                if (IncludeHeaderBytes)
                {
                    length += formatStart.Length + formatEnd.Length;
                }

                output = new byte[length];
                if (IncludeHeaderBytes)
                {
                    Buffer.BlockCopy(formatStart, 0, output, 0, formatStart.Length);
                    Buffer.BlockCopy(header, 0, output, formatStart.Length, header.Length);
                    Buffer.BlockCopy(packed, 0, output, formatStart.Length + header.Length, packed.Length);
                    Buffer.BlockCopy(formatEnd, 0, output, formatStart.Length + header.Length + packed.Length, formatEnd.Length);
                }
                else
                {
                    Buffer.BlockCopy(header, 0, output, 0, header.Length);
                    Buffer.BlockCopy(packed, 0, output, header.Length, packed.Length);
                }
            }
            else if (OutputFormat == RenderOutputFormat.NV)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);

                // With IncludeHeaderBytes, NV output is three GS ( L commands: one carrying the
                // packed image and its size, then two short fixed ones. Lengths and sizes are
                // written as two little-endian bytes, so only their low 16 bits count.
                if (IncludeHeaderBytes)
                {
                    int xSize = 0, ySize = 0;
                    byte[] packed = BitmapHelper.PackBitsWithSize(ref rotated, out xSize, out ySize);

                    nvData = new List<byte>();

                    nvData.Add(29); //GS
                    nvData.Add(40); //(
                    nvData.Add(76); //L

                    // The length covers the packed data plus the 11 parameter bytes that follow it
                    // in this command. Packed data of 1000 bytes gives a length of 1011, written
                    // as bytes 0xF3 and 0x03.
                    int dataLength = packed.Length + 11;
                    nvData.Add((byte)dataLength);
                    nvData.Add((byte)(dataLength >> 8));

                    nvData.Add(48);//0
                    nvData.Add(83);//S
                    nvData.Add(48);//0

                    nvData.Add(84);
                    nvData.Add(76);
                    nvData.Add(1);

                    nvData.Add((byte)xSize);
                    nvData.Add((byte)(xSize >> 8));

                    nvData.Add((byte)ySize);
                    nvData.Add((byte)(ySize >> 8));

                    nvData.Add(49);//1

                    nvData.AddRange(packed);

                    nvData.Add(29);//GS
                    nvData.Add(40);//(
                    nvData.Add(76);//L

                    nvData.Add(6);
                    nvData.Add(0);

                    nvData.Add(48);//0
                    nvData.Add(85);//U
                    nvData.Add(84);

                    nvData.Add(76);
                    nvData.Add(1);
                    nvData.Add(1);

                    nvData.Add(29); //GS
                    nvData.Add(40); //(
                    nvData.Add(76); //L

                    nvData.Add(4);
                    nvData.Add(0);

                    nvData.Add(48);//0
                    nvData.Add(82);//R
                    nvData.Add(84);

                    nvData.Add(76);

                    output = nvData.ToArray();
                }
                else
                {
                    // Without header bytes, BitmapHelper.BuildRasterCommand supplies the output
                    // instead.
                    output = BitmapHelper.BuildRasterCommand(ref rotated, "fs");
                }

                if (rotation != 0) rotated.Dispose();
            }
            else if (OutputFormat == RenderOutputFormat.PCL)
            {
                SKBitmap rotated = rotation == 0 ? framed : BitmapHelper.RotateBitmap(ref framed, rotation);
                byte[] pageData = BitmapHelper.BuildPrinterPageData(ref rotated, (int)DotsPerInch, -1, -1);
                if (rotation != 0) rotated.Dispose();

                // PCL output is page data from BitmapHelper.BuildPrinterPageData at the current
                // DPI. IncludeHeaderBytes frames it with ESC %-12345X sequences, the closing one
                // preceded by ESC &l26A.
                byte[] jobStart = Encoding.ASCII.GetBytes("\u001B" + "%-12345X");
                byte[] jobEnd = Encoding.ASCII.GetBytes("\u001B&l26A%-12345X");

                int length = pageData.Length;
                if (IncludeHeaderBytes)
                {
                    length += jobStart.Length + jobEnd.Length;
                }

                output = new byte[length];
                if (IncludeHeaderBytes)
                {
                    Buffer.BlockCopy(jobStart, 0, output, 0, jobStart.Length);
                    Buffer.BlockCopy(pageData, 0, output, jobStart.Length, pageData.Length);
                    Buffer.BlockCopy(jobEnd, 0, output, jobStart.Length + pageData.Length, jobEnd.Length);
                }
                else
                {
                    Buffer.BlockCopy(pageData, 0, output, 0, pageData.Length);
                }
            }

            // If OutputFormat matches none of the branches, output stays null and nothing is
            // recorded for this page.
            framed.Dispose();

            if (output != null)
            {
                // The page, its element list and the event are recorded once, then repeated for
                // each extra copy PrintQuantity asks for. A quantity of 3 gives three entries
                // sharing the same byte array and element list.
                RenderedPages.Add(output);

                if (CollectElements)
                {
                    RenderedElementsPerPage.Add(CurrentElements);
                }

                OnRender(new RenderEventArgs() { Buffer = output, RenderedElements = CurrentElements });

                //copies
                if (PrintQuantity != null && PrintQuantity.Count > 1)
                {
                    for (int copy = 1; copy < PrintQuantity.Count; copy++)
                    {
                        RenderedPages.Add(output);

                        if (CollectElements)
                        {
                            RenderedElementsPerPage.Add(CurrentElements);
                        }

                        OnRender(new RenderEventArgs() { Buffer = output, RenderedElements = CurrentElements });
                    }
                }

                // A new element list starts only after all copies are recorded, so every copy
                // reports the same elements.
                if (CollectElements)
                {
                    CurrentElements = new List<ZPLElement>();
                }
            }
        }
    }

    /// <summary>
    /// Builds PDF metadata from the configured texts and the current time. Compression is set
    /// through reflection so the code still runs when that property is absent. The struct is boxed
    /// first because SetValue on an unboxed copy would be lost.
    /// </summary>
    private SKDocumentPdfMetadata CreatePdfMetadata()
    {
        SKDocumentPdfMetadata metadata = new SKDocumentPdfMetadata() { Author = PdfAuthor, Creation = DateTime.Now, Creator = PdfCreator, Producer = PdfProducer, Title = PdfTitle, Subject = PdfSubject };

        PropertyInfo compression = metadata.GetType().GetProperty("Compression");
        if (compression != null)
        {
            object boxed = metadata;
            compression.SetValue(boxed, 100);
            metadata = (SKDocumentPdfMetadata)boxed;
        }

        return metadata;
    }

    /// <summary>
    /// Replaces clock placeholders in FieldData.A. An indicator from ZPLCmdFC followed by a format
    /// letter becomes the clock value: A selects PrimaryClock, and B and C, when not blank, select
    /// SecondaryClock and TertiaryClock. All other text is copied.
    /// </summary>
    private void ApplyClockSubstitution()
    {
        if (FieldData.A.Contains(CharacterSubstitution.A) || FieldData.A.Contains(CharacterSubstitution.B) || FieldData.A.Contains(CharacterSubstitution.C))
        {
            // Culture follows LocaleSetting.Level, and unlisted levels use the invariant culture.
            CultureInfo culture = CultureInfo.InvariantCulture;

            if (LocaleSetting.Level == 2) culture = new CultureInfo("de-DE");
            else if (LocaleSetting.Level == 3) culture = new CultureInfo("en-GB");
            else if (LocaleSetting.Level == 4) culture = new CultureInfo("fr-FR");
            else if (LocaleSetting.Level == 5) culture = new CultureInfo("ja-JP");
            else if (LocaleSetting.Level == 6) culture = new CultureInfo("hu-HU");
            else if (LocaleSetting.Level == 7) culture = new CultureInfo("es-ES");
            else if (LocaleSetting.Level == 8) culture = new CultureInfo("ca-ES");
            else if (LocaleSetting.Level == 9) culture = new CultureInfo("en-GB");
            else if (LocaleSetting.Level == 10) culture = new CultureInfo("it-IT");
            else if (LocaleSetting.Level == 11) culture = new CultureInfo("th-TH");
            else if (LocaleSetting.Level == 12) culture = new CultureInfo("tr-TR");
            else if (LocaleSetting.Level == 13) culture = new CultureInfo("pl-PL");
            else if (LocaleSetting.Level == 14) culture = new CultureInfo("pt-BR");
            else if (LocaleSetting.Level == 15) culture = new CultureInfo("id-ID");
            else if (LocaleSetting.Level == 16) culture = new CultureInfo("fa-IR");
            else if (LocaleSetting.Level == 17) culture = new CultureInfo("he-IL");
            else if (LocaleSetting.Level == 18) culture = new CultureInfo("sv-SE");

            RealTimeClock clock = null;

            StringBuilder result = new StringBuilder();
            for (int index = 0, length = FieldData.A.Length; index < length; index++)
            {
                if (FieldData.A[index] == CharacterSubstitution.A[0] || (CharacterSubstitution.B.Trim().Length > 0 && FieldData.A[index] == CharacterSubstitution.B[0]) || (CharacterSubstitution.C.Trim().Length > 0 && FieldData.A[index] == CharacterSubstitution.C[0]))
                {
                    // An indicator at the very end of the data is copied as it is.
                    if (index + 1 < length)
                    {
                        if (FieldData.A[index] == CharacterSubstitution.A[0])
                        {
                            clock = PrimaryClock;
                        }
                        else if (CharacterSubstitution.B.Trim().Length > 0 && FieldData.A[index] == CharacterSubstitution.B[0])
                        {
                            clock = SecondaryClock;
                        }
                        else if (CharacterSubstitution.C.Trim().Length > 0 && FieldData.A[index] == CharacterSubstitution.C[0])
                        {
                            clock = TertiaryClock;
                        }

                        // With indicator '%', "%H:%M" becomes hour and minute, two digits each.
                        // 'I' is the 12-hour hour, 'p' the AM/PM designator, 'j' the day of year
                        // padded to three digits (5 gives "005"), and 'w' the weekday with Sunday
                        // as 0. 'U' and 'W' are weeks of the year counted from Sunday or Monday,
                        // padded to two digits.
                        if (FieldData.A[index + 1] == 'a')
                        {
                            result.Append(clock.Now.ToString("ddd", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'A')
                        {
                            result.Append(clock.Now.ToString("dddd", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'b')
                        {
                            result.Append(clock.Now.ToString("MMM", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'B')
                        {
                            result.Append(clock.Now.ToString("MMMM", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'd')
                        {
                            result.Append(clock.Now.ToString("dd", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'H')
                        {
                            result.Append(clock.Now.ToString("HH", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'I')
                        {
                            result.Append(clock.Now.ToString("hh", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'j')
                        {
                            result.Append(clock.Now.DayOfYear.ToString("000"));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'm')
                        {
                            result.Append(clock.Now.ToString("MM", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'M')
                        {
                            result.Append(clock.Now.ToString("mm", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'p')
                        {
                            result.Append(clock.Now.ToString("tt", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'S')
                        {
                            result.Append(clock.Now.ToString("ss", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'U')
                        {
                            result.Append(culture.Calendar.GetWeekOfYear(clock.Now, CalendarWeekRule.FirstDay, DayOfWeek.Sunday).ToString().PadLeft(2, '0'));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'W')
                        {
                            result.Append(culture.Calendar.GetWeekOfYear(clock.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday).ToString().PadLeft(2, '0'));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'w')
                        {
                            result.Append(((int)clock.Now.DayOfWeek).ToString());
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'y')
                        {
                            result.Append(clock.Now.ToString("yy", culture));
                            index++;//skip one
                        }
                        else if (FieldData.A[index + 1] == 'Y')
                        {
                            result.Append(clock.Now.ToString("yyyy", culture));
                            index++;//skip one
                        }
                        else
                        {
                            // An unknown letter keeps only the indicator here; the letter itself
                            // is copied on the next pass.
                            result.Append(FieldData.A[index]);
                        }

                        continue;
                    }
                }

                result.Append(FieldData.A[index]);
            }

            FieldData.A = result.ToString();
        }
    }

    /// <summary>
    /// Releases the label canvas, the label bitmap and the cached typefaces.
    /// </summary>
    public void Dispose()
    {
        if (LabelCanvas != null)
        {
            LabelCanvas.Dispose();
        }

        if (LabelBitmap != null)
        {
            LabelBitmap.Dispose();
        }

        if (Typefaces != null)
        {
            Typefaces.RemoveAll();
        }
    }
}
