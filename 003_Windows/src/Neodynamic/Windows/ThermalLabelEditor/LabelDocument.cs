/*
 * Holds the editor's settings for one label design: its size and unit, margins, media gaps and
 * marks, print options, sheet layout, duplex flag, shape and pages. The Width, Height and Margin
 * setters check the size against the margin before storing, so a rejected value throws and leaves
 * the old one in place. UpdateFrom copies every setting from another document, checking size and
 * margin together before writing them. Pages keeps its own page objects rather than the caller's.
 */
using System;
using System.Drawing.Design;
using System.Collections.ObjectModel;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.ThermalLabelEditor {
	public class LabelDocument {

		#region Private Members

		private double _gapLength = 0;
		private double _markLength = 0;
		private double _offsetLength = 0;
		private double _labelsHorizontalGapLength = 0;

		private bool _isContinuous = false;
		private bool _printMirror = false;
		private bool _cutAfterPrinting = false;

		private double _sheetLabelsWidth = 0;
		private double _sheetLabelsHeight = 0;
		private int _sheetLabelsCount = 0;

		private string _designBackgroundImage = null;

		private UnitType _unitType = UnitType.Inch;
		private double _width = 4;
		private double _height = 4;

		private int _numOfFractionalDigits = 4;
		private int _labelsPerRow = 1;

		private string _printSpeed = String.Empty;

		private double _darkness = -1000;  //default value

		private FrameThickness _sheetLabelsMargin = new FrameThickness();
		private FrameThickness _margin = new FrameThickness();

		/// <summary>
		/// Stays null until Pages is assigned.
		/// </summary>
		private Collection<ThermalLabelPage> _pages;

		private bool _isDuplexDesign;

		private LabelShape _shape ;
		
		private bool _useDefaultMediaType; 			

		private string _dataFieldsReplicates = String.Empty;

		#endregion

		#region Constructor

		public LabelDocument() {
		}

		#endregion

		#region Public Properties

		public UnitType UnitType {
			get { return _unitType;	}
			set { if (_unitType != value) _unitType = value; }
		}


		/// <summary>
		/// Checks the new width against the current height and margin before storing it. For
		/// example, with left and right margins of 1 each, setting 1.5 throws because 2 &gt; 1.5,
		/// and the width stays unchanged.
		/// </summary>
		public double Width {
			get { return _width; }
			set {
				ValidateMargin(value, _height, _margin);
				if (_width != value) _width = value; 
			}
		}


		/// <summary>
		/// Checks the new height against the current top plus bottom margin in the same way before
		/// storing it.
		/// </summary>
		public double Height {
			get { return _height; }
			set {
				ValidateMargin(_width, value, _margin);
				if (_height != value) _height = value;
			}
		}

		public int NumOfFractionalDigits {
			get { return _numOfFractionalDigits; }
			set { _numOfFractionalDigits = value; }
		}

		public double GapLength {
			get { return _gapLength; }
			set { _gapLength = value; }
		}

		public double MarkLength {
			get { return _markLength; }
			set { _markLength = value; }
		}

		public double OffsetLength {
			get { return _offsetLength; }
			set { _offsetLength = value; }
		}

		/// <summary>
		/// Zero and negative values become 1, so 0 or -3 both store 1.
		/// </summary>
		public int LabelsPerRow {
			get { return _labelsPerRow; }
			set { 
				if (value <= 0)
					_labelsPerRow = 1;
				else
					_labelsPerRow = value; 
			}
		}

		public double LabelsHorizontalGapLength {
			get { return _labelsHorizontalGapLength; }
			set { _labelsHorizontalGapLength = value; }
		}


		public bool IsContinuous {
			get { return _isContinuous; }
			set { _isContinuous = value; }
		}

		public bool PrintMirror {
			get { return _printMirror; }
			set { _printMirror = value; }
		}

		public string PrintSpeed {
			get { return _printSpeed; }
			set { _printSpeed = value; }
		}

		public bool CutAfterPrinting {
			get { return _cutAfterPrinting; }
			set { _cutAfterPrinting = value; }
		}


		public double Darkness {
			get { return _darkness; }
			set { _darkness = value; }
		}

		public double SheetLabelsWidth {
			get { return _sheetLabelsWidth; }
			set { _sheetLabelsWidth = value; }
		}

		public double SheetLabelsHeight {
			get { return _sheetLabelsHeight; }
			set { _sheetLabelsHeight = value; }
		}

		public int SheetLabelsCount {
			get { return _sheetLabelsCount; }
			set { _sheetLabelsCount = value; }
		}

		public FrameThickness SheetLabelsMargin {
			get { return _sheetLabelsMargin; }
			set { _sheetLabelsMargin = value; }
		}


		public FrameThickness Margin {
			get { return _margin; }
			// Checks the new margin against the current width and height, so a margin too large
			// for the label throws before it is stored.
			set { ValidateMargin(_width, _height, value); _margin = value; }
		}


		public string DesignBackgroundImage {
			get { return _designBackgroundImage; }
			set { _designBackgroundImage = value; }
		}


		/// <summary>
		/// While unset, each call returns a new empty collection, so pages added to that result are
		/// not kept.
		/// </summary>
		public Collection<ThermalLabelPage> Pages {
			get {
				if (_pages != null)
					return _pages;
				else
					return new Collection<ThermalLabelPage>();
			}
			// Builds a new collection, even for null, and copies only X, Y, Width and Height of
			// each page. Later changes to the caller's pages do not reach this document, and every
			// other page property keeps its default.
			set {
				_pages = new Collection<ThermalLabelPage>() ;
				if (value != null) {
					foreach (ThermalLabelPage page in value)
						_pages.Add(new ThermalLabelPage() {
                            X = page.X,
                            Y = page.Y,
                            Width = page.Width,
                            Height = page.Height
						});
				}
			}
		}

		public bool IsDuplexDesign {
			get { return _isDuplexDesign; }
			set { _isDuplexDesign = value; }
		}


        public LabelShape Shape {
			get { return _shape; }
			set { _shape = value; }
		}

        public bool UseDefaultMediaType {
			get { return _useDefaultMediaType; }
			set { _useDefaultMediaType = value; }
        }

		public string DataFieldReplicates {
			get { return _dataFieldsReplicates; }
			set { _dataFieldsReplicates = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Copies every setting from doc; a null doc leaves this document unchanged. The new Width
		/// and Height are checked against the new Margin before the three are stored.
		/// </summary>
		public void UpdateFrom(LabelDocument doc) {
			if (doc != null) {

                CutAfterPrinting = doc.CutAfterPrinting;
                Darkness = doc.Darkness;
                GapLength = doc.GapLength;
                // Throws, before the size is copied, when the new size cannot hold the new margin.
                ValidateMargin(doc.Width, doc.Height, doc.Margin);
                // These fields are written directly rather than through the setters. The setters
                // would check the new width against the old margin, so a valid pair of width 1.5
                // and margin 0, replacing margins of 1 and 1, would throw.
                _width = doc.Width;
                _height = doc.Height;
                _margin = doc.Margin;
				IsContinuous = doc.IsContinuous;
				LabelsHorizontalGapLength = doc.LabelsHorizontalGapLength ;
                LabelsPerRow = doc.LabelsPerRow;
				MarkLength = doc.MarkLength;
				NumOfFractionalDigits = doc.NumOfFractionalDigits;
				OffsetLength = doc.OffsetLength;
                PrintMirror = doc.PrintMirror;
                PrintSpeed = doc.PrintSpeed;
                SheetLabelsCount = doc.SheetLabelsCount;
                SheetLabelsMargin = doc.SheetLabelsMargin;
                SheetLabelsWidth = doc.SheetLabelsWidth;
                SheetLabelsHeight = doc.SheetLabelsHeight ;
				UnitType = doc.UnitType;
				DesignBackgroundImage = doc.DesignBackgroundImage;
				// Copies page geometry through the setter, so an unset source still leaves this
				// document with an empty, non-null collection.
				Pages = doc.Pages;  
                IsDuplexDesign = doc.IsDuplexDesign;
                Shape = doc.Shape;
                UseDefaultMediaType = doc.UseDefaultMediaType;
                DataFieldReplicates = doc.DataFieldReplicates;
			}
		}


		#endregion

		#region Private Methods

		/// <summary>
		/// Negative sides are rejected first, then any pair of opposite sides wider than the label.
		/// A sum equal to the size passes: width 4 with left 2 and right 2 is accepted, but left
		/// 2.5 with right 2 gives 4.5 &gt; 4 and throws. Both failures throw a plain Exception with
		/// a localized message.
		/// </summary>
		private void ValidateMargin(double width, double height, FrameThickness margin) {
			if (margin.Left < 0 || margin.Top < 0 || margin.Right < 0 || margin.Bottom < 0)
				throw new Exception(ThermalLabel.I18N.GetResourceString("LabelEditorLabelException3"));

			if ((margin.Left + margin.Right) > width ||
				(margin.Top + margin.Bottom) > height)
				throw new Exception(ThermalLabel.I18N.GetResourceString("LabelEditorLabelDesigner2Exception1"));
		}


		#endregion
	}
}
