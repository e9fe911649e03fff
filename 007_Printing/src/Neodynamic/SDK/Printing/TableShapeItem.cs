/*
 * Models a table as a rectangle split into columns and rows, and turns it into printer commands
 * for ZPL, EPL and Fingerprint, or into a Skia bitmap or canvas drawing through
 * TableShapeRenderer. Column widths and row heights live in observable collections. Edits to those
 * collections, the property setters and corner-radius changes all raise change notifications. When
 * the item sits at a multiple of 90 degrees with square corners, a solid stroke and no caching or
 * graphic printing, each command generator emits native rectangles and lines built from a rotated
 * clone, using sizes filled in by DistributeSizes; otherwise it renders a bitmap and sends it
 * inline or recalls it by cache id. Several generators briefly overwrite X and Y to place the
 * output on a rotated label, then restore them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Text;
using SkiaSharp;
using System.Linq;
using System.Collections.ObjectModel;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents a table shape item to draw a sized table into label, ticket or any document. 
    /// </summary>
    /// <seealso cref="Neodynamic.SDK.Printing.ClosedShapeItem" />
    public class TableShapeItem : ClosedShapeItem
    {
        /// <summary>
        /// Item-level angle, always stored after NormalizeAngle has run in the setter. The command
        /// generators compare it with exactly 90, 180 and 270, and take the vector path only when
        /// it is a multiple of 90.
        /// </summary>
        private int _rotationAngle;
        /// <summary>
        /// Ordered column definitions. Each TableColumn supplies a Width, where 0 means "take a
        /// share of the leftover width", and a FillColor. At angle 0 the order runs left to right.
        /// The constructor subscribes to this collection so that edits raise a "Columns"
        /// notification.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TableColumn> _columns = new System.Collections.ObjectModel.ObservableCollection<TableColumn>();
        /// <summary>
        /// Ordered row definitions with the same rules as the columns: Height 0 takes a share of
        /// the leftover height, and FillColor is honoured when black. At angle 0 the order runs top
        /// to bottom.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TableRow> _rows = new System.Collections.ObjectModel.ObservableCollection<TableRow>();
        /// <summary>
        /// The one corner-radius instance owned by the item. The CornerRadius setter copies values
        /// into it rather than replacing it. Any non-empty radius forces the bitmap path in every
        /// command generator.
        /// </summary>
        private RectangleCornerRadius _rectCornerRadius = new RectangleCornerRadius(0d);
        /// <summary>
        /// All six visibility flags default to true. WriteToXml writes a flag only when it is
        /// false, and ReadFromXml leaves a flag unchanged when its attribute is missing.
        /// </summary>
        private bool _columnsLineVisible = true;
        private bool _rowsLineVisible = true;
        private bool _rightSideVisible = true;
        private bool _leftSideVisible = true;
        private bool _topSideVisible = true;
        private bool _bottomSideVisible = true;

        /// <summary>
        /// The same name serves as the XML element written by WriteToXml, as the marker for both
        /// the start and end of this item in ReadFromXml, and as the suffix of the UpdateFrom error
        /// message.
        /// </summary>
        internal override string XmlElementName()
        {
            return "TableShapeItem";
        }


        /// <summary>
        /// Any add, remove, replace or reset is collapsed into a single "Columns" notification, so
        /// listeners learn that the columns changed but not which one.
        /// </summary>
        void _columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(this, "Columns");
        }

        /// <summary>
        /// Forwards the corner's own property name unchanged, so listeners see names such as the
        /// corner property rather than "CornerRadius".
        /// </summary>
        void _rectCornerRadius_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, e.PropertyName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableShapeItem"/> class.
        /// </summary>
        public TableShapeItem()
        {
            // These three subscriptions connect the owned collections and the corner object to the
            // item's change notifications. The four-argument constructor chains to this one so
            // that it gets them too. Rows use an inline lambda with the same effect as the Columns
            // handler.
            _rectCornerRadius.PropertyChanged += _rectCornerRadius_PropertyChanged;
            _columns.CollectionChanged += _columns_CollectionChanged;
            _rows.CollectionChanged += (x, y) => OnPropertyChanged(this, "Rows");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableShapeItem"/> class.
        /// </summary>
        /// <param name="x">The x-coordinate of the upper-left corner of the shape rectangle.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the shape rectangle.</param>
        /// <param name="width">The shape width.</param>
        /// <param name="height">The shape height.</param>
        public TableShapeItem(double x, double y, double width, double height) : this()
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        [Category("Appearance"), Expressionable()]
        public override int RotationAngle
        {
            get => _rotationAngle;

            set
            {
                // The value is normalised and cast to int before the comparison, so a notification
                // fires only when the normalised angle actually changes.
                var _value = (int)UnitConversion.NormalizeAngle(value);
                if (_rotationAngle != _value)
                {
                    _rotationAngle = _value;
                    OnPropertyChanged(this, "RotationAngle");
                }
            }
        }

        [Category("Appearance"), Expressionable()]
        public RectangleCornerRadius CornerRadius
        {
            get => _rectCornerRadius;

            set
            {
                // The four corners are copied into the existing instance instead of storing value.
                // This keeps the PropertyChanged subscription made in the constructor attached and
                // keeps the instance unshared with the caller. The setter raises nothing itself;
                // any notifications come from the corner object through
                // _rectCornerRadius_PropertyChanged.
                if (_rectCornerRadius != value)
                {
                    _rectCornerRadius.TopLeft = value.TopLeft;
                    _rectCornerRadius.TopRight = value.TopRight;
                    _rectCornerRadius.BottomLeft = value.BottomLeft;
                    _rectCornerRadius.BottomRight = value.BottomRight;
                }
            }
        }

        [Category("Appearance")]
        public System.Collections.ObjectModel.ObservableCollection<TableColumn> Columns
        {
            // Returns the live collection. Clone, UpdateFrom and ReadFromXml all add to it in
            // place, and those edits raise "Columns" notifications through the constructor's
            // subscription.
            get => _columns;

            set
            {
                _columns = value;
            }
        }

        [Category("Appearance")]
        public System.Collections.ObjectModel.ObservableCollection<TableRow> Rows
        {
            // Returns the live row collection, which Clone, UpdateFrom and ReadFromXml fill in
            // place, each edit raising a "Rows" notification.
            get => _rows;

            set
            {
                _rows = value;
            }
        }

        /// <summary>
        /// In the vector path this flag gates the separator lines between adjacent columns; a
        /// column at index 0 never gets one. Like every boolean setter below, it notifies only when
        /// the value actually changes.
        /// </summary>
        [Category("Appearance"), Expressionable()]
        public bool ColumnsLineVisible
        {
            get => _columnsLineVisible;

            set
            {
                if (_columnsLineVisible != value)
                {
                    _columnsLineVisible = value;
                    OnPropertyChanged(this, "ColumnsLineVisible");
                }
            }
        }

        /// <summary>
        /// In the vector path this flag gates the separator lines between adjacent rows; the row at
        /// index 0 never gets one.
        /// </summary>
        [Category("Appearance"), Expressionable()]
        public bool RowsLineVisible
        {
            get => _rowsLineVisible;

            set
            {
                if (_rowsLineVisible != value)
                {
                    _rowsLineVisible = value;
                    OnPropertyChanged(this, "RowsLineVisible");
                }
            }
        }

        /// <summary>
        /// The vector path reads the four side flags together. When all four are true it emits one
        /// stroked rectangle; when any is false it emits each visible side as its own line.
        /// </summary>
        [Category("Appearance"), Expressionable()]
        public bool RightSideVisible
        {
            get => _rightSideVisible;

            set
            {
                if (_rightSideVisible != value)
                {
                    _rightSideVisible = value;
                    OnPropertyChanged(this, "RightSideVisible");
                }
            }
        }

        [Category("Appearance"), Expressionable()]
        public bool LeftSideVisible
        {
            get => _leftSideVisible;

            set
            {
                if (_leftSideVisible != value)
                {
                    _leftSideVisible = value;
                    OnPropertyChanged(this, "LeftSideVisible");
                }
            }
        }

        [Category("Appearance"), Expressionable()]
        public bool TopSideVisible
        {
            get => _topSideVisible;

            set
            {
                if (_topSideVisible != value)
                {
                    _topSideVisible = value;
                    OnPropertyChanged(this, "TopSideVisible");
                }
            }
        }

        [Category("Appearance"), Expressionable()]
        public bool BottomSideVisible
        {
            get => _bottomSideVisible;

            set
            {
                if (_bottomSideVisible != value)
                {
                    _bottomSideVisible = value;
                    OnPropertyChanged(this, "BottomSideVisible");
                }
            }
        }


        /// <summary>
        /// Works on copies of the column widths and row heights, runs DistributeSizes against the
        /// current Width and Height, and returns the widths. The collections themselves are never
        /// modified. GetRowsSize does the same computation and returns the other array.
        /// </summary>
        public double[] GetColumnsSize()
        {
            var cols = Columns.Select(a => a.Width).ToArray();
            var rows = Rows.Select(a => a.Height).ToArray();

            DistributeSizes(Width, Height, ref cols, ref rows);

            return cols;
        }

        /// <summary>
        /// Same computation as GetColumnsSize, returning the distributed row heights instead.
        /// </summary>
        public double[] GetRowsSize()
        {
            var cols = Columns.Select(a => a.Width).ToArray();
            var rows = Rows.Select(a => a.Height).ToArray();

            DistributeSizes(Width, Height, ref cols, ref rows);

            return rows;
        }

        /// <summary>
        /// Fills in unset sizes in place. Leftover width is split evenly among zero-width columns;
        /// when no column is zero, all of it goes to the last column. Heights are treated the same
        /// way. The vector command path and GetColumnsSize and GetRowsSize all call this, so
        /// changes here alter both printed and reported sizes.
        /// </summary>
        internal void DistributeSizes(double tableWidth, double tableHeight, ref double[] cols, ref double[] rows)
        {
            // If either table dimension is zero or negative, the method returns before touching
            // either array, so even a valid width distribution is skipped when only the height is
            // bad.
            if (tableWidth <= 0 || tableHeight <= 0)
                return;
            //fix columns size
            double totColsWidth = 0;
            // The total sums absolute values, so a negative entry still uses up available width.
            // Only exact zeros are filled later, and negative entries stay negative.
            foreach (var d in cols)
            {
                totColsWidth += Math.Abs(d);
            }

            // When the columns already add up to more than the table width, nothing is scaled or
            // trimmed; the array is left exactly as given.
            if (totColsWidth <= tableWidth)
            {
                var avlWidth = tableWidth - totColsWidth;
                var zeroLen = cols.Where(a => a == 0).Count();
                if (avlWidth > 0)
                {
                    // Shares the leftover evenly. Example: width 100 with [30, 0, 0] gives a total
                    // of 30, 70 left and two zeros, so each zero becomes 35 and the result is [30,
                    // 35, 35].
                    if (zeroLen > 0)
                    {
                        var eachZeroWidth = avlWidth / zeroLen;
                        for(var i=0; i < cols.Length; i++)
                        {
                            if (cols[i] == 0) cols[i] = eachZeroWidth;
                        }
                    }
                    else if (cols.Length > 0)
                    {
                        cols[cols.Length - 1] += avlWidth; //adjust last col width 
                    }
                }
            }

            //fix rows size
            double totRowsHeight = 0;
            foreach (var d in rows)
            {
                totRowsHeight += Math.Abs(d);
            }

            // Rows follow the same rules as columns: only when the total fits does leftover height
            // go to the zero entries, or else to the last row.
            if (totRowsHeight <= tableHeight)
            {
                var avlHeight = tableHeight - totRowsHeight;
                var zeroLen = rows.Where(a => a == 0).Count();

                if (avlHeight > 0)
                {
                    if (zeroLen > 0)
                    {
                        var eachZeroHeight = avlHeight / zeroLen;
                        for (var i = 0; i < rows.Length; i++)
                        {
                            if (rows[i] == 0)
                                rows[i] = eachZeroHeight;
                        }
                    }
                    else if (rows.Length > 0)
                    {
                        rows[rows.Length - 1] += avlHeight; //adjust last row height 
                    }
                }
            }
        }


        /// <summary>
        /// Builds the table from native rectangle and line items, each turned into command bytes
        /// for the given language. The order is: optional background, then each column (separator,
        /// then fill), then each row (separator, then fill), then the border. Only black fills and
        /// black strokes are emitted; any other colour produces no command.
        /// </summary>
        byte[] GetTableBoxEquivalentIfPossible(ProgrammingLanguage pl)
        {
            var data = new List<byte>();
            // Works on a clone so that the position and angle changes made for label rotation
            // never alter this item.
            var ti = Clone() as TableShapeItem;

            var tiX = ti.X;
            var tiY = ti.Y;
            // w and h are the footprint on the label. At 90 or 270 degrees the table is drawn
            // Height wide and Width tall, which matches how the column and row loops below lay out
            // the cells.
            var w = (ti.RotationAngle == 90 || ti.RotationAngle == 270) ?
                ti.Height :
                ti.Width;
            var h = (ti.RotationAngle == 90 || ti.RotationAngle == 270) ?
                ti.Width :
                ti.Height;

            // Label-level Rotation moves the clone's origin and adds to its angle. Example for
            // Rotate90 with LabelWidth 100, X 10, Y 5, w 40, h 20: the new X is 100 - 20 - 5 = 75,
            // the new Y is 10, and an angle of 0 becomes 90.
            if (Rotation != RotationType.None)
            {
                if (Rotation == RotationType.Rotate90)
                {
                    tiY = tiX;
                    tiX = LabelWidth - h - ti.Y;
                    // The double modulo keeps the sum within 0 to 359 even if the angle were
                    // negative, so the exact checks against 90, 180 and 270 further down still
                    // match.
                    ti.RotationAngle = ((ti.RotationAngle + 90) % 360 + 360) % 360;
                }
                else if (Rotation == RotationType.Rotate180)
                {
                    tiX = LabelWidth - w - ti.X;
                    tiY = LabelHeight - h - ti.Y;
                    ti.RotationAngle = ((ti.RotationAngle + 180) % 360 + 360) % 360;
                }
                else if (Rotation == RotationType.Rotate270)
                {
                    tiX = tiY;
                    tiY = LabelHeight - w - ti.X;
                    ti.RotationAngle = ((ti.RotationAngle + 270) % 360 + 360) % 360;
                }

                ti.X = tiX;
                ti.Y = tiY;
            }

            // The whole-table background is emitted only when the fill is exactly black; a table
            // with any other fill colour gets no background command.
            if (ti.FillColor == Color.Black)
            {
                //Print a background table with no grid lines or borders
                var b = new RectangleShapeItem(ti.X, ti.Y, ti.Width, ti.Height)
                {
                    Dpi = ti.Dpi,
                    UnitType = ti.UnitType,
                    FillColor = ti.FillColor,
                    RotationAngle = ti.RotationAngle                    
                };
                data.AddRange(b.GetCommandBytes(pl));

            }

            // Sizes are distributed against the clone's unrotated Width and Height, so column
            // widths always divide Width and row heights always divide Height, whatever the angle.
            var colsWidth = ti.Columns.Select(a => a.Width).ToArray();
            var rowsHeight = ti.Rows.Select(a => a.Height).ToArray();

            DistributeSizes(ti.Width, ti.Height, ref colsWidth, ref rowsHeight);

            // Each angle has its own starting corner for the columns. At 180 they run right to
            // left from X + Width. At 270 they run bottom to top from Y + Width. At 0 and 90 they
            // start at X, Y.
            var origX = ti.X;
            var origY = ti.Y;
            double colW = 0, rowH = 0, tmpW = 0;
            if (ti.RotationAngle == 180)
            {
                origX += ti.Width;
            }
            else if (ti.RotationAngle == 270)
            {
                origY += ti.Width;
            }

            //Print Columns
            for (var i = 0; i < colsWidth.Length; i++)
            {
                colW = colsWidth[i];
                // A zero or negative width, which DistributeSizes leaves in place when the columns
                // overflow or are negative, skips the column entirely: no fill, no separator, and
                // the origin does not move.
                if (colW <= 0)
                    continue;

                // The default cell for angle 0 is colW wide and the full table height tall, placed
                // at the running origin.
                var cb = new RectangleShapeItem(origX, ti.Y, colW, ti.Height)
                {
                    Dpi = ti.Dpi,
                    UnitType = ti.UnitType,
                    FillColor = ti.Columns[i].FillColor
                };

                // At 90 degrees the cell is swapped to be Height wide and colW tall, pinned at
                // ti.X, and the cells stack downward from ti.Y.
                if (ti.RotationAngle == 90)
                {
                    tmpW = cb.Width; cb.Width = cb.Height; cb.Height = tmpW;
                    cb.X = ti.X; cb.Y = origY;
                    origY += colW;
                }
                else if (ti.RotationAngle == 180)
                {
                    // At 180 degrees the cell sits to the left of the running origin. Example: X
                    // 10, Width 50 and columns [20, 30] start origX at 60, put the first cell at
                    // 40 and the second at 10.
                    cb.X = origX - colW;
                }
                else if (ti.RotationAngle == 270)
                {
                    // At 270 degrees the cell is swapped to Height by colW and placed above the
                    // running origY; its X stays at the unchanged origX, which is ti.X.
                    tmpW = cb.Width; cb.Width = cb.Height; cb.Height = tmpW;
                    cb.Y = origY - colW;
                }

                // A separator goes on the leading edge of every drawn column whose index is above
                // 0, and only when the stroke is black with positive thickness. Subtracting half
                // the thickness centres it on the boundary. Example: a thickness of 2 at x 30
                // spans 29 to 31.
                if (i > 0 && ti.ColumnsLineVisible && ti.StrokeThickness > 0 && ti.StrokeColor == Color.Black)
                {
                    //Draw column line
                    var l = new LineShapeItem(cb.X - (ti.StrokeThickness / 2), cb.Y, ti.StrokeThickness, cb.Height)
                    {
                        Dpi = ti.Dpi,
                        UnitType = ti.UnitType,
                        StrokeColor = ti.StrokeColor,
                        StrokeThickness = ti.StrokeThickness,
                        Orientation = LineOrientation.Vertical
                    };

                    // The leading edge moves with the angle: the cell's top edge at 90, its right
                    // edge at 180 (cells advance leftward), and its bottom edge at 270 (cells
                    // advance upward).
                    if (ti.RotationAngle == 90)
                    {
                        l.X = cb.X;
                        l.Y = cb.Y - (ti.StrokeThickness / 2);
                        l.Width = cb.Width;
                        l.Height = ti.StrokeThickness;
                        l.Orientation = LineOrientation.Horizontal;
                    }
                    else if (ti.RotationAngle == 180)
                    {
                        l.X = cb.X + cb.Width - (ti.StrokeThickness / 2);
                        l.Y = cb.Y;
                        l.Width = ti.StrokeThickness;
                        l.Height = cb.Height;
                        l.Orientation = LineOrientation.Vertical;
                    }
                    else if (ti.RotationAngle == 270)
                    {
                        l.X = cb.X;
                        l.Y = cb.Y + cb.Height - (ti.StrokeThickness / 2);
                        l.Width = cb.Width;
                        l.Height = ti.StrokeThickness;
                        l.Orientation = LineOrientation.Horizontal;
                    }

                    data.AddRange(l.GetCommandBytes(pl));
                }

                // The column fill is emitted after its separator line, and only for a black fill.
                if (ti.Columns[i].FillColor == Color.Black)
                {
                    data.AddRange(cb.GetCommandBytes(pl));
                }

                
                // Advances the origin by one cell. At 180 origX moves left by the cell width; at
                // 270 origY moves up by the swapped height, colW. At 90 origX also grows, but it
                // is never read there because cb.X is pinned to ti.X and origY already advanced
                // above.
                if (ti.RotationAngle == 180)
                {
                    origX -= cb.Width;
                }
                else if (ti.RotationAngle == 270)
                {
                    origY -= cb.Height;
                }
                else
                {
                    origX += cb.Width;
                }
                
            }

            // Starting corner for the rows. At 90 the strips run right to left from X + Height. At
            // 180 they run bottom to top from Y + Height. At 270 they start at X and run
            // rightward. At 0 they run down from Y.
            origX = ti.X;
            origY = ti.Y;
            if (ti.RotationAngle == 90)
            {
                origX += ti.Height;
            }
            else if (ti.RotationAngle == 180)
            {
                origY += ti.Height;
            }

            //Print Rows
            for (var i = 0; i < rowsHeight.Length; i++)
            {
                rowH = rowsHeight[i];
                // Rows of zero or negative height are skipped with no fill, no separator and no
                // move of the origin, just as for columns.
                if (rowH <= 0)
                    continue;

                // The default row cell for angle 0 spans the full table width and is rowH tall at
                // the running origY.
                var rb = new RectangleShapeItem(ti.X, origY, ti.Width, rowH)
                {
                    Dpi = ti.Dpi,
                    UnitType = ti.UnitType,
                    FillColor = ti.Rows[i].FillColor,
                    
                };

                // At 90 degrees each row becomes a vertical strip rowH wide and Width tall, placed
                // left of origX; origX then moves to that strip's left edge for the next row.
                if (ti.RotationAngle == 90)
                {
                    rb.X = origX - rowH;
                    rb.Y = ti.Y;
                    rb.Width = rowH;
                    rb.Height = ti.Width;
                    origX = rb.X;
                }
                else if (ti.RotationAngle == 180)
                {
                    // At 180 degrees the row sits above the running origY, which is then reduced
                    // below.
                    rb.Y = origY - rowH;
                }
                else if (ti.RotationAngle == 270)
                {
                    // At 270 degrees each row is a vertical strip rowH wide, placed at origX;
                    // origX then moves to the strip's right edge.
                    rb.Width = rowH;
                    rb.Height = ti.Width;
                    rb.Y = ti.Y;
                    rb.X = origX;
                    origX = rb.X + rb.Width;
                }

                // The row separator follows the same rules as the column separator: leading edge
                // only, index above 0, black stroke and positive thickness. At angle 0 it lies on
                // the row's top edge.
                if (i > 0 && ti.RowsLineVisible && ti.StrokeThickness > 0 && ti.StrokeColor == Color.Black)
                {
                    //Draw row line
                    var l = new LineShapeItem(rb.X, rb.Y - (ti.StrokeThickness / 2), rb.Width, ti.StrokeThickness)
                    {
                        Dpi = ti.Dpi,
                        UnitType = ti.UnitType,
                        StrokeColor =ti.StrokeColor,
                        StrokeThickness = ti.StrokeThickness,
                        Orientation = LineOrientation.Horizontal
                    };

                    // The leading edge for rows depends on the angle: the strip's right edge at 90
                    // (strips advance leftward), the bottom edge at 180, and the left edge at 270.
                    if (ti.RotationAngle == 90)
                    {
                        l.X = rb.X + rb.Width - (ti.StrokeThickness / 2);
                        l.Y = rb.Y;
                        l.Width = ti.StrokeThickness;
                        l.Height = rb.Height;
                        l.Orientation = LineOrientation.Vertical;
                    }
                    else if (ti.RotationAngle == 180)
                    {
                        l.Y = rb.Y + rb.Height - (ti.StrokeThickness / 2);
                        l.Width = rb.Width;
                        l.Height = ti.StrokeThickness;
                        l.Orientation = LineOrientation.Horizontal;
                    }
                    else if (ti.RotationAngle == 270)
                    {
                        l.X = rb.X - (ti.StrokeThickness / 2);
                        l.Y = rb.Y;
                        l.Width = ti.StrokeThickness;
                        l.Height = rb.Height;
                        l.Orientation = LineOrientation.Vertical;
                    }

                    data.AddRange(l.GetCommandBytes(pl));
                }

                // The row fill is emitted after its separator line, and only for a black fill.
                if (ti.Rows[i].FillColor == Color.Black)
                {
                    data.AddRange(rb.GetCommandBytes(pl));
                }


                // origY grows for every angle except 180. At 90 and 270 the value is not read,
                // because those branches set rb.Y to ti.Y and advance origX instead.
                if (ti.RotationAngle == 180)
                {
                    origY -= rb.Height;
                }                
                else
                {
                    origY += rb.Height;
                }
            }


            // The border is emitted only for a black stroke with positive thickness.
            if (ti.StrokeColor == Color.Black && ti.StrokeThickness > 0)
            {
                // With all four sides visible, the border is one stroked rectangle that carries
                // the angle itself. Otherwise each visible side is drawn as a separate line, with
                // positions mapped by hand below.
                if (ti.BottomSideVisible && ti.TopSideVisible && ti.LeftSideVisible && ti.RightSideVisible)
                {
                    var tib = new RectangleShapeItem(ti.X, ti.Y, ti.Width, ti.Height)
                    {
                        Dpi = ti.Dpi,
                        UnitType = ti.UnitType,
                        StrokeColor = ti.StrokeColor,
                        StrokeThickness = ti.StrokeThickness,
                        RotationAngle = ti.RotationAngle
                    };

                    data.AddRange(tib.GetCommandBytes(pl));
                }
                else
                {
                    //Draw borders by pieces
                    if (ti.TopSideVisible)
                    {
                        // The top side follows the rotation clockwise: the top edge at 0, the
                        // right edge X + Height at 90, the bottom edge Y + Height at 180, and the
                        // left edge X at 270.
                        var l = new LineShapeItem(ti.X, ti.Y - (ti.StrokeThickness / 2), ti.Width, ti.StrokeThickness)
                        {
                            Dpi = ti.Dpi,
                            UnitType = ti.UnitType,
                            StrokeColor = ti.StrokeColor,
                            StrokeThickness = ti.StrokeThickness,
                            Orientation = LineOrientation.Horizontal
                        };

                        if (ti.RotationAngle == 90)
                        {
                            l.X = ti.X + ti.Height - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Width;
                            l.Orientation = LineOrientation.Vertical;
                        }
                        else if (ti.RotationAngle == 180)
                        {
                            l.Y = ti.Y + ti.Height - (ti.StrokeThickness / 2);
                            l.Width = ti.Width;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }
                        else if (ti.RotationAngle == 270)
                        {
                            l.X = ti.X - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Width;
                            l.Orientation = LineOrientation.Vertical;
                        }

                        data.AddRange(l.GetCommandBytes(pl));
                    }

                    if (ti.BottomSideVisible)
                    {
                        // The bottom side maps the other way round: the bottom edge at 0, the left
                        // edge at 90, the top edge at 180, and the right edge X + Height at 270.
                        var l = new LineShapeItem(ti.X, ti.Y + ti.Height - (ti.StrokeThickness / 2), ti.Width, ti.StrokeThickness)
                        {
                            Dpi = ti.Dpi,
                            UnitType = ti.UnitType,
                            StrokeColor = ti.StrokeColor,
                            StrokeThickness = ti.StrokeThickness,
                            Orientation = LineOrientation.Horizontal
                        };

                        if (ti.RotationAngle == 90)
                        {
                            l.X = ti.X - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Width;
                            l.Orientation = LineOrientation.Vertical;
                        }
                        else if (ti.RotationAngle == 180)
                        {
                            l.Y = ti.Y - (ti.StrokeThickness / 2);
                            l.Width = ti.Width;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }
                        else if (ti.RotationAngle == 270)
                        {
                            l.X = ti.X + ti.Height - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Width;
                            l.Orientation = LineOrientation.Vertical;
                        }

                        data.AddRange(l.GetCommandBytes(pl));
                    }

                    if (ti.LeftSideVisible)
                    {
                        // The left side is the left edge at 0, the top edge (Height long) at 90,
                        // the right edge X + Width at 180, and the bottom edge Y + Width at 270.
                        var l = new LineShapeItem(ti.X - (ti.StrokeThickness / 2), ti.Y, ti.StrokeThickness, ti.Height)
                        {
                            Dpi = ti.Dpi,
                            UnitType = ti.UnitType,
                            StrokeColor = ti.StrokeColor,
                            StrokeThickness = ti.StrokeThickness,
                            Orientation = LineOrientation.Vertical
                        };

                        if (ti.RotationAngle == 90)
                        {
                            l.X = ti.X;
                            l.Y = ti.Y - (ti.StrokeThickness / 2);
                            l.Width = ti.Height;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }
                        else if (ti.RotationAngle == 180)
                        {
                            l.X = ti.X + ti.Width - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Height;
                            l.Orientation = LineOrientation.Vertical;
                        }
                        else if (ti.RotationAngle == 270)
                        {
                            l.X = ti.X;
                            l.Y = ti.Y + ti.Width - (ti.StrokeThickness / 2);
                            l.Width = ti.Height;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }

                        data.AddRange(l.GetCommandBytes(pl));
                    }

                    if (ti.RightSideVisible)
                    {
                        // The right side is the right edge at 0, the bottom edge Y + Width at 90,
                        // the left edge at 180, and the top edge at 270.
                        var l = new LineShapeItem(ti.X + ti.Width - (ti.StrokeThickness / 2), ti.Y, ti.StrokeThickness, ti.Height)
                        {
                            Dpi = ti.Dpi,
                            UnitType = ti.UnitType,
                            StrokeColor = ti.StrokeColor,
                            StrokeThickness = ti.StrokeThickness,
                            Orientation = LineOrientation.Vertical
                        };

                        if (ti.RotationAngle == 90)
                        {
                            l.X = ti.X;
                            l.Y = ti.Y + ti.Width - (ti.StrokeThickness / 2);
                            l.Width = ti.Height;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }
                        else if (ti.RotationAngle == 180)
                        {
                            l.X = ti.X - (ti.StrokeThickness / 2);
                            l.Y = ti.Y;
                            l.Width = ti.StrokeThickness;
                            l.Height = ti.Height;
                            l.Orientation = LineOrientation.Vertical;
                        }
                        else if (ti.RotationAngle == 270)
                        {
                            l.X = ti.X;
                            l.Y = ti.Y - (ti.StrokeThickness / 2);
                            l.Width = ti.Height;
                            l.Height = ti.StrokeThickness;
                            l.Orientation = LineOrientation.Horizontal;
                        }

                        data.AddRange(l.GetCommandBytes(pl));
                    }
                }
            }

            // The result is the concatenation in emission order. A table with no black fills and
            // no black positive stroke returns an empty array.
            return data.ToArray();
        }

        /// <summary>
        /// Gets the ZPL commands for Table shape item. 
        /// </summary>
        /// <returns>
        /// Bytes containing the shape item commands.
        /// </returns>
        internal override byte[] GetZplCommands()
        {
            // Both the vector path and the bitmap path for ZPL are chosen in GetZplBytes.
            return GetZplBytes();
        }



        byte[] GetZplBytes()
        {
            // The native vector path needs all five conditions: a multiple of 90, no corner
            // radius, no caching, not printing as a graphic, and a solid stroke. Failing any one
            // of them sends the item through the bitmap branches below.
            if (RotationAngle % 90 == 0 && CornerRadius.IsEmpty() && !UseCache && !PrintAsGraphic && StrokeStyle == StrokeStyle.Solid)
            {
                //Table SHAPE is an array of boxes (b) of 1 pt + N vertical lines (v) and N horizontal lines (h)

                return GetTableBoxEquivalentIfPossible(ProgrammingLanguage.ZPL);
            }
            else
            {
                // The random id is stored on the item, so later calls reuse it and take the recall
                // branch.
                if (UseCache && string.IsNullOrEmpty(CacheItemId))
                {
                    CacheItemId = UnitConversion.RandomString();
                }

                // Whether the id is empty is the only test here. An item that already has a
                // CacheItemId takes the recall branch even when UseCache is false.
                if (string.IsNullOrEmpty(CacheItemId))
                {
                    //create ^GFA
                    SKBitmap itm = null;
                    SKBitmap b = null;

                    try
                    {
                        itm = RenderBitmap();
                        b = null;

                        // The size is measured on the unrotated bitmap and converted to the item's
                        // units; it feeds ComputeTopBounds when the label is rotated.
                        var width = UnitConversion.DotsToUnit(itm.Width, UnitType, Dpi);
                        var height = UnitConversion.DotsToUnit(itm.Height, UnitType, Dpi);

                        if (Rotation != RotationType.None)
                        {
                            // The bitmap is rotated by the label-level rotation and the unrotated
                            // source is disposed. After this only the rotated copy b is encoded.
                            if (Rotation == RotationType.Rotate90)
                            {
                                b = BitmapEncoder.RotateSKBitmap(ref itm, 90d);
                            }
                            else if (Rotation == RotationType.Rotate180)
                            {
                                b = BitmapEncoder.RotateSKBitmap(ref itm, 180d);
                            }
                            else if (Rotation == RotationType.Rotate270)
                            {
                                b = BitmapEncoder.RotateSKBitmap(ref itm, 270d);
                            }

                            itm.Dispose();
                        }

                        int totalBytes = 0;
                        int bytesPerRow = 0;
                        byte[] zplForCachedBitmap = null;

                        if (b != null)
                        {
                            zplForCachedBitmap = BitmapEncoder.ToSKBitmapByteStringAsGFA(ref b, out totalBytes, out bytesPerRow, false);
                            b.Dispose();
                        }
                        else
                        {
                            zplForCachedBitmap = BitmapEncoder.ToSKBitmapByteStringAsGFA(ref itm, out totalBytes, out bytesPerRow, false);
                            itm.Dispose();
                        }

                        var cmds = new List<byte>();


                        // X and Y are overwritten only while the base commands are generated, so
                        // the position prefix reflects the rotated-label placement. They are
                        // restored right after, and base.GetZplCommands must stay between the
                        // overwrite and the restore.
                        if (Rotation != RotationType.None)
                        {
                            var tp = new Point2D(X, Y);
                            var translationToReturn = PlacementCalculator.ComputeTopBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, width, height);
                            X = translationToReturn.X;
                            Y = translationToReturn.Y;
                            cmds.AddRange(base.GetZplCommands());
                            X = tp.X;
                            Y = tp.Y;
                        }
                        else
                        {
                            cmds.AddRange(base.GetZplCommands());
                        }


                        //^GFa,compression type,binary byte count,data-field length,graphic field and bitmap data
                        cmds.AddRange(Encoding.UTF8.GetBytes("^GFA," + totalBytes.ToString() + "," + totalBytes.ToString() + "," + bytesPerRow.ToString() + ","));
                        cmds.AddRange(zplForCachedBitmap);
                        cmds.AddRange(Encoding.UTF8.GetBytes("^FS"));
                        return cmds.ToArray();
                    }
                    catch (Exception)
                    {
                        // Failures, including an invisible item whose RenderBitmap returns null so
                        // that itm.Width throws, end here. Any bitmaps are disposed and the method
                        // returns null instead of command bytes.
                        if (itm != null)
                            itm.Dispose();
                        if (b != null) 
                            b.Dispose();

                        return null;
                    }

                }
                else
                {
                    //The item is cached
                    var cmds = new List<byte>();

                    if (Rotation != RotationType.None)
                    {
                        var tp = new Point2D(X, Y);
                        //The actual width is the one of the bitmap hight bacause the object was rotated
                        //An so the width with the bitmap height
                        double itemWidth = Width;
                        double itemHeight = Height;
                        // A zero Width or Height falls back to the defaults before the 90/270
                        // swap. Example: Width 0, Height 20 at angle 90 gives itemWidth 20 and
                        // itemHeight DefaultWidth.
                        if (itemWidth == 0)
                            itemWidth = DefaultWidth;
                        if (itemHeight == 0)
                            itemHeight = DefaultHeight;
                        if (RotationAngle == 90 || RotationAngle == 270)
                        {
                            double temp = itemWidth;
                            itemWidth = itemHeight;
                            itemHeight = temp;
                        }
                        var translationToReturn = PlacementCalculator.ComputeTopBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, itemWidth, itemHeight);
                        X = translationToReturn.X;
                        Y = translationToReturn.Y;
                        cmds.AddRange(base.GetZplCommands());
                        X = tp.X;
                        Y = tp.Y;
                    }
                    else
                    {
                        cmds.AddRange(base.GetZplCommands());
                    }

                    // The stored graphic is referenced by CachedGraphicIdPrefix and CacheItemId
                    // joined with an underscore.
                    var idItem = $"{CachedGraphicIdPrefix}_{CacheItemId}";
                    var cmd = new StringBuilder("^IM");
                    cmd.Append(idItem);
                    cmd.Append(',');
                    cmd.Append('1');
                    cmd.Append(',');
                    cmd.Append('1');
                    cmd.Append("^FS");

                    cmds.AddRange(Encoding.UTF8.GetBytes(cmd.ToString()));
                    return cmds.ToArray();
                }

            }
        }

        /// <summary>
        /// Gets the EPL commands for Table shape item. 
        /// </summary>
        /// <returns>
        /// Bytes containing the shape item commands.
        /// </returns>
        internal override byte[] GetEplCommands()
        {
            // Both the vector path and the bitmap path for EPL are chosen in GetEplBytes.
            return GetEplBytes();
        }

        byte[] GetEplBytes()
        {
            // The vector-path conditions match the ZPL and Fingerprint generators exactly.
            if (RotationAngle % 90 == 0 && CornerRadius.IsEmpty() && !UseCache && !PrintAsGraphic && StrokeStyle == StrokeStyle.Solid)
            {
                //Table SHAPE is an array of boxes (b) of 1 pt + N vertical lines (v) and N horizontal lines (h)                
                return GetTableBoxEquivalentIfPossible(ProgrammingLanguage.EPL);
            }
            else
            {
                if (UseCache && string.IsNullOrEmpty(CacheItemId))
                {
                    CacheItemId = UnitConversion.RandomString();
                }

                // The non-empty id is tested first here, the reverse of the ZPL method, but the
                // outcome is the same: an id means recall, no id means inline.
                if (!string.IsNullOrEmpty(CacheItemId))
                {
                    //cache item
                    var b1 = new StringBuilder("GG");
                    
                    if (Rotation != RotationType.None)
                    {
                        var tp = new Point2D(X, Y);
                        //The actual width is the one of the bitmap hight bacause the object was rotated
                        //An so the width with the bitmap height
                        double itemWidth = Width;
                        double itemHeight = Height;

                        if (itemWidth == 0)
                            itemWidth = DefaultWidth;
                        if (itemHeight == 0)
                            itemHeight = DefaultHeight;
                        if (RotationAngle == 90 || RotationAngle == 270)
                        {
                            double temp = itemWidth;
                            itemWidth = itemHeight;
                            itemHeight = temp;
                        }
                        var translationToReturn = PlacementCalculator.ComputeTopBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, itemWidth, itemHeight);
                        X = translationToReturn.X;
                        Y = translationToReturn.Y;
                        b1.Append(Encoding.UTF8.GetString(base.GetEplCommands()));
                        X = tp.X;
                        Y = tp.Y;
                    }
                    else
                    {
                        b1.Append(Encoding.UTF8.GetString(base.GetEplCommands()));
                    }

                    
                    b1.Append(',');
                    b1.Append('\"');     //the "id" itself must be surrounded by double quotes
                    b1.Append(CacheItemId.Replace(CachedGraphicIdPrefix, string.Empty));
                    b1.Append('\"');     //the "id" itself must be surrounded by double quotes
                    b1.Append('\n');
                    return Encoding.UTF8.GetBytes(b1.ToString());

                }
                else
                {
                    SKBitmap resBmp = null;
                    SKBitmap skb = null;
                    try
                    {
                        resBmp = RenderBitmap();
                        skb = null;

                        // The size is measured before rotation, in the item's units, for
                        // ComputeTopBounds.
                        var width = UnitConversion.DotsToUnit(resBmp.Width, UnitType, Dpi);
                        var height = UnitConversion.DotsToUnit(resBmp.Height, UnitType, Dpi);

                        if (Rotation != RotationType.None)
                        {
                            if (Rotation == RotationType.Rotate90)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 90d);
                            }
                            else if (Rotation == RotationType.Rotate180)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 180d);
                            }
                            else if (Rotation == RotationType.Rotate270)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 270d);
                            }

                            resBmp.Dispose();
                        }

                        int rows = 0;
                        int bytesPerRow = 0;
                        byte[] bm = null;

                        if (skb != null)
                        {
                            bm = BitmapEncoder.ToSKBitmapByteArrayAsGF(ref skb, out rows, out bytesPerRow, false);
                            skb.Dispose();
                        }
                        else
                        {
                            bm = BitmapEncoder.ToSKBitmapByteArrayAsGF(ref resBmp, out rows, out bytesPerRow, false);
                            resBmp.Dispose();
                        }

                        var cmds = new List<byte>();
                        // EPL GW direct graphic write: the position from the base commands, then
                        // bytes per row, then the row count, then the raw bitmap bytes.
                        cmds.AddRange(Encoding.UTF8.GetBytes("GW"));
                        if (Rotation != RotationType.None)
                        {
                            var tp = new Point2D(X, Y);
                            var translationToReturn = PlacementCalculator.ComputeTopBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, width, height);
                            X = translationToReturn.X;
                            Y = translationToReturn.Y;
                            cmds.AddRange(base.GetEplCommands());
                            X = tp.X;
                            Y = tp.Y;
                        }
                        else
                        {
                            cmds.AddRange(base.GetEplCommands());
                        }

                        cmds.AddRange(Encoding.UTF8.GetBytes("," + bytesPerRow.ToString() + "," + rows.ToString() + ","));
                        cmds.AddRange(bm);
                        // A line feed byte ends the GW command after the binary data.
                        cmds.Add(0x0A);
                        return cmds.ToArray();
                    }
                    catch (Exception)
                    {
                        // Any failure, including a null bitmap from an invisible item, disposes
                        // what exists and returns null.
                        if (resBmp != null)
                            resBmp.Dispose();
                        if (skb != null)
                            skb.Dispose();

                        return null;
                    }

                }
            }
        }


        /// <summary>
        /// Gets the Fingerprint commands for Table shape item. 
        /// </summary>
        /// <returns>
        /// Bytes containing the shape item commands.
        /// </returns>
        internal override byte[] FingerPrintCommandBytes()
        {
            // Both the vector path and the bitmap path for Fingerprint are chosen in
            // GetFingerPrintBytes.
            return GetFingerPrintBytes();
        }

        byte[] GetFingerPrintBytes()
        {
            if (RotationAngle % 90 == 0 && 
                CornerRadius.IsEmpty() && !UseCache && !PrintAsGraphic && StrokeStyle == StrokeStyle.Solid)
            {
                //Table SHAPE is an array of boxes (b) of 1 pt + N vertical lines (v) and N horizontal lines (h)                
                return GetTableBoxEquivalentIfPossible(ProgrammingLanguage.Fingerprint);
            }
            else
            {
                if (UseCache && string.IsNullOrEmpty(CacheItemId))
                {
                    CacheItemId = UnitConversion.RandomString();
                }

                // Unlike the ZPL and EPL recall branches, this one runs ComputeTopBounds and
                // overwrites X and Y even when Rotation is None.
                if (!string.IsNullOrEmpty(CacheItemId))
                {
                    //cache item
                    var f = new StringBuilder();

                    var tp = new Point2D(X, Y);
                    //The actual width is the one of the bitmap hight bacause the object was rotated
                    //An so the width with the bitmap height
                    double itemWidth = Width;
                    double itemHeight = Height;
                    if (itemWidth == 0)
                        itemWidth = DefaultWidth;
                    if (itemHeight == 0)
                        itemHeight = DefaultHeight;
                    if (RotationAngle == 90 || RotationAngle == 270)
                    {
                        double temp = itemWidth;
                        itemWidth = itemHeight;
                        itemHeight = temp;
                    }
                    var translationToReturn = PlacementCalculator.ComputeTopBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, itemWidth, itemHeight);
                    X = translationToReturn.X;
                    Y = translationToReturn.Y;
                    // The recall command is assembled as literal text around the base placement
                    // bytes and the id with the prefix removed.
                    f.Append("1:1:");
                    f.Append(Encoding.UTF8.GetString(base.FingerPrintCommandBytes()));
                    X = tp.X;
                    Y = tp.Y;
                    
                    f.Append(':');
                    f.Append("GG");
                    f.Append(CacheItemId.Replace(CachedGraphicIdPrefix, string.Empty));
                    f.Append("^XGSYSLOGO,1,1");
                    f.Append(':');
                    return Encoding.UTF8.GetBytes(f.ToString());
                }
                else
                {
                    SKBitmap resBmp = null;
                    SKBitmap skb = null;
                    try
                    {
                        resBmp = RenderBitmap();
                        skb = null;

                        var width = UnitConversion.DotsToUnit(resBmp.Width, UnitType, Dpi);
                        var height = UnitConversion.DotsToUnit(resBmp.Height, UnitType, Dpi);

                        if (Rotation != RotationType.None)
                        {
                            if (Rotation == RotationType.Rotate90)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 90d);
                            }
                            else if (Rotation == RotationType.Rotate180)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 180d);
                            }
                            else if (Rotation == RotationType.Rotate270)
                            {
                                skb = BitmapEncoder.RotateSKBitmap(ref resBmp, 270d);
                            }

                            resBmp.Dispose();
                        }

                        byte[] bm = null;
                        if (skb != null)
                        {
                            bm = BitmapEncoder.ToSKBitmapByteStringForFingerPrint(ref skb);
                            skb.Dispose();
                        }
                        else
                        {
                            bm = BitmapEncoder.ToSKBitmapByteStringForFingerPrint(ref resBmp);
                            resBmp.Dispose();
                        }

                        var cmds = new List<byte>();
                        var tp = new Point2D(X, Y);
                        // Fingerprint uses ComputeLeftBounds rather than ComputeTopBounds, and
                        // applies it whatever the label rotation.
                        var translationToReturn = PlacementCalculator.ComputeLeftBounds(LabelWidth, LabelHeight, (byte)Rotation, X, Y, width, height);
                        X = translationToReturn.X;
                        Y = translationToReturn.Y;
                        cmds.AddRange(base.FingerPrintCommandBytes());
                        X = tp.X;
                        Y = tp.Y;

                        cmds.AddRange(Encoding.UTF8.GetBytes("GG"));
                        // The inline graphic is written as GG, its byte length in decimal, a
                        // colon, the encoded bytes and a closing colon.
                        cmds.AddRange(Encoding.UTF8.GetBytes(bm.Length.ToString()));
                        cmds.AddRange(Encoding.UTF8.GetBytes(":"));
                        cmds.AddRange(bm);
                        cmds.AddRange(Encoding.UTF8.GetBytes(":"));
                        return cmds.ToArray();
                    }
                    catch (Exception)
                    {
                        // Failures dispose any bitmaps and return null, as in the other
                        // generators.
                        if (resBmp != null)
                            resBmp.Dispose();
                        if (skb != null)
                            skb.Dispose();

                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Builtin Raster commands for Table shape item. 
        /// </summary>
        /// <returns>
        /// Bytes containing the shape item commands.
        /// </returns>
        internal override byte[] BuiltinRasterCommandBytes()
        {
            // No built-in raster command bytes are produced for a table; this always returns null.
            return null;
        }

        /// <summary>
        /// Writes the Table shape item commands to xml using specified xml writer.
        /// </summary>
        /// <param name="writer"></param>
        internal override void WriteToXml(XmlWriter writer)
        {
            // Writes one element named by XmlElementName, with base attributes first, then only
            // the non-default table attributes, then optional Columns and Rows child elements.
            writer.WriteStartElement(XmlElementName());

            //Write base items xml attributes in a new/common method 
            WriteBaseItemAttributesToXml(writer);

            // Defaults are omitted: an angle of 0, an empty corner radius, and every flag that is
            // true. A reader that finds no attribute must therefore fall back to these defaults.
            if (RotationAngle != 0)
                writer.WriteAttributeString("RotationAngle", RotationAngle.ToString());

            if (!CornerRadius.IsEmpty())
                writer.WriteAttributeString("CornerRadius", CornerRadius.GetAsString());

            if (!ColumnsLineVisible)
                writer.WriteAttributeString("ColumnsLineVisible", ColumnsLineVisible.ToString());

            if (!RowsLineVisible)
                writer.WriteAttributeString("RowsLineVisible", RowsLineVisible.ToString());

            if (!RightSideVisible)
                writer.WriteAttributeString("RightSideVisible", RightSideVisible.ToString());

            if (!LeftSideVisible)
                writer.WriteAttributeString("LeftSideVisible", LeftSideVisible.ToString());

            if (!TopSideVisible)
                writer.WriteAttributeString("TopSideVisible", TopSideVisible.ToString());

            if (!BottomSideVisible)
                writer.WriteAttributeString("BottomSideVisible", BottomSideVisible.ToString());

            // The Columns wrapper is written only when there is at least one column, and each
            // column writes its own element inside it.
            if (Columns.Count > 0)
            {
                writer.WriteStartElement("Columns");
                foreach (var c in Columns) c.WriteToXml(writer);
                writer.WriteEndElement();
            }

            // The Rows wrapper is written only when there is at least one row.
            if (Rows.Count > 0)
            {
                writer.WriteStartElement("Rows");
                foreach (var r in Rows) r.WriteToXml(writer);
                writer.WriteEndElement();
            }


            writer.WriteEndElement();
        }


        /// <summary>
        /// Reads the item properties from a xml reader.
        /// </summary>
        /// <param name="reader"></param>       
        internal override void ReadFromXml(XmlReader reader)
        {
            // Reads forward from the current node until the end element of this item. Table
            // attributes come from this item's start element; TableColumn and TableRow elements
            // anywhere inside are appended in document order.
            try
            {
                // Clearing first makes reading into an existing item replace its columns and rows
                // instead of appending to them; each Clear raises a notification.
                Columns.Clear();
                Rows.Clear();

                do
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string name = reader.Name;

                        if (name == XmlElementName())
                        {
                            ReadBaseItemAttributesFromXml(reader);
                            // Missing attributes leave the current values, so only a fresh item is
                            // guaranteed to end up with the defaults that WriteToXml omitted.
                            if (reader.MoveToAttribute("CornerRadius" ))
                                _rectCornerRadius.Assign(reader.Value);

                            // The angle is parsed with invariant culture and goes through the
                            // setter, which normalises it. The booleans use bool.Parse, which
                            // accepts the "False" text that WriteToXml produces.
                            if (reader.MoveToAttribute("RotationAngle")) RotationAngle = int.Parse(reader.Value, CultureInfo.InvariantCulture);
                            if (reader.MoveToAttribute("ColumnsLineVisible")) ColumnsLineVisible = bool.Parse(reader.Value);
                            if (reader.MoveToAttribute("RowsLineVisible")) RowsLineVisible = bool.Parse(reader.Value);
                            if (reader.MoveToAttribute("RightSideVisible")) RightSideVisible = bool.Parse(reader.Value);
                            if (reader.MoveToAttribute("LeftSideVisible")) LeftSideVisible = bool.Parse(reader.Value);
                            if (reader.MoveToAttribute("TopSideVisible")) TopSideVisible = bool.Parse(reader.Value);
                            if (reader.MoveToAttribute("BottomSideVisible")) BottomSideVisible = bool.Parse(reader.Value);

                        }
                        else if (name == "TableColumn")
                        {
                            // Each child reads its own content from the reader. The Columns and
                            // Rows wrapper elements match no branch and are simply passed over.
                            var c = new TableColumn();
                            c.ReadFromXml(reader);
                            Columns.Add(c);
                        }
                        else if (name == "TableRow")
                        {
                            var r = new TableRow();
                            r.ReadFromXml(reader);
                            Rows.Add(r);
                        }
                        
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // Only this item's own end element stops the loop; end elements such as
                        // Columns or Rows are skipped.
                        if (reader.Name == XmlElementName())
                        {
                            break;
                        }
                    }
                }
                while (reader.Read());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes a copy of the shape item instance.
        /// </summary>
        /// <returns>A copy of the ShapeItem instance.</returns>
        public override Item Clone()
        {
            // Builds a new item through its public setters, so normalisation and notifications
            // apply on the copy. Columns and rows are cloned one by one, so the copy shares no
            // TableColumn or TableRow with the source.
            var i = new TableShapeItem();
            //Base props
            i.Name = Name;
            i.X = X;
            i.Y = Y;
            i.UnitType = UnitType;
            i.Dpi = Dpi;
            i.DataField = DataField;
            i.DataFieldFormatString = DataFieldFormatString;
            i.CacheItemId = CacheItemId;
            i.UseCache = UseCache;
            i.LastCachedGraphicRenderSize = LastCachedGraphicRenderSize;
            i.LastCachedGraphicRenderDpi = LastCachedGraphicRenderDpi;
            i.PrintAsGraphic = PrintAsGraphic;
            i.Comments = Comments;
            i.Tag = Tag;

            //ShapeItem Props.
            i.Height = Height;
            i.Width = Width;
            i.FillColor = FillColor;
            i.StrokeColor = StrokeColor;
            i.StrokeThickness = StrokeThickness;
            i.StrokeStyle = StrokeStyle;
            i.StrokeStylePattern = StrokeStylePattern;
            // Goes through the CornerRadius setter, which copies the four corners into the clone's
            // own instance rather than sharing this item's object.
            i.CornerRadius = CornerRadius;
            //TableItem Props
            i.RotationAngle = RotationAngle;
            // The columns must be cloned individually; adding the source objects would let edits
            // on one table change the other.
            foreach (var col in Columns)
            {
                i.Columns.Add(col.Clone() as TableColumn);
            }
            foreach (var row in Rows)
            {
                i.Rows.Add(row.Clone() as TableRow);
            }
            i.ColumnsLineVisible = ColumnsLineVisible;
            i.RowsLineVisible = RowsLineVisible;
            i.RightSideVisible = RightSideVisible;
            i.LeftSideVisible = LeftSideVisible;
            i.TopSideVisible = TopSideVisible;
            i.BottomSideVisible = BottomSideVisible;

            //Custom Props
            i.Locked = Locked;
            i.Editable = Editable;
            i.FillColorHex = FillColorHex;
            i.StrokeColorHex = StrokeColorHex;
            i.Expression = Expression;
            i.Visible = Visible;
            i.GroupName = GroupName;
            i.Resizable = Resizable;

            return i;
        }


        /// <summary>
        /// Updates the current instance of the shape item with properties from another instance. 
        /// </summary>
        /// <param name="item"></param>
        public override void UpdateFrom(Item item)
        {
            // Copies straight into backing fields, so setter normalisation and per-property
            // notifications are bypassed. The exceptions are the collection Clear and Add calls,
            // which still raise "Columns" and "Rows". Unlike Clone, it does not copy
            // LastCachedGraphicRenderSize or LastCachedGraphicRenderDpi.
            if (item is TableShapeItem)
            {
                //Base props
                _name = item.Name;
                _x = item.X;
                _y = item.Y;
                _unitType = item.UnitType;
                _dpi = item.Dpi;
                _dataField = item.DataField;
                _dataFieldFormatString = item.DataFieldFormatString;
                _useCache = item.UseCache;
                _cacheItemId = item.CacheItemId;
                _printAsGraphic = item.PrintAsGraphic;
                _comments = item.Comments;
                _tag = item.Tag;
                _expression = item.Expression;
                //ShapeItem Props.
                _height = ((ShapeItem)item).Height;
                _width = ((ShapeItem)item).Width;
                _fillColor = ((ShapeItem)item).FillColor;
                _strokeColor = ((ShapeItem)item).StrokeColor;
                _strokeThickness = ((ShapeItem)item).StrokeThickness;
                _strokeStyle = ((ShapeItem)item).StrokeStyle;
                _strokeStylePattern = ((ShapeItem)item).StrokeStylePattern;
                // Corners are passed in the order TopLeft, TopRight, BottomRight, BottomLeft, the
                // same constructor order ConvertToUnit uses.
                _rectCornerRadius = new RectangleCornerRadius(((TableShapeItem)item).CornerRadius.TopLeft, ((TableShapeItem)item).CornerRadius.TopRight, ((TableShapeItem)item).CornerRadius.BottomRight, ((TableShapeItem)item).CornerRadius.BottomLeft);
                //TableItem Props
                _rotationAngle = ((TableShapeItem)item).RotationAngle;
                _locked = item.Locked;
                _editable = item.Editable;
                _fillColorHex = ((TableShapeItem)item).FillColorHex;
                _strokeColorHex = ((TableShapeItem)item).StrokeColorHex;
                // Columns and rows are cleared and refilled with clones of the source's entries,
                // so the two tables never share row or column objects.
                _columns.Clear();
                foreach (var col in ((TableShapeItem)item).Columns)
                {
                    _columns.Add(col.Clone() as TableColumn);
                }
                _rows.Clear();
                foreach (var row in ((TableShapeItem)item).Rows)
                {
                    _rows.Add(row.Clone() as TableRow);
                }
                _columnsLineVisible = ((TableShapeItem)item).ColumnsLineVisible;
                _rowsLineVisible = ((TableShapeItem)item).RowsLineVisible;
                _rightSideVisible = ((TableShapeItem)item).RightSideVisible;
                _leftSideVisible = ((TableShapeItem)item).LeftSideVisible;
                _topSideVisible = ((TableShapeItem)item).TopSideVisible;
                _bottomSideVisible = ((TableShapeItem)item).BottomSideVisible;

                //Custom Props
                _visible = item.Visible;
                _groupName = item.GroupName;
                _resizable = item.Resizable;      

                return;
            }

            // Any item other than a TableShapeItem is rejected with a localised message followed
            // by this item's element name.
            throw new ArgumentException(ThermalLabel.I18N.GetResourceString("SameItemTypeAssigmentError") + XmlElementName());
        }

        /// <summary>
        /// After the base conversion, each corner radius is run through ConvertUnits from UnitType
        /// to unit at the item's Dpi. It is rounded with RoundToDigits and assigned through the
        /// CornerRadius setter, which copies the values into the existing instance.
        /// </summary>
        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            base.ConvertToUnit(unit, numOfFractionalDigits);

            CornerRadius = new RectangleCornerRadius(
                MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.TopLeft, unit, Dpi), numOfFractionalDigits),
                MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.TopRight, unit, Dpi), numOfFractionalDigits),
                MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.BottomRight, unit, Dpi), numOfFractionalDigits),
                MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(UnitType, CornerRadius.BottomLeft, unit, Dpi), numOfFractionalDigits));
        }


        internal override SKBitmap RenderBitmap()
        {
            // An invisible item yields no bitmap. The command generators reach this through their
            // catch blocks and return null.
            if (!Visible) return null;

            var b = TableShapeRenderer.RenderTableShape(this, null);

            // A null result counts as an error only when the renderer has recorded LastError;
            // otherwise null is returned to the caller unchanged.
            if (b == null && !string.IsNullOrEmpty(TableShapeRenderer.LastError)) throw new Exception(ThermalLabel.I18N.GetResourceString("RenderToImageFail") + TableShapeRenderer.LastError);

            return b;
        }

        internal override void DrawTo(SKCanvas skcanvas)
        {
            // Drawing is skipped entirely for a null canvas or an invisible item; otherwise the
            // renderer paints directly onto the given canvas.
            if (skcanvas == null || !Visible)
                return;

            TableShapeRenderer.RenderTableShape(this, skcanvas);
        }
    }
}
