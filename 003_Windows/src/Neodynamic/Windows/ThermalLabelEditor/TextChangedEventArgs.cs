/*
 * Event data carrying a text string, set by the constructor through the public, writable Text
 * property.
 */
using System;


namespace Neodynamic.Windows.ThermalLabelEditor {

	public class TextChangedEventArgs : EventArgs {
		private string _text;

		public TextChangedEventArgs(string text) {
			this.Text = text;
		}

		public string Text{
			get { return _text; }
			set { _text = value; }
		}
	}
}
