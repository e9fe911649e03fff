/*
 * Handles the label designer's requests by reading a collection of form fields and branching on
 * its mode value. Depending on the mode it renders one item to an image, serializes or stores a
 * template, exports a preview, builds native printer commands, checks resident barcode support or
 * returns localized strings. Label or item JSON (or URI-escaped XML) goes through
 * ThermalLabelParser, then each item passes through PrepareItem to attach font files. The result
 * is handed to ItemRenderer or PrintJob, and the output is wrapped in a
 * ThermalLabelWebEditorHttpResponse. License strings and the website root sit in static fields
 * shared by every call. One branch saves a template and an optional data source under a
 * tlTemplates folder and returns a generated id; a separate deleteResources request reads those
 * files back, deletes them and builds a WebPrintJob from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Neodynamic.SDK.Printing;
using System.IO;
using System.IO.Compression;
using System.Web;


namespace Neodynamic.Web.ThermalLabelEditor
{

    /// <summary>
    /// Has only static members, so every value set on it applies to all callers in the application
    /// domain and no instance is ever created.
    /// </summary>
    public class ThermalLabelWebEditor
    {
        /// <summary>
        /// These static fields are read and written without any locking, so changing them while
        /// requests run affects whatever concurrent calls read next.
        /// </summary>
        private static string licenseOwnerForEditor;
        private static string licenseKeyForEditor;

        /// <summary>
        /// ProcessRequest copies the SDK pair onto ThermalLabel's static license properties before
        /// preview and print work, and onto each WebPrintJob it builds.
        /// </summary>
        private static string licenseOwnerForSDK;
        private static string licenseKeyForSDK;

        /// <summary>
        /// The physical root under which the tlTemplates folder is built; when it is null or empty
        /// the concatenation yields paths starting at "/tlTemplates".
        /// </summary>
        private static string websiteRootPhysicalPath;

        public static string LicenseOwnerForEditor
        {
            get { return ThermalLabelWebEditor.licenseOwnerForEditor; }
            set { ThermalLabelWebEditor.licenseOwnerForEditor = value; }
        }

        public static string LicenseKeyForEditor
        {
            get { return ThermalLabelWebEditor.licenseKeyForEditor; }
            set { ThermalLabelWebEditor.licenseKeyForEditor = value; }
        }

        public static string LicenseOwnerForSDK
        {
            get { return ThermalLabelWebEditor.licenseOwnerForSDK; }
            set { ThermalLabelWebEditor.licenseOwnerForSDK = value; }
        }

        public static string LicenseKeyForSDK
        {
            get { return ThermalLabelWebEditor.licenseKeyForSDK; }
            set { ThermalLabelWebEditor.licenseKeyForSDK = value; }
        }

        /// <summary>
        /// Any backslash in this value makes every template path built from it use backslashes;
        /// otherwise forward slashes are used.
        /// </summary>
        public static string WebsiteRootPhysicalPath
        {
            get { return ThermalLabelWebEditor.websiteRootPhysicalPath; }
            set { ThermalLabelWebEditor.websiteRootPhysicalPath = value; }
        }

        
        /// <summary>
        /// The response keeps its default ContentType and Content when mode names no handled value,
        /// and also when neither mode nor deleteResources is present in httpData.
        /// </summary>
        public static ThermalLabelWebEditorHttpResponse ProcessRequest(NameValueCollection httpData)
        {
            ThermalLabelWebEditorHttpResponse res = new ThermalLabelWebEditorHttpResponse();

            try
            {
                // mode takes precedence: deleteResources is only looked at when mode is null or
                // empty, so a request carrying both is handled as a mode request.
                if (!string.IsNullOrEmpty(httpData["mode"]))
                {
                    var mode = httpData["mode"];

                    switch (mode)
                    {
                        // Renders a single designer item to an image; a separate request field
                        // names the item type, and that value selects which ThermalLabelParser
                        // method reads itemFromDesignerJSON.
                        case string _ when mode == ResourceStringCache.LookupString(-450772100):

                            // Depends on the wall clock: the flag can only be true when
                            // DateTime.Now.Second is 0, 10, 20, 30, 40 or 50, so identical
                            // requests can take different branches.
                            var showTrialLabel = LicenseChecker.IsEditorLicensed() && DateTime.Now.Second % 10 == 0;

                            // Filled only on the showTrialLabel path, where they size the
                            // substitute text item; otherwise they stay 0 and are not read.
                            double width = 0;
                            double height = 0;

                            var itemType = httpData[ResourceStringCache.LookupString(-450807157)];
                            Item item;

                            if (itemType == ResourceStringCache.LookupString(-450806932))
                            {
                                item = ThermalLabelParser.ParseTextItemFromJson(httpData["itemFromDesignerJSON"]);
                                if (showTrialLabel)
                                {
                                    width = ((TextItem)item).Width;
                                    height = ((TextItem)item).Height;
                                }
                                else
                                {
                                    // With design-time set and data field, counter and mask
                                    // cleared, the item draws its literal content rather than
                                    // bound or incremented values; RotationAngle is set to 0 after
                                    // PrepareItem, so the image is rendered unrotated.
                                    item.IsDesignTime = true;
                                    item.DataField = string.Empty;
                                    ((TextItem)item).CounterStep = 0;
                                    ((TextItem)item).Mask = string.Empty;
                                    ((TextItem)item).MaskIncrement = string.Empty;
                                    PrepareItem(item);
                                    ((TextItem)item).RotationAngle = 0;
                                }
                            }
                            else if (itemType == ResourceStringCache.LookupString(-450807106))
                            {
                                item = ThermalLabelParser.ParseBarcodeItemFromJson(httpData["itemFromDesignerJSON"]);
                                var barcode = (BarcodeItem)item;
                                if (showTrialLabel)
                                {
                                    width = barcode.Width;
                                    height = barcode.Height;
                                }
                                else
                                {
                                    var sizing = barcode.Sizing;
                                    // This test must run before the clearing below because it
                                    // reads DataField, Mask and CounterStep; for a bound, masked
                                    // or counting barcode, FitProportional sizing becomes Fill and
                                    // an empty Code gets a sample code generated for its
                                    // symbology.
                                    if (!string.IsNullOrEmpty(item.DataField) || !string.IsNullOrEmpty(barcode.Mask) || barcode.CounterStep != 0)
                                    {
                                        if (sizing == BarcodeSizing.FitProportional)
                                            barcode.Sizing = BarcodeSizing.Fill;

                                        if (string.IsNullOrEmpty(barcode.Code))
                                            barcode.Code = BarcodeItemUtils.GenerateSampleCode(barcode.Symbology);
                                    }

                                    // The bindings are cleared only after the substitution above,
                                    // so the sample code or the existing Code is what gets
                                    // rendered.
                                    item.DataField = string.Empty;
                                    barcode.CounterStep = 0;
                                    barcode.Mask = string.Empty;
                                    barcode.MaskIncrement = string.Empty;
                                    barcode.ErrorBehavior = BarcodeErrorBehavior.BlankImage;
                                    PrepareItem(item);
                                    barcode.RotationAngle = 0;
                                }
                            }
                            else if (itemType == ResourceStringCache.LookupString(-450807134))
                            {
                                // Image items, like table items below, only have their rotation
                                // reset; every other parsed property is rendered as received.
                                item = ThermalLabelParser.ParseImageItemFromJson(httpData["itemFromDesignerJSON"]);
                                if (showTrialLabel)
                                {
                                    width = ((ImageItem)item).Width;
                                    height = ((ImageItem)item).Height;
                                }
                                else
                                {
                                    ((ImageItem)item).RotationAngle = 0;
                                }
                            }
                            else if (itemType == ResourceStringCache.LookupString(-450807018))
                            {
                                item = ThermalLabelParser.ParseTableShapeFromJson(httpData["itemFromDesignerJSON"]);
                                if (showTrialLabel)
                                {
                                    width = ((TableShapeItem)item).Width;
                                    height = ((TableShapeItem)item).Height;
                                }
                                else
                                {
                                    ((TableShapeItem)item).RotationAngle = 0;
                                }
                            }
                            else
                            {
                                // Any other item type value ends the request with an exception
                                // that carries a localized message.
                                throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStringCache.LookupString(-450765798)));
                            }

                            if (showTrialLabel)
                            {
                                // The substitute TextItem copies the parsed item's width, height,
                                // unit type and dpi, so its image has the same footprint as the
                                // item it replaces; its text is MarkerConstants.TrialBytes decoded
                                // as UTF-8.
                                var trialItem = new TextItem(0, 0, width, height, Encoding.UTF8.GetString(MarkerConstants.TrialBytes));
                                trialItem.UnitType = item.UnitType;
                                trialItem.Dpi = item.Dpi;
                                trialItem.Sizing = TextSizing.FitProportional;
                                trialItem.BackColorHex = ResourceStringCache.LookupString(-450765818);
                                trialItem.ForeColorHex = ResourceStringCache.LookupString(-450765772);
                                trialItem.Font.Name = ResourceStringCache.LookupString(-450765782);

                                res.ContentType = ResourceStringCache.LookupString(-450765602);
                                // Content is a fixed prefix string followed by the rendered image
                                // string, the same shape the normal path below produces.
                                res.Content = ResourceStringCache.LookupString(-450765618) + ItemRenderer.GetImage(trialItem);
                            }
                            else
                            {
                                // GetImage returns a string; a non-empty result without a prefix
                                // that PrefixChecker recognizes is thrown as the exception
                                // message, and an empty result leaves the response content unset.
                                var itemImage = ItemRenderer.GetImage(item, true);
                                if (!string.IsNullOrEmpty(itemImage))
                                {
                                    if (!PrefixChecker.HasKnownPrefix(itemImage))
                                        throw new Exception(itemImage);

                                    res.ContentType = ResourceStringCache.LookupString(-450765602);
                                    res.Content = ResourceStringCache.LookupString(-450765618) + itemImage;
                                }
                            }
                            break;

                        // Three modes share this template serialization; only the third also sets
                        // a response header, built from the template name and a value chosen by
                        // the output format.
                        case string _ when mode == ResourceStringCache.LookupString(-450772124) || mode == ResourceStringCache.LookupString(-450772207) || mode == ResourceStringCache.LookupString(-450772111):

                            var jsonFormat = ResourceStringCache.LookupString(-450765597);
                            // Any format value other than the JSON one, including a missing field,
                            // selects the alternative format, which is written with
                            // GetXmlTemplate.
                            var templateFormat = httpData[ResourceStringCache.LookupString(-450765581)] == jsonFormat ? jsonFormat : ResourceStringCache.LookupString(-450765674);

                            // Without a supplied name, the current DateTime tick count is used as
                            // the name, for example an 18-digit string of digits.
                            var templateName = !string.IsNullOrEmpty(httpData[ResourceStringCache.LookupString(-450765688)])
                                ? httpData[ResourceStringCache.LookupString(-450765688)]
                                : DateTime.Now.Ticks.ToString();

                            // JSON is taken raw from tlFromDesignerJSON when that field exists;
                            // otherwise another field must hold Base64 of UTF-8 JSON, and a
                            // missing or malformed value makes Convert.FromBase64String throw.
                            var templateJson = httpData["tlFromDesignerJSON"];
                            if (templateJson == null)
                                templateJson = Encoding.UTF8.GetString(Convert.FromBase64String(httpData[ResourceStringCache.LookupString(-450765646)]));

                            var templateLabel = ThermalLabelParser.CreateThermalLabelFromJSON(templateJson);

                            if (mode == ResourceStringCache.LookupString(-450772111))
                            {
                                res.HeaderName = ResourceStringCache.LookupString(-450765661);
                                res.HeaderValue = string.Format(ResourceStringCache.LookupString(-450765499), templateName, templateFormat == jsonFormat ? ResourceStringCache.LookupString(-450765543) : ResourceStringCache.LookupString(-450765472));
                            }

                            // Content type and content are chosen by the same format test, so a
                            // JSON template is always paired with its JSON content type.
                            res.ContentType = templateFormat == jsonFormat ? ResourceStringCache.LookupString(-450765566) : ResourceStringCache.LookupString(-450765549);
                            res.Content = templateFormat == jsonFormat ? templateLabel.GetJsonTemplate(false) : templateLabel.GetXmlTemplate(false);
                            break;

                        // Stores a label as an XML template file and returns the generated file
                        // name; the deleteResources branch later reads, deletes and prints files
                        // from the same tlTemplates folder.
                        case string _ when mode == ResourceStringCache.LookupString(-450772168):
                            try
                            {
                                // A fresh GUID gives every stored file a distinct name of the form
                                // thl_id_<guid>.lrm, so concurrent saves write to different files.
                                var tlId = "thl_id_" + Guid.NewGuid().ToString() + ".lrm";
                                var tl = ThermalLabelParser.CreateThermalLabelFromJSON(httpData["tlFromDesignerJSON"]);

                                // Example: a root of "C:\site" contains a backslash, so files go
                                // to "C:\site\tlTemplates\thl_id_<guid>.lrm"; a root of
                                // "/var/site" gives "/var/site/tlTemplates/...".
                                var slash = String.IsNullOrEmpty(WebsiteRootPhysicalPath) ? "/" : WebsiteRootPhysicalPath.Contains("\\") ? "\\" : "/";
                                // The folder is created on first use; Directory.CreateDirectory
                                // does not fail when the folder already exists, so a race between
                                // two requests is harmless.
                                if (!Directory.Exists(WebsiteRootPhysicalPath + slash + "tlTemplates"))
                                    Directory.CreateDirectory(WebsiteRootPhysicalPath + slash + "tlTemplates");

                                // The label is always stored as XML here, whatever format the
                                // designer used, because the reading branch loads it with
                                // CreateFromXmlTemplate.
                                File.WriteAllText(WebsiteRootPhysicalPath + slash + "tlTemplates" + slash + tlId, tl.GetXmlTemplate(false));

                                // The data source is saved only when non-blank, as a sidecar named
                                // after the template plus ".json"; the reading branch treats that
                                // sidecar as optional.
                                if ((httpData["dsFromDesigner"] != null) && (!String.IsNullOrWhiteSpace(httpData["dsFromDesigner"])))
                                {
                                    File.WriteAllText(WebsiteRootPhysicalPath + slash + "tlTemplates" + slash + tlId + ".json", httpData["dsFromDesigner"]);
                                }

                                res.ContentType = "text/plain";
                                res.Content = tlId;
                            }
                            catch (Exception ex)
                            {
                                // The exception is passed on to the outer handler, which throws it
                                // again to the caller.
                                throw (ex);
                            }
                            break;

                        // Builds a JSON array of expression groups by hand: each change of Item1
                        // closes the previous group and opens a new object holding the type name
                        // and a children array, and each expression adds one child built from
                        // Item2 to Item5.
                        case "keyvalue":

                            res.ContentType = "text/plain";
                            var sb = new System.Text.StringBuilder();
                            sb.Append('[');
                            try
                            {
                                var lastExpType = string.Empty;
                                foreach (var exp in ExpressionBuilder.SupportedExpressions)
                                {
                                    // Grouping relies on expressions of equal Item1 being adjacent
                                    // in SupportedExpressions; a type that appears again after
                                    // another type opens a second group with the same name.
                                    if (lastExpType != exp.Item1)
                                    {
                                        if (lastExpType != string.Empty)
                                        {
                                            // Drops the last character appended by the previous
                                            // child before closing its children array and group
                                            // object with "]},".
                                            sb.Remove(sb.Length - 1, 1);
                                            sb.Append("]},");
                                        }

                                        lastExpType = exp.Item1;
                                        sb.Append(ResourceStringCache.LookupString(-450765433));

                                        sb.Append("\"" + lastExpType + "\",");

                                        sb.Append("\"children\": [");
                                    }

                                    sb.Append(ResourceStringCache.LookupString(-450765230));
                                    sb.Append("\"" + exp.Item2 + "\",");
                                    sb.Append(ResourceStringCache.LookupString(-450765247));
                                    // Double quotes inside the values become single quotes, and a
                                    // further replacement from the resource cache is applied,
                                    // because each value is written between literal quotes with no
                                    // other escaping.
                                    sb.Append("\"" + exp.Item3.Replace("\"", "'").Replace(ResourceStringCache.LookupString(-450765199), ResourceStringCache.LookupString(-450765206)) + "\",");
                                    sb.Append(ResourceStringCache.LookupString(-450765283));
                                    sb.Append("\"" + exp.Item4.Replace("\"", "'").Replace(ResourceStringCache.LookupString(-450765199), ResourceStringCache.LookupString(-450765206)) + "\",");
                                    sb.Append(ResourceStringCache.LookupString(-450765293));
                                    sb.Append("\"" + exp.Item5.Replace("\"", "'").Replace(ResourceStringCache.LookupString(-450765199), ResourceStringCache.LookupString(-450765206)) + ResourceStringCache.LookupString(-450765252));
                                }

                                //close last element
                                sb.Remove(sb.Length - 1, 1);
                                // Like the group switch above, this trims the final child's last
                                // character before closing the last group.
                                sb.Append("]}");

                            }
                            catch
                            {
                            }

                            //close current array
                            sb.Append(']');
                            // The catch above swallows failures, so anything appended before an
                            // error is still returned, followed by the closing bracket.
                            res.Content = sb.ToString();

                            break;

                        // Four literal modes and one cached mode share the preview export; the
                        // exact mode then decides between PDF, HTML and image output.
                        case "synchtmlpreviewimg":
                        case "synchtmlpreviewie":
                        case "synchtmlpreviewhtml":
                        case "synchtmlpreview":
                        case string _ when mode == ResourceStringCache.LookupString(-450771986):

                            // These are static properties on ThermalLabel, so each preview request
                            // sets the SDK license for the whole application domain before any
                            // label is created.
                            ThermalLabel.LicenseOwner = LicenseOwnerForSDK;
                            ThermalLabel.LicenseKey = LicenseKeyForSDK;

                            ThermalLabel tlForPreview = null;

                            // A non-blank XML field takes precedence over JSON, and it is
                            // URI-unescaped first, since the XML arrives escaped.
                            if (httpData["tlFromDesignerXML"] != null && !string.IsNullOrWhiteSpace(httpData["tlFromDesignerXML"]))
                            {
                                tlForPreview = ThermalLabel.CreateFromXmlTemplate(Uri.UnescapeDataString(httpData["tlFromDesignerXML"]));
                            }
                            else
                            {
                                tlForPreview = ThermalLabelParser.CreateThermalLabelFromJSON(httpData["tlFromDesignerJSON"]);
                            }

                            // Every item goes through PrepareItem so that printer-native or listed
                            // fonts that are not installed get a font file before export.
                            for (int i = 0; i < tlForPreview.Items.Count; i++)
                            {
                                PrepareItem(tlForPreview.Items[i]);
                            }

                            // A blank data source is ignored, leaving the label's parsed
                            // DataSource unchanged.
                            if (httpData["dsFromDesigner"] != null && !string.IsNullOrWhiteSpace(httpData["dsFromDesigner"]))
                            {
                                tlForPreview.DataSource = httpData["dsFromDesigner"];
                            }

                            using (PrintJob printJob = new PrintJob())
                            {
                                using (var stream = new MemoryStream())
                                {

                                    // The default is 96, but a present value that fails to parse
                                    // leaves dpi at 0, because TryParse writes 0 on failure; the
                                    // same holds for every TryParse with a default in this method.
                                    double dpi = 96;
                                    if (httpData["dpi"] != null)
                                        Double.TryParse(httpData["dpi"], out dpi);


                                    // This mode exports a PDF; each metadata field is applied only
                                    // when its request field exists, otherwise PdfMetadata keeps
                                    // its own default.
                                    if (httpData["mode"] == "synchtmlpreviewie")
                                    {
                                        var mt = new PdfMetadata();

                                        if (httpData["author"] != null)
                                            mt.Author = httpData["author"];

                                        if (httpData["creator"] != null)
                                            mt.Creator = httpData["creator"];

                                        if (httpData["producer"] != null)
                                            mt.Producer = httpData["producer"];

                                        if (httpData["subject"] != null)
                                            mt.Subject = httpData["subject"];

                                        if (httpData["title"] != null)
                                            mt.Title = httpData["title"];

                                        // Convert.ToBoolean accepts only "true" or "false"
                                        // ignoring case; any other text such as "1" or "yes"
                                        // throws FormatException and fails the request.
                                        if (httpData["useVectorDrawing"] != null)
                                            mt.UseVectorDrawing = Convert.ToBoolean(httpData["useVectorDrawing"]);



                                        res.ContentType = "text/plain";
                                        printJob.ExportToPdf(tlForPreview, stream, dpi, mt);
                                        // The PDF bytes are returned as Base64 text, which is why
                                        // the content type is text/plain rather than a PDF type.
                                        res.Content = Convert.ToBase64String(stream.ToArray());
                                    }
                                    else
                                    {
                                        // In the img mode the size comes only from thumbnailSize;
                                        // in other modes it comes from a separate field, and 0
                                        // means no thumbnail.
                                        int thumbnailSize = 0;

                                        if (httpData["mode"] == "synchtmlpreviewimg" && httpData["thumbnailSize"] != null)
                                        {
                                            Int32.TryParse(httpData["thumbnailSize"], out thumbnailSize);
                                        }
                                        else if (httpData[ResourceStringCache.LookupString(-450765151)] != null)
                                        {
                                            Int32.TryParse(httpData[ResourceStringCache.LookupString(-450765151)], out thumbnailSize);
                                        }

                                        // Without the format field a cached default format is
                                        // used; the HTML branch is taken when the format matches
                                        // the HTML value or the mode is synchtmlpreviewhtml.
                                        var format = httpData[ResourceStringCache.LookupString(-450765581)] != null ? httpData[ResourceStringCache.LookupString(-450765581)] : ResourceStringCache.LookupString(-450764979);
                                        if (format == ResourceStringCache.LookupString(-450764985) || httpData["mode"] == "synchtmlpreviewhtml")
                                        {
                                            res.ContentType = "text/html";
                                            // HTML export uses a fixed 96 dpi and an empty string
                                            // argument, ignoring the dpi parsed above, and the
                                            // markup is returned as UTF-8 text.
                                            printJob.ExportToHtml(tlForPreview, stream, 96, string.Empty);
                                            res.Content = Encoding.UTF8.GetString(stream.ToArray());
                                        }
                                        else
                                        {
                                            res.ContentType = "text/plain";
                                            // imageFormat, when present, overrides the general
                                            // format field for image output only.
                                            if (httpData["imageFormat"] != null)
                                                format = httpData["imageFormat"];

                                            // The name is matched against the ImageFormat enum
                                            // with letter case ignored; an unknown name makes
                                            // Enum.Parse throw ArgumentException, which reaches
                                            // the caller.
                                            var imgFormat = (Neodynamic.SDK.Printing.ImageFormat)Enum.Parse(typeof(Neodynamic.SDK.Printing.ImageFormat), format, true);

                                            var imgSettings = new Neodynamic.SDK.Printing.ImageSettings();
                                            imgSettings.ImageFormat = imgFormat;
                                            imgSettings.ThumbnailSize = thumbnailSize;

                                            bool bbool;
                                            // Each optional image setting is applied only when its
                                            // field exists and parses, so unlike dpi a bad value
                                            // keeps the ImageSettings default instead of becoming
                                            // 0 or false.
                                            if (httpData["imageAntiAlias"] != null)
                                                if (Boolean.TryParse(httpData["imageAntiAlias"], out bbool))
                                                    imgSettings.AntiAlias = bbool;

                                            int iint;
                                            if (httpData["imageJpegQuality"] != null)
                                                if (Int32.TryParse(httpData["imageJpegQuality"], out iint))
                                                    imgSettings.JpegQualityLevel = iint;

                                            if (httpData["imagePngIncludeDpiMetadata"] != null)
                                                if (Boolean.TryParse(httpData["imagePngIncludeDpiMetadata"], out bbool))
                                                    imgSettings.PngIncludeDpiMetadata = bbool;

                                            if (httpData["imageTransparentBackground"] != null)
                                                if (Boolean.TryParse(httpData["imageTransparentBackground"], out bbool))
                                                    imgSettings.TransparentBackground = bbool;

                                            double ddbl;
                                            if (httpData["imageScaleX"] != null)
                                                if (Double.TryParse(httpData["imageScaleX"], out ddbl))
                                                    imgSettings.ScaleX = ddbl;

                                            if (httpData["imageScaleY"] != null)
                                                if (Double.TryParse(httpData["imageScaleY"], out ddbl))
                                                    imgSettings.ScaleY = ddbl;



                                            // The image is written into the same MemoryStream that
                                            // the thumbnail check below inspects.
                                            printJob.ExportToImage(tlForPreview, stream, imgSettings, dpi);

                                            // With a thumbnail requested and the first four bytes
                                            // matching the zip signature, the output is treated as
                                            // an archive and unpacked.
                                            if (thumbnailSize > 0 && ArchiveDetector.IsZipSignature(ArchiveDetector.ReadHeaderBytes(stream, 4)))
                                            {
                                                using (ZipArchive archive = new ZipArchive(stream))
                                                {
                                                    foreach (ZipArchiveEntry entry in archive.Entries)
                                                    {
                                                        using (var tS = entry.Open())
                                                        {
                                                            using (var mS = new System.IO.MemoryStream())
                                                            {
                                                                tS.CopyTo(mS);
                                                                res.Content = Convert.ToBase64String(mS.ToArray());
                                                            }
                                                        }
                                                        // The break stops after the first entry, so only one
                                                        // file from the archive is returned as Base64.
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Non-archive output, including every case with
                                                // thumbnailSize 0, is returned as Base64 of the
                                                // whole stream.
                                                res.Content = Convert.ToBase64String(stream.ToArray());
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        // Produces native printer commands instead of an image; the label is
                        // loaded, prepared and bound to data exactly as in the preview branch.
                        case "synchtmlprint":

                            ThermalLabel.LicenseOwner = LicenseOwnerForSDK;
                            ThermalLabel.LicenseKey = LicenseKeyForSDK;

                            ThermalLabel tlForPrint = null;

                            if (httpData["tlFromDesignerXML"] != null && !string.IsNullOrWhiteSpace(httpData["tlFromDesignerXML"]))
                            {
                                tlForPrint = ThermalLabel.CreateFromXmlTemplate(Uri.UnescapeDataString(httpData["tlFromDesignerXML"]));
                            }
                            else
                            {
                                tlForPrint = ThermalLabelParser.CreateThermalLabelFromJSON(httpData["tlFromDesignerJSON"]);
                            }


                            for (int i = 0; i < tlForPrint.Items.Count; i++)
                            {
                                PrepareItem(tlForPrint.Items[i]);
                            }
                            

                            if (httpData["dsFromDesigner"] != null && !string.IsNullOrWhiteSpace(httpData["dsFromDesigner"]))
                            {
                                tlForPrint.DataSource = httpData["dsFromDesigner"];
                            }

                            using (PrintJob printJob = new PrintJob())
                            {
                                // Command optimization is switched off for every print request;
                                // the remaining job settings come from optional fields with their
                                // own defaults.
                                printJob.CommandsOptimizationEnabled = false;
                                printJob.ThermalLabel = tlForPrint;

                                // Defaults are 1 copy, 0 replicates and 203 dpi; as with other
                                // TryParse calls, a present but unparseable value sets the field
                                // to 0.
                                int copies = 1;
                                if (httpData["copies"] != null)
                                    Int32.TryParse(httpData["copies"], out copies);
                                printJob.Copies = copies;

                                int replicates = 0;
                                if (httpData["replicates"] != null)
                                    Int32.TryParse(httpData["replicates"], out replicates);
                                printJob.Replicates = replicates;

                                int dpi = 203;
                                if (httpData["dpi"] != null)
                                    Int32.TryParse(httpData["dpi"], out dpi);
                                printJob.Dpi = dpi;

                                int printType = 0;
                                if (httpData["printType"] != null)
                                    Int32.TryParse(httpData["printType"], out printType);
                                // The integer is cast to PrintOrientation without a range check,
                                // so it must match one of the enum's numeric values; the
                                // programming language below is treated the same way.
                                printJob.PrintOrientation = (PrintOrientation)printType;

                                int pl = 0;
                                if (httpData["programmingLanguage"] != null)
                                    Int32.TryParse(httpData["programmingLanguage"], out pl);
                                printJob.ProgrammingLanguage = (ProgrammingLanguage)pl;


                                res.ContentType = "text/plain";
                                // The command bytes are returned Base64-encoded as plain text for
                                // the client to decode.
                                res.Content = Convert.ToBase64String(printJob.GetBinaryNativePrinterCommands());
                            }
                            break;

                        // Only barcode items can be checked; any other item type throws the same
                        // localized error as the render branch.
                        case "supportresident":

                            if (httpData[ResourceStringCache.LookupString(-450807157)] == ResourceStringCache.LookupString(-450807106))
                            {
                                string exMessage;
                                var printAsResident = ThermalLabelParser.ParseBarcodeItemFromJson(httpData["itemFromDesignerJSON"]).PrintAsResidentElementIsSupported(out exMessage);

                                res.ContentType = "text/plain";
                                // Hand-built JSON, for example {"printAsResident": true,
                                // "message": null}; a non-empty message is escaped with
                                // JavaScriptStringEncode so that quotes and control characters
                                // stay valid inside the string.
                                res.Content = "{\"printAsResident\": " + (printAsResident ? "true" : "false") + ", \"message\": " + (string.IsNullOrEmpty(exMessage) ? "null" : "\"" + HttpUtility.JavaScriptStringEncode(exMessage) + "\"") + "}";
                            }
                            else
                            {
                                throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStringCache.LookupString(-450765798)));
                            }
                            break;

                        // Returns one localized string for the key named in another request field.
                        case string _ when mode == ResourceStringCache.LookupString(-450765735):

                            var resourceKey = httpData[ResourceStringCache.LookupString(-450766781)];

                            res.ContentType = "text/plain";
                            res.Content = ThermalLabel.I18N.GetResourceString(resourceKey);

                            break;

                        // Returns a JSON object mapping each requested key to its localized
                        // string; for example keys "a, ,b" split into "a", " " and "b", and the
                        // blank one is skipped after Trim.
                        case "18n":

                            var keys = (httpData["keys"] ?? String.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                            var lrmString = new System.Text.StringBuilder();
                            lrmString.Append('{');

                            var first = true;
                            foreach (var k in keys)
                            {
                                var key = k.Trim();
                                if (key.Length == 0) continue;

                                var t = default(string);
                                try
                                {
                                    // A lookup that throws is reported as null for that key
                                    // instead of failing the whole request.
                                    t = ThermalLabel.I18N.GetResourceString(key);
                                }
                                catch { t = null; }

                                // The first flag stops a comma before the first entry; duplicate
                                // keys in the list are written twice.
                                if (!first)
                                    lrmString.Append(',');
                                first = false;

                                lrmString.Append('"').Append(HttpUtility.JavaScriptStringEncode(key)).Append("\":");
                                lrmString.Append(t == null ? "null" : "\"" + HttpUtility.JavaScriptStringEncode(t) + "\"");
                            }

                            lrmString.Append('}');


                            res.ContentType = "text/plain";
                            res.Content = lrmString.ToString();

                            break;

                        // Unrecognized modes return the response untouched, with no error.
                        default:
                            break;
                    }
                }
                else if (!string.IsNullOrEmpty(httpData["deleteResources"]))
                {
                    // Path.GetFileName keeps only the last path segment, so "x/y/thl_id_a.lrm"
                    // becomes "thl_id_a.lrm" and the file is always looked up directly inside
                    // tlTemplates.
                    var file = Path.GetFileName(httpData[ResourceStringCache.LookupString(-450766839)]);
                    
                    var lang = string.Empty;
                    var slash = String.IsNullOrEmpty(WebsiteRootPhysicalPath) ? "/" : WebsiteRootPhysicalPath.Contains("\\") ? "\\" : "/";

                    var filename = WebsiteRootPhysicalPath + (slash + "tlTemplates" + slash + file);
                    // ReadAllText throws when the file is missing, so each stored template can be
                    // consumed only once; the file is deleted right after it is read.
                    lang = File.ReadAllText(filename);
                    File.Delete(filename);

                    // The data source sidecar is optional, and it is read and then deleted only
                    // when it exists.
                    var filename_dfJSON = WebsiteRootPhysicalPath + (slash + "tlTemplates" + slash + file + ".json");
                    var dataSource = string.Empty;
                    if (File.Exists(filename_dfJSON))
                    {
                        dataSource = File.ReadAllText(filename_dfJSON);
                        File.Delete(filename_dfJSON);
                    }

                    var wpj = new WebPrintJob();
                    wpj.LicenseOwner = LicenseOwnerForSDK;
                    wpj.LicenseKey = LicenseKeyForSDK;
                    // lang holds the stored XML template text, which is loaded back into a
                    // ThermalLabel here.
                    wpj.ThermalLabel = ThermalLabel.CreateFromXmlTemplate(lang);

                    if (!string.IsNullOrWhiteSpace(dataSource))
                    {
                        wpj.ThermalLabel.DataSource = dataSource;
                    }

                    // The print dialog is requested on every job built here.
                    wpj.ShowPrintDialog = true;

                    res.ContentType = "text/plain";
                    // The WebPrintJob's string form is the whole response body, returned as plain
                    // text.
                    res.Content = wpj.ToString();
                }

            }
            catch (Exception e)
            {
                // Every exception from the branches reaches the caller from here, apart from those
                // swallowed in the keyvalue building and the per-key 18n lookups.
                throw(e);
            }


            return res;
        }

        
        /// <summary>
        /// Attaches a font file to text and barcode fonts that are printer-native or carry one of a
        /// fixed list of names, but only when that font is not installed; other item types pass
        /// through unchanged.
        /// </summary>
        private static void PrepareItem(Item item)
        {
            if (item is TextItem)
            {
                // Names are compared after removing spaces and lowercasing, so "OCR B" and "ocr b"
                // both match "ocrb"; the check is evaluated left to right and stops at the first
                // match.
                if (((TextItem)item).Font.IsNativePrinterFont ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "ocrb" ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicsans" ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicserif" ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicslashedzero" ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554874) ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450853385) ||
                    ((TextItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450805071))
                {
                    // An installed font is left as is; otherwise CustomFontFile is set to whatever
                    // TokenResolver.Resolve returns for the font's original, unnormalized name.
                    if (!FontManager.IsFontInstalled(((TextItem)item).Font.Name))
                    {
                        ((TextItem)item).Font.CustomFontFile = TokenResolver.Resolve(((TextItem)item).Font.Name);
                    }
                }
            }
            else if (item is BarcodeItem)
            {
                if (((BarcodeItem)item).Font.IsNativePrinterFont ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "ocrb" ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicsans" ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicserif" ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicslashedzero" ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554874) ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450853385) ||
                    ((BarcodeItem)item).Font.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450805071))
                {
                    if (!FontManager.IsFontInstalled(((BarcodeItem)item).Font.Name))
                    {
                        ((BarcodeItem)item).Font.CustomFontFile = TokenResolver.Resolve(((BarcodeItem)item).Font.Name);
                    }
                }

                // The barcode's human-readable TextFont is checked on its own, so the bar font and
                // the text font can each get a font file independently.
                if (((BarcodeItem)item).TextFont.IsNativePrinterFont ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == "ocrb" ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicsans" ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicserif" ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == "datalogicslashedzero" ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554874) ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450853385) ||
                    ((BarcodeItem)item).TextFont.Name.Replace(" ", string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450805071))
                {
                    if (!FontManager.IsFontInstalled(((BarcodeItem)item).TextFont.Name))
                    {
                        ((BarcodeItem)item).TextFont.CustomFontFile = TokenResolver.Resolve(((BarcodeItem)item).TextFont.Name);
                    }
                }
            }

        }

    }


}
