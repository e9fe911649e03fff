/*
 * Stacks an optional caption label over a numeric DecimalTextBox with a unit label to its right.
 * It forwards the text box's change notifications to handlers added through AddTextChangedHandler,
 * with this control as sender. Most accessors pass straight through to the child controls, and
 * OnLayout recomputes positions and trims the control's height so it ends at the text box.
 */
namespace Neodynamic.SDK.Barcode;
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
#endregion

internal sealed class LabeledTextBox : UserControl
{
		EventHandler textChanged = null;		

		private IContainer components = null;
		private DecimalTextBox childTextBox;
		private Label label;
		private Label unitLabel;

		public LabeledTextBox()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Without this subscription, handlers registered on this control would never hear of
			// edits in the child text box.
			childTextBox.AddChangeHandler(new EventHandler(ChildTextChangedEventHandler));
		}

		public void AddTextChangedHandler(EventHandler handler)
		{
			textChanged = (EventHandler)Delegate.Combine(textChanged, handler);	
		}
		
		public void RemoveTextChangedHandler(EventHandler handler)
		{
			textChanged = (EventHandler)Delegate.Remove(textChanged, handler);
		}

		private void ChildTextChangedEventHandler(Object o, EventArgs e)
		{
			RaiseValueChanged(e);
		}
		
		protected override void OnLayout(LayoutEventArgs e)
		{
			// With the design width 222 and a 15-pixel unit label, newWidth is 207, the unit label
			// sits at x 203 and the text box is 203 wide.
			int newWidth = this.Width;
			newWidth -= unitLabel.Width;
			unitLabel.Location = new Point(newWidth - 4, 0);
			childTextBox.Width = newWidth - 4;
			
			// An empty caption moves the text box to the top. Otherwise it sits one pixel under
			// the caption: a caption at -1 with height 13 puts the box at 13 and the unit label
			// four pixels lower, at 17.
			if (label.Text.Length > 0)
			{
				childTextBox.Top = label.Top + label.Height + 1;
				unitLabel.Top = childTextBox.Top + 4;
			}
			else
			{
				childTextBox.Top = 0;
				unitLabel.Top = 4;
			}

			// Height follows the text box's bottom edge, e.g. 13 + 20 = 33 with a caption and 20
			// without.
			this.Height = childTextBox.Bottom;
			
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			label.Font = this.Font;
			childTextBox.Font = this.Font;
			unitLabel.Font = this.Font;
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String[] TextLines
		{
			set
			{
				childTextBox.Lines = value;
			}
			get
			{
				return childTextBox.Lines;
			}
		}


		public bool IsMultiline()
		{
			return childTextBox.Multiline;
		}

		public void SetMultiline(bool value)
		{
			childTextBox.Multiline = value;
		}
		
		public override string Text
		{
			set
			{
				childTextBox.Text = value;
			}
			get
			{
				return childTextBox.Text;
			}
		}

		public double GetValue()
		{
			return childTextBox.ParseNumber();
		}

		public void SetValue(double value)
		{
			// ToString uses the current culture, so the decimal separator written here follows the
			// thread's culture.
			childTextBox.Text = value.ToString();
		}

		public String GetUnit()
		{
			return unitLabel.Text;
		}

		public void SetUnit(String value)
		{
			unitLabel.Text = value;
		}

		public HorizontalAlignment GetAlignment()
		{
			return childTextBox.TextAlign;
		}

		public void SetAlignment(HorizontalAlignment value)
		{
			childTextBox.TextAlign = value;
		}

		public String GetCaption()
		{
			return label.Text;
		}

		public void SetCaption(String value)
		{
			label.Text = value;
		}

		protected void RaiseValueChanged(EventArgs e)
		{
			if (textChanged != null)
			{
				textChanged(this, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.childTextBox = new DecimalTextBox();
			this.unitLabel = new Label();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new Point(-3, -1);
			this.label.Name = ResourceLookup.GetString(1844437805);
			this.label.Size = new Size(43, 13);
			this.label.TabIndex = 2;
			this.label.Text = ResourceLookup.GetString(1844437854);
			// 
			// childTextBox
			// 
			this.childTextBox.EnableDecimalEntry(true);
			this.childTextBox.Location = new Point(0, 15);
			this.childTextBox.Name = ResourceLookup.GetString(1844437836);
			this.childTextBox.Size = new Size(89, 20);
			this.childTextBox.TabIndex = 0;
			this.childTextBox.Text = ResourceLookup.GetString(1844424363);
			this.childTextBox.SetNumber(0d);
			// 
			// unitLabel
			// 
			this.unitLabel.AutoSize = true;
			this.unitLabel.Location = new Point(90, 19);
			this.unitLabel.Name = ResourceLookup.GetString(1844437885);
			this.unitLabel.Size = new Size(15, 13);
			this.unitLabel.TabIndex = 3;
			this.unitLabel.Text = ResourceLookup.GetString(1844424120);
			// 
			// LabeledTextBox
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.label);
			this.Controls.Add(this.childTextBox);
			this.Controls.Add(this.unitLabel);
			this.Name = ResourceLookup.GetString(1844437859);
			this.Size = new Size(222, 71);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

}
