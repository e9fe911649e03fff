/*
 * Rebuilds a ThermalLabel design from editor JSON. The text goes through JsonParser into nested
 * dictionaries and object arrays; label-level keys are copied onto a new ThermalLabel, and each
 * entry of "items" is routed by its itemType to one of the Parse* mappers, which fill a fresh item
 * key by key. Every key is optional except "items" and "pages" at the top level and "itemType" on
 * each item; an absent key leaves the property at whatever the new object was constructed with.
 * Each mapper has a FromJson twin that deserializes one element from its own string first. The
 * only shared state is the static number format used for four-sided margin, padding and corner
 * values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Web.ThermalLabelEditor
{
    //Class that reads Normal Label Structure in JSON and returns a new ThermalLabel object
    public class ThermalLabelParser
    {
        /// <summary>
        /// Number format passed only to the conversions of FrameThickness and RectangleCornerRadius
        /// values. It matters only when those values arrive as strings, because a JSON number is
        /// already numeric and needs no parsing. With "." as the decimal mark and "," as the group
        /// mark, "2.5" reads as 2.5 whatever the machine culture is, while "2,5" reads as 25
        /// because the comma is taken as a thousands separator.
        /// </summary>
        static System.Globalization.NumberFormatInfo ic ;
        /// <summary>
        /// The static constructor runs once, before the first call into any parser method, so ic is
        /// ready for every conversion below, including calls that come straight through the
        /// FromJson wrappers.
        /// </summary>
        static ThermalLabelParser()
        {

            //Define NumberformatInfo object to handle decimal and thousand separators independently of machine culture
            ic = new System.Globalization.NumberFormatInfo();
            ic = new System.Globalization.NumberFormatInfo();
            // Both separators are set explicitly, so parsing string margin values does not follow
            // the server's regional settings, where a comma may be the decimal mark.
            ic.NumberDecimalSeparator = ".";
            ic.NumberGroupSeparator = ",";
        }

        /// <summary>
        /// Entry point for a whole label. It deserializes JSONData and then fills the label in a
        /// fixed order: label-level properties, items, expressions, pages. It either returns a
        /// fully built ThermalLabel or throws; no partially filled label is handed back, because
        /// any failure leaves through the catch below. If the JSON root is not an object, the first
        /// cast to Dictionary throws InvalidCastException.
        /// </summary>
        public static Neodynamic.SDK.Printing.ThermalLabel CreateThermalLabelFromJSON(string JSONData)
        {
            // One try wraps every step, so a bad cast, a missing required key or a failed
            // conversion anywhere in the label or its items ends the whole parse at the first
            // failure.
            try
            {
            
                Dictionary<string, object> thermalLabelItems;
                Dictionary<string, object> item;
                object[] ThermalLabelItemArray;
                // One loop index is shared by the items, expressions and pages loops; each for
                // statement resets it to 0 before use, so no loop sees a value left over from the
                // previous one.
                int key = 0;
                // Numeric form of itemType. The switch branches on this value and then checks the
                // text itself before choosing a mapper.
                uint hashedItemType;
                string itemType;

                // The label under construction. Any label property not named in the JSON keeps the
                // value ThermalLabel's constructor gave it.
                ThermalLabel tmpThermalLable = new ThermalLabel();

                JsonParser _JSON = new JsonParser();
                // The root must come back as a dictionary keyed by property name. Nested JSON
                // objects come back as dictionaries too, and arrays as object[]; the casts further
                // down rely on exactly these two shapes and throw InvalidCastException otherwise.
                Dictionary<string, object> thermalLabel = (Dictionary<string, object>)_JSON.Deserialize(JSONData);


                if (thermalLabel.ContainsKey("width"))
                {
                    tmpThermalLable.Width = System.Convert.ToDouble(thermalLabel["width"]);
                }

                if (thermalLabel.ContainsKey("height"))
                    tmpThermalLable.Height = System.Convert.ToDouble(thermalLabel["height"]);

                // The number passes through Convert.ToInt16 and is then cast to the enum; the cast
                // does not check that the number names a defined member, so an undefined value is
                // stored as it is. A fractional number rounds half to even (2.5 gives 2, 3.5 gives
                // 4), and anything above 32767 throws OverflowException.
                if (thermalLabel.ContainsKey("unitType"))
                    tmpThermalLable.UnitType = (UnitType)System.Convert.ToInt16(thermalLabel["unitType"]);

                // DataSource receives the deserialized value without conversion, so it may be a
                // string, a number, a dictionary or an object[], depending on what the JSON held
                // at this key.
                if (thermalLabel.ContainsKey("dataSource"))
                    tmpThermalLable.DataSource = thermalLabel["dataSource"];

                // ToString throws NullReferenceException when the JSON holds null for this key.
                // The Convert calls used for numbers and flags instead turn null into 0 or false,
                // so a null is tolerated for those keys but not for text keys.
                if (thermalLabel.ContainsKey("dataMember"))
                    tmpThermalLable.DataMember = thermalLabel["dataMember"].ToString();

                if (thermalLabel.ContainsKey("gapLength"))
                    tmpThermalLable.GapLength = System.Convert.ToDouble(thermalLabel["gapLength"]);

                if (thermalLabel.ContainsKey("markLength"))
                    tmpThermalLable.MarkLength = System.Convert.ToDouble(thermalLabel["markLength"]);

                if (thermalLabel.ContainsKey("offsetLength"))
                    tmpThermalLable.OffsetLength = System.Convert.ToDouble(thermalLabel["offsetLength"]);

                // Convert.ToInt32 rounds a fractional number half to even, so 2.5 gives 2 and 3.5
                // gives 4; a null gives 0 labels per row.
                if (thermalLabel.ContainsKey("labelsPerRow"))
                    tmpThermalLable.LabelsPerRow = System.Convert.ToInt32(thermalLabel["labelsPerRow"]);

                if (thermalLabel.ContainsKey("labelsHorizontalGapLength"))
                    tmpThermalLable.LabelsHorizontalGapLength = System.Convert.ToDouble(thermalLabel["labelsHorizontalGapLength"]);

                // Convert.ToBoolean accepts a JSON true or false, any number (non-zero means
                // true), or the strings "True" and "False" in any letter case. A string such as
                // "1" or "yes" throws FormatException and aborts the parse.
                if (thermalLabel.ContainsKey("isContinuous"))
                    tmpThermalLable.IsContinuous = System.Convert.ToBoolean(thermalLabel["isContinuous"]);


                // The print speed is kept as text, so a JSON number here is stored as its string
                // form and is not checked against any range.
                if (thermalLabel.ContainsKey("printSpeed"))
                    tmpThermalLable.PrintSpeed = thermalLabel["printSpeed"].ToString();

                if (thermalLabel.ContainsKey("printMirror"))
                    tmpThermalLable.PrintMirror = System.Convert.ToBoolean(thermalLabel["printMirror"]);

                if (thermalLabel.ContainsKey("cutAfterPrinting"))
                    tmpThermalLable.CutAfterPrinting = System.Convert.ToBoolean(thermalLabel["cutAfterPrinting"]);

                if (thermalLabel.ContainsKey("darkness"))
                    tmpThermalLable.Darkness = System.Convert.ToDouble(thermalLabel["darkness"]);

                /***PRINTER SHEET PROPERTIES***/
                if (thermalLabel.ContainsKey("sheetLabelsWidth"))
                    tmpThermalLable.SheetLabelsWidth = System.Convert.ToDouble(thermalLabel["sheetLabelsWidth"]);
                // The sheet size values follow the same optional pattern as width and height; a
                // missing key keeps the constructor's value.
                if (thermalLabel.ContainsKey("sheetLabelsHeight"))
                    tmpThermalLable.SheetLabelsHeight = System.Convert.ToDouble(thermalLabel["sheetLabelsHeight"]);
                // The sheet label count goes through Convert.ToInt32, so 3.5 rounds to 4 and null
                // gives 0.
                if (thermalLabel.ContainsKey("sheetLabelsCount"))
                    tmpThermalLable.SheetLabelsCount = System.Convert.ToInt32(thermalLabel["sheetLabelsCount"]);

                // The four sheet margins are applied together or not at all. If bottom, left and
                // right are present but top is missing, SheetLabelsMargin keeps its default and
                // the three present values are ignored.
                if (thermalLabel.ContainsKey("sheetLabelsMarginBottom")
                    && thermalLabel.ContainsKey("sheetLabelsMarginLeft")
                    && thermalLabel.ContainsKey("sheetLabelsMarginRight")
                    && thermalLabel.ContainsKey("sheetLabelsMarginTop")
                    )
                {
                    // A new FrameThickness replaces the whole margin rather than patching one
                    // side. Through ic, a string such as "0.25" reads as 0.25 on any server
                    // culture.
                    tmpThermalLable.SheetLabelsMargin = new FrameThickness()
                    {
                        Bottom = System.Convert.ToDouble(thermalLabel["sheetLabelsMarginBottom"], ic)
                        , Left = System.Convert.ToDouble(thermalLabel["sheetLabelsMarginLeft"], ic)
                        , Right = System.Convert.ToDouble(thermalLabel["sheetLabelsMarginRight"], ic)
                        , Top = System.Convert.ToDouble(thermalLabel["sheetLabelsMarginTop"], ic)
                    };
                }

                /***END OF PRINTER SHEET PROPERTIES***/


                /***LABEL DESIGN PROPERTIES***/
                if (thermalLabel.ContainsKey("marginBottom")
                    && thermalLabel.ContainsKey("marginLeft")
                    && thermalLabel.ContainsKey("marginRight")
                    && thermalLabel.ContainsKey("marginTop")
                    )
                {
                    // The same all-four rule applies as for the sheet margin: Margin is replaced
                    // only when bottom, left, right and top are all present, each converted
                    // through ic.
                    tmpThermalLable.Margin = new FrameThickness()
                    {
                        Bottom = System.Convert.ToDouble(thermalLabel["marginBottom"], ic)
                        , Left = System.Convert.ToDouble(thermalLabel["marginLeft"], ic)
                        , Right = System.Convert.ToDouble(thermalLabel["marginRight"], ic)
                        , Top = System.Convert.ToDouble(thermalLabel["marginTop"], ic)
                    };
                }


                // The background image is stored as the text form of the value; a null here throws
                // NullReferenceException, as with the other ToString-based keys.
                if (thermalLabel.ContainsKey("designBackgroundImage"))
                    tmpThermalLable.DesignBackgroundImage = thermalLabel["designBackgroundImage"].ToString();

                // Duplex design is a plain flag, converted with the same rules as isContinuous.
                if (thermalLabel.ContainsKey("isDuplexDesign"))
                    tmpThermalLable.IsDuplexDesign = System.Convert.ToBoolean(thermalLabel["isDuplexDesign"]);

                // DataFieldReplicates is stored as raw text; a JSON number here would be kept as
                // its string form.
                if (thermalLabel.ContainsKey("dataFieldReplicates"))
                    tmpThermalLable.DataFieldReplicates = thermalLabel["dataFieldReplicates"].ToString();


                /***END OF LABEL DESIGN PROPERTIES***/

                if (thermalLabel.ContainsKey("tag"))
                    tmpThermalLable.Tag = thermalLabel["tag"].ToString();


                // shape may arrive as the member name or as its number; GetLabelShape accepts both
                // forms, and the property is left alone when the key is absent.
                if (thermalLabel.ContainsKey("shape"))
                {
                    tmpThermalLable.Shape = GetLabelShape(thermalLabel["shape"]);
                }

                // items is read without a ContainsKey check, so JSON without an items key throws
                // KeyNotFoundException and the whole parse fails. An empty array is accepted and
                // yields a label with no items. A value that is not an array fails the cast.
                ThermalLabelItemArray = (object[])thermalLabel["items"];
                for (key = 0; key < ThermalLabelItemArray.Length; key++)
                {

                    // Each element must itself be a JSON object. itemType is required on it; a
                    // missing itemType throws KeyNotFoundException, and a null one throws at
                    // ToString.
                    thermalLabelItems = (Dictionary<string, Object>)ThermalLabelItemArray[key];
                    itemType = thermalLabelItems["itemType"].ToString();
                    // StringHasher reduces the type name to an unsigned number so that the switch
                    // can branch on integer constants.
                    hashedItemType = StringHasher.CalculateHash(itemType);

                    // The switch branches on the hash and then confirms with an exact,
                    // case-sensitive string comparison, so a name sharing a hash cannot reach the
                    // wrong mapper. A name matching no case, or differing only in letter case,
                    // falls through, since there is no default branch: the item is dropped
                    // silently and the loop moves on. Items are appended in array order.
                    switch (hashedItemType)
                    {
                        // Each case pairs one type name with one Parse* mapper, and the returned
                        // item is added straight to the label's Items; adding a new item type
                        // means adding both a hash case and its string check.
                        case 3158993937: //ImageItem
                            if (itemType == "ImageItem")  //ImageItem
                                tmpThermalLable.Items.Add(ParseImageItem(thermalLabelItems));
                            break;
                        case 301584140: //RectangleShapeItem
                            if (itemType == "RectangleShapeItem")  //RectangleShapeItem
                                tmpThermalLable.Items.Add(ParseRectangleShape(thermalLabelItems));
                            break;
                        case 3760359803: //RFIDTagItem
                            if (itemType == "RFIDTagItem")  //RFIDTagItem
                                tmpThermalLable.Items.Add(ParseRfidTag(thermalLabelItems));
                            break;
                        case 401398973: //TextItem
                            if (itemType == "TextItem")  //TextItem
                                tmpThermalLable.Items.Add(ParseTextItem(thermalLabelItems));
                            break;
                        case 2827543184: //BarcodeItem
                            if (itemType == "BarcodeItem")  //BarcodeItem
                                tmpThermalLable.Items.Add(ParseBarcodeItem(thermalLabelItems));
                            break;
                        case 3806223582: //RepeaterItem
                            if (itemType == "RepeaterItem")  //RepeaterItem
                                tmpThermalLable.Items.Add(ParseRepeaterItem(thermalLabelItems));
                            break;
                        case 301853151: //LineShapeItem
                            if (itemType == "LineShapeItem")  //LineShapeItem
                                tmpThermalLable.Items.Add(ParseLineShape(thermalLabelItems));
                            break;
                        case 3308783193: //EllipseShapeItem
                            if (itemType == "EllipseShapeItem")  //EllipseShapeItem
                                tmpThermalLable.Items.Add(ParseEllipseShape(thermalLabelItems));
                            break;
                        // Table items carry nested column and row arrays, which ParseTableShape
                        // reads itself; nothing about them is handled at this level.
                        case 205719159: //TableShapeItem
                            if (itemType == "TableShapeItem")  //TableShapeItem
                                tmpThermalLable.Items.Add(ParseTableShape(thermalLabelItems));
                            break;
                    }
                }


                //expressions
                if (thermalLabel.ContainsKey("expressions"))
                {
                    // The expressions array is optional. Each entry's text form passes through
                    // XmlConvert.DecodeName, which turns _xHHHH_ escapes back into characters; for
                    // example Total_x0020_Price becomes "Total Price". Entries are added in array
                    // order.
                    ThermalLabelItemArray = (object[])thermalLabel["expressions"];
                    for (key = 0; key < ThermalLabelItemArray.Length; key++)
                    {
                        // A null entry in the expressions array throws NullReferenceException at
                        // the ToString call below and aborts the parse.
                        var expression = ThermalLabelItemArray[key];
                        tmpThermalLable.Expressions.Add(XmlConvert.DecodeName(expression.ToString()));
                    }
                }


                //pages
                ThermalLabelItemArray = (object[])thermalLabel["pages"];
                // The pages array just above is read without a ContainsKey check, so it is
                // required just like items. Each entry must be a JSON object and becomes one
                // ThermalLabelPage, appended in array order.
                for (key = 0; key < ThermalLabelItemArray.Length; key++)
                {
                    item = (Dictionary<string, Object>)ThermalLabelItemArray[key];
                    tmpThermalLable.Pages.Add(ParseLabelPage(item));
                }

                // This point is reached only after items, expressions and pages have all been
                // added without an exception.
                return tmpThermalLable;
            }
            catch (Exception ex)
            {
                // The caught exception goes straight back to the caller; nothing is logged or
                // swallowed. Callers therefore see the original type, such as
                // KeyNotFoundException, InvalidCastException, FormatException or
                // OverflowException.
                throw ex;
            }
        }


        /// <summary>
        /// Accepts the shape as a member name or as a number. A string goes through Enum.Parse with
        /// ignoreCase set to true, so letter case does not matter, and a numeric string is accepted
        /// too; an unknown name throws ArgumentException. Any other value goes through
        /// Convert.ToInt16 and a cast, so a JSON null becomes the member whose value is 0.
        /// </summary>
        static private LabelShape GetLabelShape(object shape)
        {
            string s = shape as string;
            if (s != null)
            {
                return (LabelShape)(Enum.Parse(typeof(LabelShape), s, true));
            }
            else
            {
                return (LabelShape)Convert.ToInt16(shape);
            }
        }


        #region LOAD ITEMS


        /// <summary>
        /// Deserializes one RFID tag object from its own JSON string and hands the dictionary to
        /// ParseRfidTag, so a single tag can be rebuilt outside a full label. The root must be a
        /// JSON object, or the cast throws InvalidCastException.
        /// </summary>
        static internal RFIDTagItem ParseRfidTagFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseRfidTag((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Builds an RFIDTagItem from one item dictionary; it is used both by the label loop and by
        /// the wrapper above. Besides the item keys every mapper shares, it reads encoding
        /// settings, passwords and two nested groups, LockMemoryBank and PermaLockMemorySection.
        /// Those groups are filled one field at a time, so each absent key leaves only its own
        /// field unchanged.
        /// </summary>
        static internal RFIDTagItem ParseRfidTag(Dictionary<string, Object> itemTmp)
        {
            RFIDTagItem tmp = new RFIDTagItem();

            if (itemTmp.ContainsKey("EPCDataStructure"))
                tmp.EPCDataStructure = itemTmp["EPCDataStructure"].ToString();

            // dataFormat is a number cast to RFIDTagDataFormat after Convert.ToInt16; an undefined
            // number is stored without a check.
            if (itemTmp.ContainsKey("dataFormat"))
                tmp.DataFormat = (RFIDTagDataFormat)Convert.ToInt16(itemTmp["dataFormat"]);

            if (itemTmp.ContainsKey("dataToEncode"))
                tmp.DataToEncode = itemTmp["dataToEncode"].ToString();

            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            // unitType and dpi are read per item, separately from the label-level unitType, so an
            // item can carry its own unit and resolution.
            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            // useCache and cacheItemId are read independently; one can be set without the other.
            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // Editable is forced to true before the optional key is read, so JSON that omits
            // editable produces an editable item whatever the constructor default is. Visible and
            // Resizable use the same pre-set pattern below, so only an explicit false turns any of
            // them off.
            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            // Expression and GroupName are stored XML-name-decoded, the same way as the label's
            // expressions list, so an escape such as _x0020_ comes back as a space.
            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            if (itemTmp.ContainsKey("readOnly"))
                tmp.ReadOnly = Convert.ToBoolean(itemTmp["readOnly"]);

            // tagType goes through Convert.ToInt16 and a cast to RFIDTagType, with the same
            // rounding and overflow rules as the other enum keys.
            if (itemTmp.ContainsKey("tagType"))
                tmp.TagType = (RFIDTagType)Convert.ToInt16(itemTmp["tagType"]);

            // The starting block and byte count are integers; Convert.ToInt32 rounds 4.5 to 4 and
            // 5.5 to 6, and null gives 0.
            if (itemTmp.ContainsKey("startingBlock"))
                tmp.StartingBlock = Convert.ToInt32(itemTmp["startingBlock"]);

            if (itemTmp.ContainsKey("numberOfBytes"))
                tmp.NumberOfBytes = Convert.ToInt32(itemTmp["numberOfBytes"]);

            if (itemTmp.ContainsKey("memoryBank"))
                tmp.MemoryBank = itemTmp["memoryBank"].ToString();

            // Passwords are stored as the text form of the JSON value, so a password sent as a
            // string keeps every character, including leading zeros.
            if (itemTmp.ContainsKey("accessPassword"))
                tmp.AccessPassword = itemTmp["accessPassword"].ToString();

            if (itemTmp.ContainsKey("killPassword"))
                tmp.KillPassword = itemTmp["killPassword"].ToString();

            // The four lock values each set one field of LockMemoryBank. The access-password value
            // is read under the key lockMemoryAccessPasswoed, while the other three keys carry the
            // lockMemoryBank prefix; renaming either side breaks the link.
            if (itemTmp.ContainsKey("lockMemoryAccessPasswoed"))
                tmp.LockMemoryBank.AccessPassword = (RFIDLockValue)Convert.ToInt16(itemTmp["lockMemoryAccessPasswoed"]);

            if (itemTmp.ContainsKey("lockMemoryBankKillPassword"))
                tmp.LockMemoryBank.KillPassword = (RFIDLockValue)Convert.ToInt16(itemTmp["lockMemoryBankKillPassword"]);

            if (itemTmp.ContainsKey("lockMemoryBankEPC"))
                tmp.LockMemoryBank.EPCMemoryBank = (RFIDLockValue)Convert.ToInt16(itemTmp["lockMemoryBankEPC"]);

            if (itemTmp.ContainsKey("lockMemoryBankUSER"))
                tmp.LockMemoryBank.USERMemoryBank = (RFIDLockValue)Convert.ToInt16(itemTmp["lockMemoryBankUSER"]);

            // The Apply flag is read separately from the four lock values, so lock values can be
            // set while Apply keeps its default when applyLockMemoryBank is absent.
            if (itemTmp.ContainsKey("applyLockMemoryBank"))
                tmp.LockMemoryBank.Apply = Convert.ToBoolean(itemTmp["applyLockMemoryBank"]);

            // Perma-lock settings go into the nested PermaLockMemorySection field by field: the
            // apply flag, then the starting section and the number of sections as integers.
            if (itemTmp.ContainsKey("applyPermaLockMemoryBank"))
                tmp.PermaLockMemorySection.Apply = Convert.ToBoolean(itemTmp["applyPermaLockMemoryBank"]);

            if (itemTmp.ContainsKey("permaLockStartingSection"))
                tmp.PermaLockMemorySection.StartingSection = Convert.ToInt32(itemTmp["permaLockStartingSection"]);

            if (itemTmp.ContainsKey("permaLockNumberOfSections"))
                tmp.PermaLockMemorySection.NumberOfSections = Convert.ToInt32(itemTmp["permaLockNumberOfSections"]);

            return tmp;
        }

        /// <summary>
        /// Deserializes a single rectangle object from its own JSON string and passes it to
        /// ParseRectangleShape.
        /// </summary>
        static internal RectangleShapeItem ParseRectangleShapeFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseRectangleShape((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Fills a RectangleShapeItem with corner radii, fill and stroke, size, and the item keys
        /// shared by every mapper; each key is optional.
        /// </summary>
        static internal RectangleShapeItem ParseRectangleShape(Dictionary<string, Object> itemTmp)
        {
            RectangleShapeItem tmp = new RectangleShapeItem();

            // Corner radii are set only when all four corners are present. The bottom-left key is
            // checked first and the other three inside it, so any missing corner leaves
            // CornerRadius at its default. Through ic, a string "1.5" becomes 1.5 on any culture.
            if (itemTmp.ContainsKey("cornerRadiusBottomLeft"))
            {
                if (itemTmp.ContainsKey("cornerRadiusBottomRight") && itemTmp.ContainsKey("cornerRadiusTopLeft") && itemTmp.ContainsKey("cornerRadiusTopRight"))
                {
                    tmp.CornerRadius = new RectangleCornerRadius()
                    {
                        BottomLeft = Convert.ToDouble(itemTmp["cornerRadiusBottomLeft"], ic)
                        , BottomRight = Convert.ToDouble(itemTmp["cornerRadiusBottomRight"], ic)
                        , TopLeft = Convert.ToDouble(itemTmp["cornerRadiusTopLeft"], ic)
                        , TopRight = Convert.ToDouble(itemTmp["cornerRadiusTopRight"], ic)
                    };
                }
            }


            // The rotation goes through Convert.ToInt32, which rounds half to even: 89.5 and 90.5
            // both become 90.
            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            // fillColor is a number cast to Color after Convert.ToInt16. fillColorHex is read
            // later into its own property; when both keys are present, both are read, the numeric
            // one first.
            if (itemTmp.ContainsKey("fillColor"))
                tmp.FillColor = (Color)Convert.ToInt16(itemTmp["fillColor"]);

            // Stroke thickness is a double copied with no format provider; null gives 0.
            if (itemTmp.ContainsKey("strokeThickness"))
                tmp.StrokeThickness = Convert.ToDouble(itemTmp["strokeThickness"]);

            if (itemTmp.ContainsKey("strokeColor"))
                tmp.StrokeColor = (Color)Convert.ToInt16(itemTmp["strokeColor"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);


            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            // The hex colour strings are stored as the text of the JSON value, without any check
            // of their format.
            if (itemTmp.ContainsKey("strokeColorHex"))
                tmp.StrokeColorHex = itemTmp["strokeColorHex"].ToString();

            if (itemTmp.ContainsKey("fillColorHex"))
                tmp.FillColorHex = itemTmp["fillColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            // strokeStyle selects the enum member, while strokeStylePattern is kept as free text;
            // each is read independently.
            if (itemTmp.ContainsKey("strokeStyle"))
                tmp.StrokeStyle = (StrokeStyle)Convert.ToInt16(itemTmp["strokeStyle"]);

            if (itemTmp.ContainsKey("strokeStylePattern"))
                tmp.StrokeStylePattern = itemTmp["strokeStylePattern"].ToString();

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single line object from its own JSON string and passes it to
        /// ParseLineShape.
        /// </summary>
        static internal LineShapeItem ParseLineShapeFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseLineShape((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Same key set as the rectangle mapper, minus fill, corners and rotation, plus
        /// orientation; the stroke settings carry the line's appearance.
        /// </summary>
        static internal LineShapeItem ParseLineShape(Dictionary<string, Object> itemTmp)
        {
            LineShapeItem tmp = new LineShapeItem();

            // orientation is a number cast to LineOrientation after Convert.ToInt16; an undefined
            // number is stored without a check.
            if (itemTmp.ContainsKey("orientation"))
                tmp.Orientation = (LineOrientation)Convert.ToInt16(itemTmp["orientation"]);

            if (itemTmp.ContainsKey("strokeThickness"))
                tmp.StrokeThickness = Convert.ToDouble(itemTmp["strokeThickness"]);

            if (itemTmp.ContainsKey("strokeColor"))
                tmp.StrokeColor = (Color)Convert.ToInt16(itemTmp["strokeColor"]);

            // Width and height are read as given, with no link to orientation applied here.
            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);


            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            if (itemTmp.ContainsKey("strokeColorHex"))
                tmp.StrokeColorHex = itemTmp["strokeColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("strokeStyle"))
                tmp.StrokeStyle = (StrokeStyle)Convert.ToInt16(itemTmp["strokeStyle"]);

            if (itemTmp.ContainsKey("strokeStylePattern"))
                tmp.StrokeStylePattern = itemTmp["strokeStylePattern"].ToString();

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single ellipse object from its own JSON string and passes it to
        /// ParseEllipseShape.
        /// </summary>
        static internal EllipseShapeItem ParseEllipseShapeFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseEllipseShape((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Mirrors the rectangle mapper except that there is no corner-radius group; rotation,
        /// fill, stroke, size and the shared item keys go through the same conversions.
        /// </summary>
        static internal EllipseShapeItem ParseEllipseShape(Dictionary<string, Object> itemTmp)
        {
            EllipseShapeItem tmp = new EllipseShapeItem();

            // The rotation is rounded to an integer by Convert.ToInt32, half to even.
            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            if (itemTmp.ContainsKey("fillColor"))
                tmp.FillColor = (Color)Convert.ToInt16(itemTmp["fillColor"]);

            if (itemTmp.ContainsKey("strokeThickness"))
                tmp.StrokeThickness = Convert.ToDouble(itemTmp["strokeThickness"]);

            if (itemTmp.ContainsKey("strokeColor"))
                tmp.StrokeColor = (Color)Convert.ToInt16(itemTmp["strokeColor"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);


            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            if (itemTmp.ContainsKey("strokeColorHex"))
                tmp.StrokeColorHex = itemTmp["strokeColorHex"].ToString();

            // Fill is available in two forms, the Color number read earlier and this hex string,
            // and both are read when present.
            if (itemTmp.ContainsKey("fillColorHex"))
                tmp.FillColorHex = itemTmp["fillColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("strokeStyle"))
                tmp.StrokeStyle = (StrokeStyle)Convert.ToInt16(itemTmp["strokeStyle"]);

            if (itemTmp.ContainsKey("strokeStylePattern"))
                tmp.StrokeStylePattern = itemTmp["strokeStylePattern"].ToString();

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single barcode object from its own JSON string and passes it to
        /// ParseBarcodeItem.
        /// </summary>
        static internal BarcodeItem ParseBarcodeItemFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseBarcodeItem((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }

        /// <summary>
        /// The largest mapper. It fills four frame or corner groups, two separate font objects and
        /// many symbology-specific settings onto a new BarcodeItem. All keys are read whatever the
        /// symbology, with one exception near the end, where the full-ASCII flag chosen depends on
        /// the symbology already set.
        /// </summary>
        static internal BarcodeItem ParseBarcodeItem(Dictionary<string, Object> itemTmp)
        {
            BarcodeItem tmp = new BarcodeItem();

            // Barcode padding, border thickness and quiet zone each follow the all-four rule: the
            // Bottom key is tested first and the other three inside it, and only a complete set
            // replaces the FrameThickness, converted through ic.
            if (itemTmp.ContainsKey("barcodePaddingBottom"))
            {
                if (itemTmp.ContainsKey("barcodePaddingLeft") && itemTmp.ContainsKey("barcodePaddingRight") && itemTmp.ContainsKey("barcodePaddingTop"))
                {
                    tmp.BarcodePadding = new FrameThickness()
                    {
                        Bottom = Convert.ToDouble(itemTmp["barcodePaddingBottom"], ic)
                        , Left = Convert.ToDouble(itemTmp["barcodePaddingLeft"], ic)
                        , Right = Convert.ToDouble(itemTmp["barcodePaddingRight"], ic)
                        , Top = Convert.ToDouble(itemTmp["barcodePaddingTop"], ic)
                    };
                }
            }
            if (itemTmp.ContainsKey("borderThicknessBottom"))
            {
                if (itemTmp.ContainsKey("borderThicknessLeft") && itemTmp.ContainsKey("borderThicknessRight") && itemTmp.ContainsKey("borderThicknessTop"))
                {
                    tmp.BorderThickness = new FrameThickness()
                    {
                        Bottom = Convert.ToDouble(itemTmp["borderThicknessBottom"], ic)
                        , Left = Convert.ToDouble(itemTmp["borderThicknessLeft"], ic)
                        , Right = Convert.ToDouble(itemTmp["borderThicknessRight"], ic)
                        , Top = Convert.ToDouble(itemTmp["borderThicknessTop"], ic)
                    };
                }
            }

            // Quiet zone values go through ic like the padding and border, so "0.1" strings parse
            // the same on every culture.
            if (itemTmp.ContainsKey("quietZoneBottom"))
            {
                if (itemTmp.ContainsKey("quietZoneLeft") && itemTmp.ContainsKey("quietZoneRight") && itemTmp.ContainsKey("quietZoneTop"))
                {
                    tmp.QuietZone = new FrameThickness()
                    {
                        Bottom = Convert.ToDouble(itemTmp["quietZoneBottom"], ic)
                        , Left = Convert.ToDouble(itemTmp["quietZoneLeft"], ic)
                        , Right = Convert.ToDouble(itemTmp["quietZoneRight"], ic)
                        , Top = Convert.ToDouble(itemTmp["quietZoneTop"], ic)
                    };
                }
            }

            // The corner radii use the same all-four rule and the same key names as the rectangle,
            // text and table mappers.
            if (itemTmp.ContainsKey("cornerRadiusBottomLeft"))
            {
                if (itemTmp.ContainsKey("cornerRadiusBottomRight") && itemTmp.ContainsKey("cornerRadiusTopLeft") && itemTmp.ContainsKey("cornerRadiusTopRight"))
                {
                    tmp.CornerRadius = new RectangleCornerRadius()
                    {
                        BottomLeft = Convert.ToDouble(itemTmp["cornerRadiusBottomLeft"], ic)
                        , BottomRight = Convert.ToDouble(itemTmp["cornerRadiusBottomRight"], ic)
                        , TopLeft = Convert.ToDouble(itemTmp["cornerRadiusTopLeft"], ic)
                        , TopRight = Convert.ToDouble(itemTmp["cornerRadiusTopRight"], ic)
                    };
                }
            }

            // Keys prefixed textFont fill TextFont, and keys prefixed font fill Font; these are
            // two distinct font objects on the barcode. Properties are set one by one on the
            // existing objects, so a missing key keeps that property's current value.
            if (itemTmp.ContainsKey("textFontName"))
                tmp.TextFont.Name = itemTmp["textFontName"].ToString();

            if (itemTmp.ContainsKey("textFontNameAtPrinterStorage"))
                tmp.TextFont.NameAtPrinterStorage = itemTmp["textFontNameAtPrinterStorage"].ToString();

            // Font size is a double with no format provider; null gives size 0.
            if (itemTmp.ContainsKey("textFontSize"))
                tmp.TextFont.Size = Convert.ToDouble(itemTmp["textFontSize"]);

            if (itemTmp.ContainsKey("textFontBold"))
                tmp.TextFont.Bold = Convert.ToBoolean(itemTmp["textFontBold"]);

            if (itemTmp.ContainsKey("textFontItalic"))
                tmp.TextFont.Italic = Convert.ToBoolean(itemTmp["textFontItalic"]);

            if (itemTmp.ContainsKey("textFontUnderline"))
                tmp.TextFont.Underline = Convert.ToBoolean(itemTmp["textFontUnderline"]);

            if (itemTmp.ContainsKey("textFontStrikeout"))
                tmp.TextFont.Strikeout = Convert.ToBoolean(itemTmp["textFontStrikeout"]);

            // Font unit and code page are numbers cast to their enums after Convert.ToInt16.
            if (itemTmp.ContainsKey("textFontUnit"))
                tmp.TextFont.Unit = (FontUnit)Convert.ToInt16(itemTmp["textFontUnit"]);

            if (itemTmp.ContainsKey("textFontCustomFontFile"))
                tmp.TextFont.CustomFontFile = itemTmp["textFontCustomFontFile"].ToString();

            if (itemTmp.ContainsKey("textFontCustomFontFileFamilyName"))
                tmp.TextFont.CustomFontFileFamilyName = itemTmp["textFontCustomFontFileFamilyName"].ToString();

            if (itemTmp.ContainsKey("textFontIsBitmapFont"))
                tmp.TextFont.IsBitmapFont = Convert.ToBoolean(itemTmp["textFontIsBitmapFont"]);

            // The threshold goes through Convert.ToInt32, so 127.5 rounds to 128 (half to even)
            // and null gives 0.
            if (itemTmp.ContainsKey("textFontThreshold"))
                tmp.TextFont.Threshold = Convert.ToInt32(itemTmp["textFontThreshold"]);

            if (itemTmp.ContainsKey("textFontCodePage"))
                tmp.TextFont.CodePage = (CodePage)Convert.ToInt16(itemTmp["textFontCodePage"]);

            // The plain font keys repeat the textFont set exactly, but without the prefix and
            // targeting Font.
            if (itemTmp.ContainsKey("fontName"))
                tmp.Font.Name = itemTmp["fontName"].ToString();

            if (itemTmp.ContainsKey("fontNameAtPrinterStorage"))
                tmp.Font.NameAtPrinterStorage = itemTmp["fontNameAtPrinterStorage"].ToString();

            if (itemTmp.ContainsKey("fontSize"))
                tmp.Font.Size = Convert.ToDouble(itemTmp["fontSize"]);

            if (itemTmp.ContainsKey("fontBold"))
                tmp.Font.Bold = Convert.ToBoolean(itemTmp["fontBold"]);

            if (itemTmp.ContainsKey("fontItalic"))
                tmp.Font.Italic = Convert.ToBoolean(itemTmp["fontItalic"]);

            if (itemTmp.ContainsKey("fontUnderline"))
                tmp.Font.Underline = Convert.ToBoolean(itemTmp["fontUnderline"]);

            if (itemTmp.ContainsKey("fontStrikeout"))
                tmp.Font.Strikeout = Convert.ToBoolean(itemTmp["fontStrikeout"]);

            if (itemTmp.ContainsKey("fontUnit"))
                tmp.Font.Unit = (FontUnit)Convert.ToInt16(itemTmp["fontUnit"]);

            if (itemTmp.ContainsKey("fontCustomFontFile"))
                tmp.Font.CustomFontFile = itemTmp["fontCustomFontFile"].ToString();

            if (itemTmp.ContainsKey("fontCustomFontFileFamilyName"))
                tmp.Font.CustomFontFileFamilyName = itemTmp["fontCustomFontFileFamilyName"].ToString();

            if (itemTmp.ContainsKey("fontIsBitmapFont"))
                tmp.Font.IsBitmapFont = Convert.ToBoolean(itemTmp["fontIsBitmapFont"]);

            if (itemTmp.ContainsKey("fontThreshold"))
                tmp.Font.Threshold = Convert.ToInt32(itemTmp["fontThreshold"]);

            if (itemTmp.ContainsKey("fontCodePage"))
                tmp.Font.CodePage = (CodePage)Convert.ToInt16(itemTmp["fontCodePage"]);

            // The barcode text is stored as the text form of the value; null throws at ToString.
            if (itemTmp.ContainsKey("text"))
                tmp.Text = itemTmp["text"].ToString();

            // barColor is a numeric Color; barColorHex, read later, is stored separately.
            if (itemTmp.ContainsKey("barColor"))
                tmp.BarColor = (Color)Convert.ToInt16(itemTmp["barColor"]);

            // Bar height, width and ratio are doubles copied without a format provider.
            if (itemTmp.ContainsKey("barHeight"))
                tmp.BarHeight = Convert.ToDouble(itemTmp["barHeight"]);

            if (itemTmp.ContainsKey("barWidth"))
                tmp.BarWidth = Convert.ToDouble(itemTmp["barWidth"]);

            if (itemTmp.ContainsKey("barRatio"))
                tmp.BarRatio = Convert.ToDouble(itemTmp["barRatio"]);

            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            // Codabar start and stop characters are numeric enum values, not characters.
            if (itemTmp.ContainsKey("codabarStartChar"))
                tmp.CodabarStartChar = (CodabarStartStopChar)Convert.ToInt16(itemTmp["codabarStartChar"]);

            if (itemTmp.ContainsKey("codabarStopChar"))
                tmp.CodabarStopChar = (CodabarStartStopChar)Convert.ToInt16(itemTmp["codabarStopChar"]);

            if (itemTmp.ContainsKey("displayStartStopChar"))
                tmp.DisplayStartStopChar = Convert.ToBoolean(itemTmp["displayStartStopChar"]);

            // code is the data to encode, stored as the value's text; a JSON number becomes its
            // string form.
            if (itemTmp.ContainsKey("code"))
                tmp.Code = itemTmp["code"].ToString();

            if (itemTmp.ContainsKey("addChecksum"))
                tmp.AddChecksum = Convert.ToBoolean(itemTmp["addChecksum"]);

            if (itemTmp.ContainsKey("eanUpcGuardBar"))
                tmp.EanUpcGuardBar = Convert.ToBoolean(itemTmp["eanUpcGuardBar"]);

            if (itemTmp.ContainsKey("eanUpcGuardBarHeight"))
                tmp.EanUpcGuardBarHeight = Convert.ToDouble(itemTmp["eanUpcGuardBarHeight"]);

            // The Code 128 character set is a numeric enum value.
            if (itemTmp.ContainsKey("code128CharSet"))
                tmp.Code128CharSet = (Code128)Convert.ToInt16(itemTmp["code128CharSet"]);

            // The JSON keys say planetBarsHeight and postnetBarsHeight, while the properties are
            // named PlanetHeight and PostnetHeight; renaming either side breaks the link.
            if (itemTmp.ContainsKey("planetBarsHeightTallBar"))
                tmp.PlanetHeightTallBar = Convert.ToDouble(itemTmp["planetBarsHeightTallBar"]);

            if (itemTmp.ContainsKey("planetBarsHeightShortBar"))
                tmp.PlanetHeightShortBar = Convert.ToDouble(itemTmp["planetBarsHeightShortBar"]);

            if (itemTmp.ContainsKey("postnetBarsHeightTallBar"))
                tmp.PostnetHeightTallBar = Convert.ToDouble(itemTmp["postnetBarsHeightTallBar"]);

            if (itemTmp.ContainsKey("postnetBarsHeightShortBar"))
                tmp.PostnetHeightShortBar = Convert.ToDouble(itemTmp["postnetBarsHeightShortBar"]);

            // Symbology must be set here, before the full-ASCII branch near the end of this
            // method, which reads tmp.Symbology to decide which key to honour.
            if (itemTmp.ContainsKey("symbology"))
                tmp.Symbology = (BarcodeSymbology)Convert.ToInt16(itemTmp["symbology"]);

            if (itemTmp.ContainsKey("displayChecksum"))
                tmp.DisplayChecksum = Convert.ToBoolean(itemTmp["displayChecksum"]);

            if (itemTmp.ContainsKey("displayCode"))
                tmp.DisplayCode = Convert.ToBoolean(itemTmp["displayCode"]);

            if (itemTmp.ContainsKey("textAlignment"))
                tmp.TextAlignment = (BarcodeTextAlignment)Convert.ToInt16(itemTmp["textAlignment"]);

            if (itemTmp.ContainsKey("codeAlignment"))
                tmp.CodeAlignment = (BarcodeTextAlignment)Convert.ToInt16(itemTmp["codeAlignment"]);

            if (itemTmp.ContainsKey("code16kMode"))
                tmp.Code16kMode = (Code16k)Convert.ToInt16(itemTmp["code16kMode"]);

            // The Data Matrix module size is a double; its process-tilde flag, format and encoding
            // follow as a flag and two enums.
            if (itemTmp.ContainsKey("dataMatrixModuleSize"))
                tmp.DataMatrixModuleSize = Convert.ToDouble(itemTmp["dataMatrixModuleSize"]);

            if (itemTmp.ContainsKey("dataMatrixProcessTilde"))
                tmp.DataMatrixProcessTilde = Convert.ToBoolean(itemTmp["dataMatrixProcessTilde"]);

            if (itemTmp.ContainsKey("dataMatrixFormat"))
                tmp.DataMatrixFormat = (DataMatrixFormat)Convert.ToInt16(itemTmp["dataMatrixFormat"]);

            if (itemTmp.ContainsKey("dataMatrixEncoding"))
                tmp.DataMatrixEncoding = (DataMatrixEncoding)Convert.ToInt16(itemTmp["dataMatrixEncoding"]);

            // The EAN/UPC supplement type is an enum, its margin and separation are doubles, and
            // its code is text.
            if (itemTmp.ContainsKey("eanUpcSupplement"))
                tmp.EanUpcSupplement = (Supplement)Convert.ToInt16(itemTmp["eanUpcSupplement"]);

            if (itemTmp.ContainsKey("eanUpcSupplementTopMargin"))
                tmp.EanUpcSupplementTopMargin = Convert.ToDouble(itemTmp["eanUpcSupplementTopMargin"]);

            if (itemTmp.ContainsKey("eanUpcSupplementSeparation"))
                tmp.EanUpcSupplementSeparation = Convert.ToDouble(itemTmp["eanUpcSupplementSeparation"]);

            if (itemTmp.ContainsKey("eanUpcSupplementCode"))
                tmp.EanUpcSupplementCode = itemTmp["eanUpcSupplementCode"].ToString();

            if (itemTmp.ContainsKey("upcESystem"))
                tmp.UpcESystem = (UpcE)Convert.ToInt16(itemTmp["upcESystem"]);

            // PDF417 rows and columns are integers rounded by Convert.ToInt32; null gives 0.
            if (itemTmp.ContainsKey("pdf417Rows"))
                tmp.Pdf417Rows = Convert.ToInt32(itemTmp["pdf417Rows"]);

            if (itemTmp.ContainsKey("pdf417Columns"))
                tmp.Pdf417Columns = Convert.ToInt32(itemTmp["pdf417Columns"]);

            if (itemTmp.ContainsKey("pdf417ErrorCorrectionLevel"))
                tmp.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)Convert.ToInt16(itemTmp["pdf417ErrorCorrectionLevel"]);

            if (itemTmp.ContainsKey("pdf417CompactionType"))
                tmp.Pdf417CompactionType = (Pdf417CompactionType)Convert.ToInt16(itemTmp["pdf417CompactionType"]);

            if (itemTmp.ContainsKey("pdf417Truncated"))
                tmp.Pdf417Truncated = Convert.ToBoolean(itemTmp["pdf417Truncated"]);

            // Byte-encoding names are stored as text, without checking that they name an encoding.
            if (itemTmp.ContainsKey("pdf417ByteEncodingName"))
                tmp.Pdf417ByteEncodingName = itemTmp["pdf417ByteEncodingName"].ToString();

            if (itemTmp.ContainsKey("pdf417ProcessTilde"))
                tmp.Pdf417ProcessTilde = Convert.ToBoolean(itemTmp["pdf417ProcessTilde"]);

            // Postal 4-state tracker bar sizes and spacing are doubles; the start/stop flag is a
            // boolean.
            if (itemTmp.ContainsKey("postal4StateTrackerBarHeight"))
                tmp.Postal4StateTrackerBarHeight = Convert.ToDouble(itemTmp["postal4StateTrackerBarHeight"]);

            if (itemTmp.ContainsKey("postal4StateTrackerBarWidth"))
                tmp.Postal4StateTrackerBarWidth = Convert.ToDouble(itemTmp["postal4StateTrackerBarWidth"]);

            if (itemTmp.ContainsKey("postal4StateBarsSpacing"))
                tmp.Postal4StateBarsSpacing = Convert.ToDouble(itemTmp["postal4StateBarsSpacing"]);

            if (itemTmp.ContainsKey("postal4StateAddStartStopChar"))
                tmp.Postal4StateAddStartStopChar = Convert.ToBoolean(itemTmp["postal4StateAddStartStopChar"]);

            // The bearer bar style is an enum, and its thickness is a double.
            if (itemTmp.ContainsKey("bearerBarStyle"))
                tmp.BearerBarStyle = (BearerBarStyle)Convert.ToInt16(itemTmp["bearerBarStyle"]);

            if (itemTmp.ContainsKey("bearerBarThickness"))
                tmp.BearerBarThickness = Convert.ToDouble(itemTmp["bearerBarThickness"]);

            if (itemTmp.ContainsKey("eanUpcDisplayLightMarginIndicator"))
                tmp.EanUpcDisplayLightMarginIndicator = Convert.ToBoolean(itemTmp["eanUpcDisplayLightMarginIndicator"]);

            // The QR code module size is a double; its encoding, error-correction level and
            // version are numeric enums.
            if (itemTmp.ContainsKey("qrCodeModuleSize"))
                tmp.QRCodeModuleSize = Convert.ToDouble(itemTmp["qrCodeModuleSize"]);

            if (itemTmp.ContainsKey("qrCodeEncoding"))
                tmp.QRCodeEncoding = (QRCodeEncoding)Convert.ToInt16(itemTmp["qrCodeEncoding"]);

            if (itemTmp.ContainsKey("qrCodeByteEncodingName"))
                tmp.QRCodeByteEncodingName = itemTmp["qrCodeByteEncodingName"].ToString();

            if (itemTmp.ContainsKey("qrCodeErrorCorrectionLevel"))
                tmp.QRCodeErrorCorrectionLevel = (QRCodeErrorCorrectionLevel)Convert.ToInt16(itemTmp["qrCodeErrorCorrectionLevel"]);

            if (itemTmp.ContainsKey("qrCodeVersion"))
                tmp.QRCodeVersion = (QRCodeVersion)Convert.ToInt16(itemTmp["qrCodeVersion"]);

            // The USPS FIM pattern is an enum; the horizontal bar count is an integer.
            if (itemTmp.ContainsKey("uspsFimPattern"))
                tmp.UspsFimPattern = (FIM)Convert.ToInt16(itemTmp["uspsFimPattern"]);

            if (itemTmp.ContainsKey("uspsHorizontalBarsCount"))
                tmp.UspsHorizontalBarsCount = Convert.ToInt32(itemTmp["uspsHorizontalBarsCount"]);

            if (itemTmp.ContainsKey("telepenEncoding"))
                tmp.TelepenEncoding = (TelepenEncoding)Convert.ToInt16(itemTmp["telepenEncoding"]);

            // Pharmacode thin and thick bar widths and the spacing between bars are doubles.
            if (itemTmp.ContainsKey("pharmacodeThinBarWidth"))
                tmp.PharmacodeThinBarWidth = Convert.ToDouble(itemTmp["pharmacodeThinBarWidth"]);

            if (itemTmp.ContainsKey("pharmacodeThickBarWidth"))
                tmp.PharmacodeThickBarWidth = Convert.ToDouble(itemTmp["pharmacodeThickBarWidth"]);

            if (itemTmp.ContainsKey("pharmacodeBarsSpacing"))
                tmp.PharmacodeBarsSpacing = Convert.ToDouble(itemTmp["pharmacodeBarsSpacing"]);

            // Back, fore and text colours are numeric Color values; their hex twins are read
            // further down.
            if (itemTmp.ContainsKey("backColor"))
                tmp.BackColor = (Color)Convert.ToInt16(itemTmp["backColor"]);

            if (itemTmp.ContainsKey("foreColor"))
                tmp.ForeColor = (Color)Convert.ToInt16(itemTmp["foreColor"]);

            if (itemTmp.ContainsKey("textForeColor"))
                tmp.TextForeColor = (Color)Convert.ToInt16(itemTmp["textForeColor"]);

            // The Aztec module size is a double and its format an enum, while error correction and
            // rune are plain integers, not enums.
            if (itemTmp.ContainsKey("aztecCodeModuleSize"))
                tmp.AztecCodeModuleSize = Convert.ToDouble(itemTmp["aztecCodeModuleSize"]);

            if (itemTmp.ContainsKey("aztecCodeFormat"))
                tmp.AztecCodeFormat = (AztecCodeFormat)Convert.ToInt16(itemTmp["aztecCodeFormat"]);

            if (itemTmp.ContainsKey("aztecCodeErrorCorrection"))
                tmp.AztecCodeErrorCorrection = Convert.ToInt32(itemTmp["aztecCodeErrorCorrection"]);

            if (itemTmp.ContainsKey("aztecCodeRune"))
                tmp.AztecCodeRune = Convert.ToInt32(itemTmp["aztecCodeRune"]);

            if (itemTmp.ContainsKey("aztecCodeByteEncodingName"))
                tmp.AztecCodeByteEncodingName = itemTmp["aztecCodeByteEncodingName"].ToString();

            // The PDF417 segment index and count are integers, and the file id is text.
            if (itemTmp.ContainsKey("pdf417SegmentIndex"))
                tmp.Pdf417SegmentIndex = Convert.ToInt32(itemTmp["pdf417SegmentIndex"]);

            if (itemTmp.ContainsKey("pdf417SegmentCount"))
                tmp.Pdf417SegmentCount = Convert.ToInt32(itemTmp["pdf417SegmentCount"]);

            if (itemTmp.ContainsKey("pdf417FileId"))
                tmp.Pdf417FileId = itemTmp["pdf417FileId"].ToString();

            if (itemTmp.ContainsKey("pdf417AspectRatio"))
                tmp.Pdf417AspectRatio = Convert.ToDouble(itemTmp["pdf417AspectRatio"]);

            // MicroPDF417 version and ISBT 128 data structure are numeric enums.
            if (itemTmp.ContainsKey("microPdf417Version"))
                tmp.MicroPdf417Version = (MicroPdf417Version)Convert.ToInt16(itemTmp["microPdf417Version"]);

            if (itemTmp.ContainsKey("isbt128DataStructure"))
                tmp.Isbt128DataStructure = (Isbt128DataStructure)Convert.ToInt16(itemTmp["isbt128DataStructure"]);

            if (itemTmp.ContainsKey("hibcFormatHumanReadableText"))
                tmp.HibcFormatHumanReadableText = Convert.ToBoolean(itemTmp["hibcFormatHumanReadableText"]);

            if (itemTmp.ContainsKey("useQuietZoneForText"))
                tmp.UseQuietZoneForText = Convert.ToBoolean(itemTmp["useQuietZoneForText"]);

            // The bar width adjustment is a double copied as given.
            if (itemTmp.ContainsKey("barWidthAdjustment"))
                tmp.BarWidthAdjustment = Convert.ToDouble(itemTmp["barWidthAdjustment"]);

            if (itemTmp.ContainsKey("humanReadableText"))
                tmp.HumanReadableText = itemTmp["humanReadableText"].ToString();

            // The Micro QR version and MSI checksum are numeric enums.
            if (itemTmp.ContainsKey("microQRCodeVersion"))
                tmp.MicroQRCodeVersion = (MicroQRCodeVersion)Convert.ToInt16(itemTmp["microQRCodeVersion"]);

            if (itemTmp.ContainsKey("msiChecksum"))
                tmp.MsiChecksum = (MsiChecksum)Convert.ToInt16(itemTmp["msiChecksum"]);

            // Segments per row is an integer rounded by Convert.ToInt32.
            if (itemTmp.ContainsKey("segmentsPerRow"))
                tmp.SegmentsPerRow = Convert.ToInt32(itemTmp["segmentsPerRow"]);

            // MaxiCode mode is an enum; the symbol index and count are integers.
            if (itemTmp.ContainsKey("maxiCodeMode"))
                tmp.MaxiCodeMode = (MaxiCodeModes)Convert.ToInt16(itemTmp["maxiCodeMode"]);

            if (itemTmp.ContainsKey("maxiCodeProcessTilde"))
                tmp.MaxiCodeProcessTilde = Convert.ToBoolean(itemTmp["maxiCodeProcessTilde"]);

            if (itemTmp.ContainsKey("maxiCodeSymbolIndex"))
                tmp.MaxiCodeSymbolIndex = Convert.ToInt32(itemTmp["maxiCodeSymbolIndex"]);

            if (itemTmp.ContainsKey("maxiCodeSymbolCount"))
                tmp.MaxiCodeSymbolCount = Convert.ToInt32(itemTmp["maxiCodeSymbolCount"]);

            if (itemTmp.ContainsKey("aztecCodeProcessTilde"))
                tmp.AztecCodeProcessTilde = Convert.ToBoolean(itemTmp["aztecCodeProcessTilde"]);

            if (itemTmp.ContainsKey("qrCodeProcessTilde"))
                tmp.QRCodeProcessTilde = Convert.ToBoolean(itemTmp["qrCodeProcessTilde"]);

            // Data Matrix byte encoding and file id are text, and the symbol count and index are
            // integers.
            if (itemTmp.ContainsKey("dataMatrixByteEncodingName"))
                tmp.DataMatrixByteEncodingName = itemTmp["dataMatrixByteEncodingName"].ToString();

            if (itemTmp.ContainsKey("dataMatrixSymbolCount"))
                tmp.DataMatrixSymbolCount = Convert.ToInt32(itemTmp["dataMatrixSymbolCount"]);

            if (itemTmp.ContainsKey("dataMatrixSymbolIndex"))
                tmp.DataMatrixSymbolIndex = Convert.ToInt32(itemTmp["dataMatrixSymbolIndex"]);

            if (itemTmp.ContainsKey("dataMatrixFileId"))
                tmp.DataMatrixFileId = itemTmp["dataMatrixFileId"].ToString();

            // Sizing and alignment are numeric enums.
            if (itemTmp.ContainsKey("sizing"))
                tmp.Sizing = (BarcodeSizing)Convert.ToInt16(itemTmp["sizing"]);

            if (itemTmp.ContainsKey("barcodeAlignment"))
                tmp.BarcodeAlignment = (BarcodeAlignment)Convert.ToInt16(itemTmp["barcodeAlignment"]);

            // borderColor is a numeric Color; borderColorHex is read later.
            if (itemTmp.ContainsKey("borderColor"))
                tmp.BorderColor = (Color)Convert.ToInt16(itemTmp["borderColor"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            // The counter step is an integer, and the leading-zeros setting is a flag.
            if (itemTmp.ContainsKey("counterStep"))
                tmp.CounterStep = Convert.ToInt32(itemTmp["counterStep"]);

            if (itemTmp.ContainsKey("counterUseLeadingZeros"))
                tmp.CounterUseLeadingZeros = Convert.ToBoolean(itemTmp["counterUseLeadingZeros"]);

            // mask and maskIncrement are stored as raw text.
            if (itemTmp.ContainsKey("mask"))
                tmp.Mask = itemTmp["mask"].ToString();

            if (itemTmp.ContainsKey("maskIncrement"))
                tmp.MaskIncrement = itemTmp["maskIncrement"].ToString();

            // hideIfEmpty is a flag; a null value gives false.
            if (itemTmp.ContainsKey("hideIfEmpty"))
                tmp.HideIfEmpty = Convert.ToBoolean(itemTmp["hideIfEmpty"]);

            if (itemTmp.ContainsKey("hibcUseIsoIec15434Encoding"))
                tmp.HibcUseIsoIec15434Encoding = Convert.ToBoolean(itemTmp["hibcUseIsoIec15434Encoding"]);

            if (itemTmp.ContainsKey("codeFormatPattern"))
                tmp.CodeFormatPattern = itemTmp["codeFormatPattern"].ToString();

            if (itemTmp.ContainsKey("textFormatPattern"))
                tmp.TextFormatPattern = itemTmp["textFormatPattern"].ToString();

            // Han Xin settings: the encoding name is text, the encoding, error-correction level
            // and version are enums, the module size is a double, and process tilde is a flag.
            if (itemTmp.ContainsKey("hanXinCodeByteEncodingName"))
                tmp.HanXinCodeByteEncodingName = itemTmp["hanXinCodeByteEncodingName"].ToString();

            if (itemTmp.ContainsKey("hanXinCodeEncoding"))
                tmp.HanXinCodeEncoding = (HanXinCodeEncoding)Convert.ToInt16(itemTmp["hanXinCodeEncoding"]);

            if (itemTmp.ContainsKey("hanXinCodeErrorCorrectionLevel"))
                tmp.HanXinCodeErrorCorrectionLevel = (HanXinCodeErrorCorrectionLevel)Convert.ToInt16(itemTmp["hanXinCodeErrorCorrectionLevel"]);

            if (itemTmp.ContainsKey("hanXinCodeVersion"))
                tmp.HanXinCodeVersion = (HanXinCodeVersion)Convert.ToInt16(itemTmp["hanXinCodeVersion"]);

            if (itemTmp.ContainsKey("hanXinCodeModuleSize"))
                tmp.HanXinCodeModuleSize = Convert.ToDouble(itemTmp["hanXinCodeModuleSize"]);

            if (itemTmp.ContainsKey("hanXinCodeProcessTilde"))
                tmp.HanXinCodeProcessTilde = Convert.ToBoolean(itemTmp["hanXinCodeProcessTilde"]);

            // The ITF-14 left and right H-marks are each a numeric ItfHmark value.
            if (itemTmp.ContainsKey("itf14LeftHMark"))
                tmp.Itf14LeftHMark = (ItfHmark)Convert.ToInt16(itemTmp["itf14LeftHMark"]);

            if (itemTmp.ContainsKey("itf14RightHMark"))
                tmp.Itf14RightHMark = (ItfHmark)Convert.ToInt16(itemTmp["itf14RightHMark"]);

            // The error behaviour is a numeric enum.
            if (itemTmp.ContainsKey("errorBehavior"))
                tmp.ErrorBehavior = (BarcodeErrorBehavior)Convert.ToInt16(itemTmp["errorBehavior"]);

            // The shared item keys start here and match those of the other mappers.
            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // The GS1 strict-validation and MaxiCode pixel-based flags are plain booleans.
            if (itemTmp.ContainsKey("gs1DataStrictValidation"))
                tmp.GS1DataStrictValidation = Convert.ToBoolean(itemTmp["gs1DataStrictValidation"]);

            if (itemTmp.ContainsKey("maxiCodeDrawPixelBasedSymbol"))
                tmp.MaxiCodeDrawPixelBasedSymbol = Convert.ToBoolean(itemTmp["maxiCodeDrawPixelBasedSymbol"]);

            // DotCode module size is a double; columns and rows are integers.
            if (itemTmp.ContainsKey("dotCodeModuleSize"))
                tmp.DotCodeModuleSize = Convert.ToDouble(itemTmp["dotCodeModuleSize"]);

            if (itemTmp.ContainsKey("dotCodeProcessTilde"))
                tmp.DotCodeProcessTilde = Convert.ToBoolean(itemTmp["dotCodeProcessTilde"]);

            if (itemTmp.ContainsKey("dotCodeColumns"))
                tmp.DotCodeColumns = Convert.ToInt32(itemTmp["dotCodeColumns"]);

            if (itemTmp.ContainsKey("dotCodeRows"))
                tmp.DotCodeRows = Convert.ToInt32(itemTmp["dotCodeRows"]);

            // Convert.ToString is used here instead of ToString, so a JSON null becomes an empty
            // string instead of throwing NullReferenceException.
            if (itemTmp.ContainsKey("dotCodeAspectRatio"))
                tmp.DotCodeAspectRatio = Convert.ToString(itemTmp["dotCodeAspectRatio"]);

            // DotCode module shape is a numeric enum.
            if (itemTmp.ContainsKey("dotCodeModuleShape"))
                tmp.DotCodeModuleShape = (DotCodeModuleShape)Convert.ToInt16(itemTmp["dotCodeModuleShape"]);

            if (itemTmp.ContainsKey("dataMatrixIncludeRectFormatsInAutoMode"))
                tmp.DataMatrixIncludeRectFormatsInAutoMode = Convert.ToBoolean(itemTmp["dataMatrixIncludeRectFormatsInAutoMode"]);

            // Editable, and later Visible and Resizable, are forced to true before their optional
            // keys are read, as in every other item mapper.
            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            // The five hex colour strings are read after their numeric Color counterparts, each
            // into its own property.
            if (itemTmp.ContainsKey("backColorHex"))
                tmp.BackColorHex = itemTmp["backColorHex"].ToString();

            if (itemTmp.ContainsKey("borderColorHex"))
                tmp.BorderColorHex = itemTmp["borderColorHex"].ToString();

            if (itemTmp.ContainsKey("barColorHex"))
                tmp.BarColorHex = itemTmp["barColorHex"].ToString();

            if (itemTmp.ContainsKey("foreColorHex"))
                tmp.ForeColorHex = itemTmp["foreColorHex"].ToString();

            if (itemTmp.ContainsKey("textForeColorHex"))
                tmp.TextForeColorHex = itemTmp["textForeColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            // rightToLeft is a plain flag.
            if (itemTmp.ContainsKey("rightToLeft"))
                tmp.RightToLeft = Convert.ToBoolean(itemTmp["rightToLeft"]);

            // The rectangular Micro QR version and the QR mask are numeric enums.
            if (itemTmp.ContainsKey("rectMicroQRCodeVersion"))
                tmp.RectMicroQRCodeVersion = (RectMicroQRCodeVersion)Convert.ToInt16(itemTmp["rectMicroQRCodeVersion"]);

            // printAsResidentElement is a plain flag.
            if (itemTmp.ContainsKey("printAsResidentElement"))
                tmp.PrintAsResidentElement = Convert.ToBoolean(itemTmp["printAsResidentElement"]);

            if (itemTmp.ContainsKey("qrCodeMask"))
                tmp.QRCodeMask = (QRCodeMask)Convert.ToInt16(itemTmp["qrCodeMask"]);

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            if (itemTmp.ContainsKey("readOnly"))
                tmp.ReadOnly = Convert.ToBoolean(itemTmp["readOnly"]);

            // codeEncoding is a numeric enum.
            if (itemTmp.ContainsKey("codeEncoding"))
                tmp.CodeEncoding = (CodeEncoding)Convert.ToInt16(itemTmp["codeEncoding"]);

            // Only one full-ASCII flag is read: code93FullAsciiMode when the symbology parsed
            // above is Code93, otherwise code39FullAsciiMode. A Code93 item that carries
            // code39FullAsciiMode leaves Code39FullAsciiMode untouched, and a non-Code93 item
            // ignores code93FullAsciiMode.
            if (tmp.Symbology == BarcodeSymbology.Code93)
            {
                if (itemTmp.ContainsKey("code93FullAsciiMode"))
                    tmp.Code93FullAsciiMode = Convert.ToBoolean(itemTmp["code93FullAsciiMode"]);
            }
            else
            {
                if (itemTmp.ContainsKey("code39FullAsciiMode"))
                    tmp.Code39FullAsciiMode = Convert.ToBoolean(itemTmp["code39FullAsciiMode"]);
            }


            // The art image keys use Convert.ToString, so null becomes an empty string rather than
            // throwing.
            if (itemTmp.ContainsKey("artBarImagePattern"))
                tmp.ArtBarImagePattern = Convert.ToString(itemTmp["artBarImagePattern"]);

            if (itemTmp.ContainsKey("artLogoImage"))
                tmp.ArtLogoImage = Convert.ToString(itemTmp["artLogoImage"]);

            // The logo position is an enum; the percentage and opacity are integers rounded by
            // Convert.ToInt32.
            if (itemTmp.ContainsKey("artLogoImagePosition"))
                tmp.ArtLogoImagePosition = (LogoPosition)Convert.ToInt16(itemTmp["artLogoImagePosition"]);

            if (itemTmp.ContainsKey("artLogoImagePercentage"))
                tmp.ArtLogoImagePercentage = Convert.ToInt32(itemTmp["artLogoImagePercentage"]);

            if (itemTmp.ContainsKey("artLogoImageOpacity"))
                tmp.ArtLogoImageOpacity = Convert.ToInt32(itemTmp["artLogoImageOpacity"]);

            // The module and finder shapes are numeric enums.
            if (itemTmp.ContainsKey("artModuleShape"))
                tmp.ArtModuleShape = (ArtModuleShape)Convert.ToInt16(itemTmp["artModuleShape"]);

            if (itemTmp.ContainsKey("artFinderShape"))
                tmp.ArtFinderShape = (ArtFinderShape)Convert.ToInt16(itemTmp["artFinderShape"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single text object from its own JSON string and passes it to
        /// ParseTextItem.
        /// </summary>
        static internal TextItem ParseTextItemFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseTextItem((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Builds a TextItem with border, padding and corner groups, one font, text layout, input
        /// mask and validation settings, plus the shared item keys; each key is optional.
        /// </summary>
        static internal TextItem ParseTextItem(Dictionary<string, Object> itemTmp)
        {
            TextItem tmp = new TextItem();

            // Border thickness replaces the FrameThickness only when all four sides are present,
            // converted through ic.
            if (itemTmp.ContainsKey("borderThicknessBottom"))
            {
                if (itemTmp.ContainsKey("borderThicknessLeft") && itemTmp.ContainsKey("borderThicknessRight") && itemTmp.ContainsKey("borderThicknessTop"))
                {
                    tmp.BorderThickness = new FrameThickness()
                    {
                        Bottom = Convert.ToDouble(itemTmp["borderThicknessBottom"], ic)
                        , Left = Convert.ToDouble(itemTmp["borderThicknessLeft"], ic)
                        , Right = Convert.ToDouble(itemTmp["borderThicknessRight"], ic)
                        , Top = Convert.ToDouble(itemTmp["borderThicknessTop"], ic)
                    };
                }
            }

            // Text padding follows the same all-four rule; for example, left, right and top
            // without bottom leaves TextPadding unchanged.
            if (itemTmp.ContainsKey("textPaddingBottom"))
            {
                if (itemTmp.ContainsKey("textPaddingLeft") && itemTmp.ContainsKey("textPaddingRight") && itemTmp.ContainsKey("textPaddingTop"))
                {
                    tmp.TextPadding = new FrameThickness()
                    {
                        Bottom = Convert.ToDouble(itemTmp["textPaddingBottom"], ic)
                        , Left = Convert.ToDouble(itemTmp["textPaddingLeft"], ic)
                        , Right = Convert.ToDouble(itemTmp["textPaddingRight"], ic)
                        , Top = Convert.ToDouble(itemTmp["textPaddingTop"], ic)
                    };
                }
            }

            // The corner radii group is handled the same way as in the rectangle mapper.
            if (itemTmp.ContainsKey("cornerRadiusBottomLeft"))
            {
                if (itemTmp.ContainsKey("cornerRadiusBottomRight") && itemTmp.ContainsKey("cornerRadiusTopLeft") && itemTmp.ContainsKey("cornerRadiusTopRight"))
                {
                    tmp.CornerRadius = new RectangleCornerRadius()
                    {
                        BottomLeft = Convert.ToDouble(itemTmp["cornerRadiusBottomLeft"], ic)
                        , BottomRight = Convert.ToDouble(itemTmp["cornerRadiusBottomRight"], ic)
                        , TopLeft = Convert.ToDouble(itemTmp["cornerRadiusTopLeft"], ic)
                        , TopRight = Convert.ToDouble(itemTmp["cornerRadiusTopRight"], ic)
                    };
                }
            }

            // The text item has a single Font, filled field by field from the unprefixed font
            // keys.
            if (itemTmp.ContainsKey("fontName"))
                tmp.Font.Name = itemTmp["fontName"].ToString();

            if (itemTmp.ContainsKey("fontNameAtPrinterStorage"))
                tmp.Font.NameAtPrinterStorage = itemTmp["fontNameAtPrinterStorage"].ToString();

            if (itemTmp.ContainsKey("fontSize"))
                tmp.Font.Size = Convert.ToDouble(itemTmp["fontSize"]);

            if (itemTmp.ContainsKey("fontBold"))
                tmp.Font.Bold = Convert.ToBoolean(itemTmp["fontBold"]);

            if (itemTmp.ContainsKey("fontItalic"))
                tmp.Font.Italic = Convert.ToBoolean(itemTmp["fontItalic"]);

            if (itemTmp.ContainsKey("fontUnderline"))
                tmp.Font.Underline = Convert.ToBoolean(itemTmp["fontUnderline"]);

            if (itemTmp.ContainsKey("fontStrikeout"))
                tmp.Font.Strikeout = Convert.ToBoolean(itemTmp["fontStrikeout"]);

            if (itemTmp.ContainsKey("fontUnit"))
                tmp.Font.Unit = (FontUnit)Convert.ToInt16(itemTmp["fontUnit"]);

            if (itemTmp.ContainsKey("fontCustomFontFile"))
                tmp.Font.CustomFontFile = itemTmp["fontCustomFontFile"].ToString();

            if (itemTmp.ContainsKey("fontCustomFontFileFamilyName"))
                tmp.Font.CustomFontFileFamilyName = itemTmp["fontCustomFontFileFamilyName"].ToString();

            if (itemTmp.ContainsKey("fontIsBitmapFont"))
                tmp.Font.IsBitmapFont = Convert.ToBoolean(itemTmp["fontIsBitmapFont"]);

            if (itemTmp.ContainsKey("fontThreshold"))
                tmp.Font.Threshold = Convert.ToInt32(itemTmp["fontThreshold"]);

            if (itemTmp.ContainsKey("fontCodePage"))
                tmp.Font.CodePage = (CodePage)Convert.ToInt16(itemTmp["fontCodePage"]);

            // The text is stored as the value's text form; null throws at ToString.
            if (itemTmp.ContainsKey("text"))
                tmp.Text = itemTmp["text"].ToString();

            if (itemTmp.ContainsKey("foreColor"))
                tmp.ForeColor = (Color)Convert.ToInt16(itemTmp["foreColor"]);

            // The rotation is an integer rounded by Convert.ToInt32.
            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            // Counter and mask settings match those of the barcode mapper.
            if (itemTmp.ContainsKey("counterStep"))
                tmp.CounterStep = Convert.ToInt32(itemTmp["counterStep"]);

            if (itemTmp.ContainsKey("counterUseLeadingZeros"))
                tmp.CounterUseLeadingZeros = Convert.ToBoolean(itemTmp["counterUseLeadingZeros"]);

            if (itemTmp.ContainsKey("mask"))
                tmp.Mask = itemTmp["mask"].ToString();

            if (itemTmp.ContainsKey("maskIncrement"))
                tmp.MaskIncrement = itemTmp["maskIncrement"].ToString();

            if (itemTmp.ContainsKey("rightToLeft"))
                tmp.RightToLeft = Convert.ToBoolean(itemTmp["rightToLeft"]);

            // sizing is a numeric TextSizing value.
            if (itemTmp.ContainsKey("sizing"))
                tmp.Sizing = (TextSizing)Convert.ToInt16(itemTmp["sizing"]);

            if (itemTmp.ContainsKey("borderColor"))
                tmp.BorderColor = (Color)Convert.ToInt16(itemTmp["borderColor"]);

            if (itemTmp.ContainsKey("backColor"))
                tmp.BackColor = (Color)Convert.ToInt16(itemTmp["backColor"]);

            // textAlignment is a numeric TextAlignment value, not the barcode alignment type.
            if (itemTmp.ContainsKey("textAlignment"))
                tmp.TextAlignment = (TextAlignment)Convert.ToInt16(itemTmp["textAlignment"]);

            // cultureName is stored as the text of the value, without checking that it names a
            // known culture.
            if (itemTmp.ContainsKey("cultureName"))
                tmp.CultureName = itemTmp["cultureName"].ToString();

            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // Editable is pre-set to true, so only an explicit false makes the text non-editable.
            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            // hideIfEmpty is a flag; a null value gives false.
            if (itemTmp.ContainsKey("hideIfEmpty"))
                tmp.HideIfEmpty = Convert.ToBoolean(itemTmp["hideIfEmpty"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            // The hex colours are read after their numeric Color counterparts.
            if (itemTmp.ContainsKey("backColorHex"))
                tmp.BackColorHex = itemTmp["backColorHex"].ToString();

            if (itemTmp.ContainsKey("borderColorHex"))
                tmp.BorderColorHex = itemTmp["borderColorHex"].ToString();

            if (itemTmp.ContainsKey("foreColorHex"))
                tmp.ForeColorHex = itemTmp["foreColorHex"].ToString();

            // The input mask pattern is kept as raw text.
            if (itemTmp.ContainsKey("inputMaskPattern"))
                tmp.InputMaskPattern = itemTmp["inputMaskPattern"].ToString();

            // Only the first character of the value's text form is kept: "_" gives '_' and "ab"
            // gives 'a'. An empty string throws IndexOutOfRangeException, and null throws
            // NullReferenceException.
            if (itemTmp.ContainsKey("inputMaskPromptChar"))
                tmp.InputMaskPromptChar = Convert.ToChar(itemTmp["inputMaskPromptChar"].ToString()[0]);

            // The stroke thickness and scale factors are doubles copied without a format provider.
            if (itemTmp.ContainsKey("strokeThickness"))
                tmp.StrokeThickness = Convert.ToDouble(itemTmp["strokeThickness"]);

            if (itemTmp.ContainsKey("scaleX"))
                tmp.ScaleX = Convert.ToDouble(itemTmp["scaleX"]);

            if (itemTmp.ContainsKey("scaleY"))
                tmp.ScaleY = Convert.ToDouble(itemTmp["scaleY"]);

            // The stroke colour exists only in hex form for text items.
            if (itemTmp.ContainsKey("strokeColorHex"))
                tmp.StrokeColorHex = itemTmp["strokeColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            // Character and line spacing are doubles.
            if (itemTmp.ContainsKey("charSpacing"))
                tmp.CharSpacing = Convert.ToDouble(itemTmp["charSpacing"]);

            if (itemTmp.ContainsKey("lineSpacing"))
                tmp.LineSpacing = Convert.ToDouble(itemTmp["lineSpacing"]);

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            if (itemTmp.ContainsKey("readOnly"))
                tmp.ReadOnly = Convert.ToBoolean(itemTmp["readOnly"]);

            // The validation pattern and its error message are stored as text; the pattern is not
            // compiled or checked here.
            if (itemTmp.ContainsKey("validationRegEx"))
                tmp.ValidationRegEx = itemTmp["validationRegEx"].ToString();

            if (itemTmp.ContainsKey("validationErrorMessage"))
                tmp.ValidationErrorMessage = itemTmp["validationErrorMessage"].ToString();

            // Multiline is pre-set to true like Editable, Visible and Resizable, so only an
            // explicit false gives a single-line item.
            tmp.Multiline = true;
            if (itemTmp.ContainsKey("multiline"))
                tmp.Multiline = Convert.ToBoolean(itemTmp["multiline"]);
            // Vertical alignment is a numeric enum.
            if (itemTmp.ContainsKey("textVerticalAlignment"))
                tmp.TextVerticalAlignment = (TextVerticalAlignment)Convert.ToInt16(itemTmp["textVerticalAlignment"]);

            // The minimum font size is a double, and useSlashedZero is a flag.
            if (itemTmp.ContainsKey("minFontSize"))
                tmp.MinFontSize = Convert.ToDouble(itemTmp["minFontSize"]);

            if (itemTmp.ContainsKey("useSlashedZero"))
                tmp.UseSlashedZero = Convert.ToBoolean(itemTmp["useSlashedZero"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single image object from its own JSON string and passes it to
        /// ParseImageItem.
        /// </summary>
        static internal ImageItem ParseImageItemFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseImageItem((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Builds an ImageItem with monochrome conversion settings, the image source, geometry, and
        /// the shared item keys.
        /// </summary>
        static internal ImageItem ParseImageItem(Dictionary<string, Object> itemTmp)
        {
            ImageItem tmp = new ImageItem();

            // The three monochrome keys, ditherMethod, threshold and reverseEffect, go into the
            // nested MonochromeSettings object, even though their JSON names carry no prefix.
            if (itemTmp.ContainsKey("ditherMethod"))
                tmp.MonochromeSettings.DitherMethod = (DitherMethod)Convert.ToInt16(itemTmp["ditherMethod"]);
            if (itemTmp.ContainsKey("threshold"))
                tmp.MonochromeSettings.Threshold = Convert.ToInt32(itemTmp["threshold"]);
            if (itemTmp.ContainsKey("reverseEffect"))
                tmp.MonochromeSettings.ReverseEffect = Convert.ToBoolean(itemTmp["reverseEffect"]);

            // sourceFile and sourceBase64 are both read when present; neither clears the other
            // here.
            if (itemTmp.ContainsKey("sourceFile"))
                tmp.SourceFile = itemTmp["sourceFile"].ToString();

            if (itemTmp.ContainsKey("sourceBase64"))
                tmp.SourceBase64 = itemTmp["sourceBase64"].ToString();

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            // flip and lockAspectRatio are numeric enums.
            if (itemTmp.ContainsKey("flip"))
                tmp.Flip = (Flip)Convert.ToInt16(itemTmp["flip"]);

            if (itemTmp.ContainsKey("lockAspectRatio"))
                tmp.LockAspectRatio = (LockAspectRatio)Convert.ToInt16(itemTmp["lockAspectRatio"]);

            // The grayscale and hide-if-not-found settings are plain flags.
            if (itemTmp.ContainsKey("isGrayscaleOrBlackWhite"))
                tmp.IsGrayscaleOrBlackWhite = Convert.ToBoolean(itemTmp["isGrayscaleOrBlackWhite"]);

            if (itemTmp.ContainsKey("hideIfNotFound"))
                tmp.HideIfNotFound = Convert.ToBoolean(itemTmp["hideIfNotFound"]);

            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // The printer-storage name is text; sourceDpi is an integer rounded by
            // Convert.ToInt32.
            if (itemTmp.ContainsKey("nameAtPrinterStorage"))
                tmp.NameAtPrinterStorage = itemTmp["nameAtPrinterStorage"].ToString();

            if (itemTmp.ContainsKey("sourceDpi"))
                tmp.SourceDpi = Convert.ToInt32(itemTmp["sourceDpi"]);

            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            // convertToMonochrome is a flag read independently of the MonochromeSettings keys
            // above.
            if (itemTmp.ContainsKey("convertToMonochrome"))
                tmp.ConvertToMonochrome = Convert.ToBoolean(itemTmp["convertToMonochrome"]);

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            if (itemTmp.ContainsKey("readOnly"))
                tmp.ReadOnly = Convert.ToBoolean(itemTmp["readOnly"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single page object from its own JSON string and passes it to
        /// ParseLabelPage.
        /// </summary>
        static internal ThermalLabelPage ParseLabelPageFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseLabelPage((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// A page reads only width, height, x and y; any other key in the page object is ignored.
        /// </summary>
        static internal ThermalLabelPage ParseLabelPage(Dictionary<string, Object> itemTmp)
        {
            ThermalLabelPage tmp = new ThermalLabelPage();

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            return tmp;
        }


        /// <summary>
        /// Deserializes a single table column object from its own JSON string and passes it to
        /// ParseTableColumn.
        /// </summary>
        static internal TableColumn ParseTableColumnFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseTableColumn((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// A table column carries only a width and a fill, in numeric Color and hex form.
        /// </summary>
        static internal TableColumn ParseTableColumn(Dictionary<string, Object> itemTmp)
        {
            TableColumn tmp = new TableColumn();

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("fillColor"))
                tmp.FillColor = (Color)Convert.ToInt16(itemTmp["fillColor"]);

            if (itemTmp.ContainsKey("fillColorHex"))
                tmp.FillColorHex = itemTmp["fillColorHex"].ToString();

            return tmp;
        }


        /// <summary>
        /// Deserializes a single table row object from its own JSON string and passes it to
        /// ParseTableRow.
        /// </summary>
        static internal TableRow ParseTableRowFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseTableRow((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// A table row carries only a height and a fill, in numeric Color and hex form.
        /// </summary>
        static internal TableRow ParseTableRow(Dictionary<string, Object> itemTmp)
        {
            TableRow tmp = new TableRow();

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            if (itemTmp.ContainsKey("fillColor"))
                tmp.FillColor = (Color)Convert.ToInt16(itemTmp["fillColor"]);

            if (itemTmp.ContainsKey("fillColorHex"))
                tmp.FillColorHex = itemTmp["fillColorHex"].ToString();

            return tmp;
        }


        /// <summary>
        /// Deserializes a single table object from its own JSON string and passes it to
        /// ParseTableShape.
        /// </summary>
        static internal TableShapeItem ParseTableShapeFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseTableShape((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Fills a TableShapeItem, then its columns and rows. Each column and row object goes
        /// through ParseTableColumn or ParseTableRow and is appended in array order, so the first
        /// JSON column becomes Columns[0].
        /// </summary>
        static internal TableShapeItem ParseTableShape(Dictionary<string, Object> itemTmp)
        {
            TableShapeItem tmp = new TableShapeItem();

            // Corner radii follow the all-four rule and pass through ic.
            if (itemTmp.ContainsKey("cornerRadiusBottomLeft"))
            {
                if (itemTmp.ContainsKey("cornerRadiusBottomRight") && itemTmp.ContainsKey("cornerRadiusTopLeft") && itemTmp.ContainsKey("cornerRadiusTopRight"))
                {
                    tmp.CornerRadius = new RectangleCornerRadius()
                    {
                        BottomLeft = Convert.ToDouble(itemTmp["cornerRadiusBottomLeft"], ic)
                        , BottomRight = Convert.ToDouble(itemTmp["cornerRadiusBottomRight"], ic)
                        , TopLeft = Convert.ToDouble(itemTmp["cornerRadiusTopLeft"], ic)
                        , TopRight = Convert.ToDouble(itemTmp["cornerRadiusTopRight"], ic)
                    };
                }
            }

            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            if (itemTmp.ContainsKey("fillColor"))
                tmp.FillColor = (Color)Convert.ToInt16(itemTmp["fillColor"]);

            if (itemTmp.ContainsKey("strokeThickness"))
                tmp.StrokeThickness = Convert.ToDouble(itemTmp["strokeThickness"]);

            if (itemTmp.ContainsKey("strokeColor"))
                tmp.StrokeColor = (Color)Convert.ToInt16(itemTmp["strokeColor"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // Editable, Visible and Resizable are pre-set to true, as in the other item mappers.
            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            if (itemTmp.ContainsKey("strokeColorHex"))
                tmp.StrokeColorHex = itemTmp["strokeColorHex"].ToString();

            if (itemTmp.ContainsKey("fillColorHex"))
                tmp.FillColorHex = itemTmp["fillColorHex"].ToString();

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("strokeStyle"))
                tmp.StrokeStyle = (StrokeStyle)Convert.ToInt16(itemTmp["strokeStyle"]);

            if (itemTmp.ContainsKey("strokeStylePattern"))
                tmp.StrokeStylePattern = itemTmp["strokeStylePattern"].ToString();

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            
            // The inner column and row lines each have their own visibility flag.
            if (itemTmp.ContainsKey("columnsLineVisible"))
                tmp.ColumnsLineVisible = Convert.ToBoolean(itemTmp["columnsLineVisible"]);
            if (itemTmp.ContainsKey("rowsLineVisible"))
                tmp.RowsLineVisible = Convert.ToBoolean(itemTmp["rowsLineVisible"]);

            // The four outer sides of the table are switched on or off independently.
            if (itemTmp.ContainsKey("bottomSideVisible"))
                tmp.BottomSideVisible = Convert.ToBoolean(itemTmp["bottomSideVisible"]);
            if (itemTmp.ContainsKey("topSideVisible"))
                tmp.TopSideVisible = Convert.ToBoolean(itemTmp["topSideVisible"]);
            if (itemTmp.ContainsKey("leftSideVisible"))
                tmp.LeftSideVisible = Convert.ToBoolean(itemTmp["leftSideVisible"]);
            if (itemTmp.ContainsKey("rightSideVisible"))
                tmp.RightSideVisible = Convert.ToBoolean(itemTmp["rightSideVisible"]);

            // columns and rows are optional; when present, each must be an array of JSON objects,
            // or the casts throw InvalidCastException. An empty array adds nothing.
            if (itemTmp.ContainsKey("columns"))
            {
                foreach (var tableColumn in (object[])itemTmp["columns"])
                {
                    tmp.Columns.Add(ParseTableColumn((Dictionary<string, object>)tableColumn));
                }
            }

            // Rows are appended after any rows the new TableShapeItem already holds, one per array
            // entry.
            if (itemTmp.ContainsKey("rows"))
            {
                foreach (var tableRow in (object[])itemTmp["rows"])
                {
                    tmp.Rows.Add(ParseTableRow((Dictionary<string, object>)tableRow));
                }
            }

            return tmp;
        }


        /// <summary>
        /// Deserializes a single repeater object from its own JSON string and passes it to
        /// ParseRepeaterItem.
        /// </summary>
        static internal RepeaterItem ParseRepeaterItemFromJson(string jsonModel)
        {
            JsonParser _JSON = new JsonParser();
            return ParseRepeaterItem((Dictionary<string, Object>)_JSON.Deserialize(jsonModel));
        }


        /// <summary>
        /// Builds a RepeaterItem from its count, rotation, size and the shared item keys; no child
        /// items are read from the JSON here.
        /// </summary>
        static internal RepeaterItem ParseRepeaterItem(Dictionary<string, Object> itemTmp)
        {
            RepeaterItem tmp = new RepeaterItem();

            // count goes through Convert.ToInt32, so 3.5 rounds to 4 and null gives 0.
            if (itemTmp.ContainsKey("count"))
                tmp.Count = Convert.ToInt32(itemTmp["count"]);

            if (itemTmp.ContainsKey("rotationAngle"))
                tmp.RotationAngle = Convert.ToInt32(itemTmp["rotationAngle"]);

            if (itemTmp.ContainsKey("width"))
                tmp.Width = Convert.ToDouble(itemTmp["width"]);

            if (itemTmp.ContainsKey("height"))
                tmp.Height = Convert.ToDouble(itemTmp["height"]);

            if (itemTmp.ContainsKey("name"))
                tmp.Name = itemTmp["name"].ToString();

            if (itemTmp.ContainsKey("x"))
                tmp.X = Convert.ToDouble(itemTmp["x"]);

            if (itemTmp.ContainsKey("y"))
                tmp.Y = Convert.ToDouble(itemTmp["y"]);

            if (itemTmp.ContainsKey("unitType"))
                tmp.UnitType = (UnitType)Convert.ToInt16(itemTmp["unitType"]);

            if (itemTmp.ContainsKey("dpi"))
                tmp.Dpi = Convert.ToDouble(itemTmp["dpi"]);

            if (itemTmp.ContainsKey("dataField"))
                tmp.DataField = itemTmp["dataField"].ToString();

            if (itemTmp.ContainsKey("dataFieldFormatString"))
                tmp.DataFieldFormatString = itemTmp["dataFieldFormatString"].ToString();

            if (itemTmp.ContainsKey("useCache"))
                tmp.UseCache = Convert.ToBoolean(itemTmp["useCache"]);

            if (itemTmp.ContainsKey("cacheItemId"))
                tmp.CacheItemId = itemTmp["cacheItemId"].ToString();

            if (itemTmp.ContainsKey("printAsGraphic"))
                tmp.PrintAsGraphic = Convert.ToBoolean(itemTmp["printAsGraphic"]);

            if (itemTmp.ContainsKey("comments"))
                tmp.Comments = itemTmp["comments"].ToString();

            if (itemTmp.ContainsKey("tag"))
                tmp.Tag = itemTmp["tag"].ToString();

            if (itemTmp.ContainsKey("locked"))
                tmp.Locked = Convert.ToBoolean(itemTmp["locked"]);

            // Editable, Visible and Resizable are pre-set to true here as well, so absent keys
            // leave the repeater editable, visible and resizable.
            tmp.Editable = true;
            if (itemTmp.ContainsKey("editable"))
                tmp.Editable = Convert.ToBoolean(itemTmp["editable"]);

            if (itemTmp.ContainsKey("expression"))
                tmp.Expression = XmlConvert.DecodeName(itemTmp["expression"].ToString());

            tmp.Visible = true;
            if (itemTmp.ContainsKey("visible"))
                tmp.Visible = Convert.ToBoolean(itemTmp["visible"]);

            if (itemTmp.ContainsKey("groupName"))
                tmp.GroupName = XmlConvert.DecodeName(itemTmp["groupName"].ToString());

            tmp.Resizable = true;
            if (itemTmp.ContainsKey("resizable"))
                tmp.Resizable = Convert.ToBoolean(itemTmp["resizable"]);

            return tmp;
        }

    }
    #endregion
}
