/*
 * Parses and normalizes the value as soon as it is set, then encodes it behind a resource prefix.
 * SetValueText sends every assignment through ParseData, which stores its result only through
 * base.SetValueText. Encode also writes through the base setter, so the stored text is never
 * parsed twice. A value is either one identifier with an optional two-digit mod-97 check or
 * '#'-separated key/value pairs, with each key used at most once.
 */
using System;
using System.Text.RegularExpressions;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class Gs1CompositeEncoder : BarcodeBase {
		public override string GetValueText() {
			return base.GetValueText();
		}

		public override void SetValueText(string value) {
			this.ParseData(value);
		}

		private void ParseData(string data) {
			int check = default;
			string value;
			string key;
			string[] parts = data.Split(new char[] {
				'#'
			});
			int i;
			string single;
			string separator;
			// A single part must match the identifier pattern. With 8 characters, a resource
			// string is put in front in both the stored text and the checked data; with 10
			// characters, the value is checked as it is. Any other length must already end in the
			// correct check of its first 10 characters.
			if (parts.Length == 1) {
				single = parts[0];
				if (Regex.IsMatch(single, ResourceStrings.GetString(2108200283))) {
					if (single.Length == 8) {
						// The check is padded to two digits, so a check of 7 is written as "07".
						base.SetValueText(ResourceStrings.GetString(2108200322) + single + (check = BarcodeSymbology.ComputeMod97Check(ResourceStrings.GetString(2108221221) + single)).ToString().PadLeft(2, '0'));
						return;
					}
					if (single.Length == 10) {
						base.SetValueText(ResourceStrings.GetString(2108200333) + single + (check = BarcodeSymbology.ComputeMod97Check(single)).ToString().PadLeft(2, '0'));
						return;
					}
					check = BarcodeSymbology.ComputeMod97Check(single.Substring(0, 10));
					if (check.ToString().PadLeft(2, '0') == single.Substring(10)) {
						base.SetValueText(ResourceStrings.GetString(2108200333) + single);
						return;
					}
					throw new BarcodeException(11000);
				} else {
					throw new BarcodeException(11000);
				}
			} else {
				// Keys and values alternate, so the part count must be even; "k#v#" splits into
				// three parts and is rejected.
				if (parts.Length % 2 != 0) {
					throw new BarcodeException(11000);
				}
				bool hasFirst = false;
				bool hasSixth;
				bool hasSecond = false;
				bool hasThird = false;
				bool hasFourth = false;
				bool hasFifth = false;
				hasSixth = false;
				separator = ResourceStrings.GetString(2108198011);
				// Clears the stored text before appending pairs; a throw part-way leaves the pairs
				// appended so far in place.
				base.SetValueText(string.Empty);
				for (i = 0; i < parts.Length; i += 2) {
					key = parts[i];
					value = parts[i + 1];
					// Each of the six recognized keys may appear once, its value must match that
					// key's own pattern, and the key text is written in front of the value; any
					// other key throws.
					if (key == ResourceStrings.GetString(2108200333)) {
						if (hasFirst) {
							throw new BarcodeException(11000);
						}
						// Handled like the single-part case, with the key written first.
						if (Regex.IsMatch(value, ResourceStrings.GetString(2108200283))) {
							if (value.Length == 8) {
								base.SetValueText(base.GetValueText() + key + ResourceStrings.GetString(2108221221) + value + (check = BarcodeSymbology.ComputeMod97Check(ResourceStrings.GetString(2108221221) + value)).ToString().PadLeft(2, '0'));
							} else {
								if (value.Length == 10) {
									base.SetValueText(base.GetValueText() + key + value + (check = BarcodeSymbology.ComputeMod97Check(value)).ToString().PadLeft(2, '0'));
								} else {
									check = BarcodeSymbology.ComputeMod97Check(value.Substring(0, 10));
									if (check.ToString().PadLeft(2, '0') == value.Substring(10)) {
										base.SetValueText(base.GetValueText() + key + value);
									} else {
										throw new BarcodeException(11000);
									}
								}
							}
							// The separator goes between pairs, never after the last one.
							if (i < parts.Length - 2) {
								base.SetValueText(base.GetValueText() + separator);
							}
							hasFirst = true;
						} else {
							throw new BarcodeException(11000);
						}
					} else {
						if (key == ResourceStrings.GetString(2108200342)) {
							if (hasSecond) {
								throw new BarcodeException(11000);
							}
							if (Regex.IsMatch(value, ResourceStrings.GetString(2108200351))) {
								// Values for this key, and for the fourth and sixth keys, are
								// upper-cased before they are stored.
								base.SetValueText(base.GetValueText() + key + value.ToUpper());
								if (i < parts.Length - 2) {
									base.SetValueText(base.GetValueText() + separator);
								}
								hasSecond = true;
							} else {
								throw new BarcodeException(11000);
							}
						} else {
							if (key == ResourceStrings.GetString(2108218601)) {
								if (hasThird) {
									throw new BarcodeException(11000);
								}
								if (Regex.IsMatch(value, ResourceStrings.GetString(2108200445))) {
									base.SetValueText(base.GetValueText() + key + value);
									if (i < parts.Length - 2) {
										base.SetValueText(base.GetValueText() + separator);
									}
									hasThird = true;
								} else {
									throw new BarcodeException(11000);
								}
							} else {
								if (key == ResourceStrings.GetString(2108218209)) {
									if (hasFourth) {
										throw new BarcodeException(11000);
									}
									if (Regex.IsMatch(value, ResourceStrings.GetString(2108199991))) {
										base.SetValueText(base.GetValueText() + key + value.ToUpper());
										if (i < parts.Length - 2) {
											base.SetValueText(base.GetValueText() + separator);
										}
										hasFourth = true;
									} else {
										throw new BarcodeException(11000);
									}
								} else {
									if (key == ResourceStrings.GetString(2108199954)) {
										if (hasFifth) {
											throw new BarcodeException(11000);
										}
										if (Regex.IsMatch(value, ResourceStrings.GetString(2108199964))) {
											base.SetValueText(base.GetValueText() + key + value);
											if (i < parts.Length - 2) {
												base.SetValueText(base.GetValueText() + separator);
											}
											hasFifth = true;
										} else {
											throw new BarcodeException(11000);
										}
									} else {
										if (key == ResourceStrings.GetString(2108200022)) {
											if (hasSixth) {
												throw new BarcodeException(11000);
											}
											if (Regex.IsMatch(value, ResourceStrings.GetString(2108200031))) {
												base.SetValueText(base.GetValueText() + key + value.ToUpper());
												if (i < parts.Length - 2) {
													base.SetValueText(base.GetValueText() + separator);
												}
												hasSixth = true;
											} else {
												throw new BarcodeException(11000);
											}
										} else {
											throw new BarcodeException(11000);
										}
									}
								}
							}
						}
					}
				}
				// At least the first or the sixth key must be present.
				if (!hasFirst && !hasSixth) {
					throw new BarcodeException(11000);
				}
			}
		}

		protected override void Encode() {
			this.SetProcessTilde(true);
			string valueText = base.GetValueText();
			// The prefix is present only during base.Encode; the finally block restores the value
			// through the base setter even when encoding throws, so ParseData does not run again.
			base.SetValueText(ResourceStrings.GetString(2108223482) + valueText);
			try {
				base.Encode();
			}
			finally {
				base.SetValueText(valueText);
			}
			// A format value from 18 through 31 in the property bag is rejected with error 15000;
			// this check runs after base.Encode, so the symbol has already been built when it
			// throws.
			Neodynamic.WebControls.BarcodeProfessional.DataMatrixFormat format = (Neodynamic.WebControls.BarcodeProfessional.DataMatrixFormat)this.GetProperties()[ResourceStrings.GetString(2108223436)];
			if ((int)format >= 18) {
				if ((int)format <= 31) {
					throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(15000);
				}
			}
		}
	}
}
