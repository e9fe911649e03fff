/*
 * Builds the text for a Code 128 symbol from formatted input. SetText resolves a parenthesized
 * check group through Code39Utility and keeps the result in mData only if it matches one of three
 * patterns. RenderBars rebuilds the text from mData on every call, appends a mod-43 check
 * character over everything built, and hands the text to the base for drawing before setting the
 * caption.
 */
using System;
using System.Text;

using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

sealed class Gs1Code39Barcode : Code128Encoder
{
	/// <summary>
	/// When true, the caption passes through Code39Utility.ToHumanReadable; exposed as
	/// GetHumanReadable and SetHumanReadable.
	/// </summary>
	bool _autoFormat = true;
	string mData = String.Empty;

	public Gs1Code39Barcode()
	{

	}

	public bool GetHumanReadable()
	{
		return _autoFormat;
	}

	public void SetHumanReadable(bool value)
	{
		_autoFormat = value;
	}

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		mData = Code39Utility.AppendCheckCharacter(value, ResourceStrings.bqj(-1709363658));

		if (BarcodeBase.IsMatchPattern(mData, ResourceStrings.bqj(-1709375433)) || BarcodeBase.IsMatchPattern(mData, ResourceStrings.bqj(-1709375479)) || BarcodeBase.IsMatchPattern(mData, ResourceStrings.bqj(-1709374617)))
		{
			base.SetText(mData);
		}
		else
		{
			throw new BarcodeException(BarcodeExceptionType.InvalidTextToEncode);
		}

	}

	protected override void RenderBars()
	{
		SetShowText(true);

		// The leading '+' is part of the string the final check character is computed over.
		StringBuilder sb = new StringBuilder();
		sb.Append('+');

		if (mData.Contains(ResourceStrings.bqj(-1709374549)))
		{
			string mCode;
			int pos = mData.IndexOf(ResourceStrings.bqj(-1709363673));

			string[] suppData;
			string tmp;
			string txt;

			// With no marker, or one at the very end, all of mData is split; otherwise the text up
			// to and including the marker is copied as is.
			if (pos == -1 || pos == (mData.Length - 1))
			{
				txt = mData;
			}
			else
			{
				txt = mData.Substring(pos + 1);
				sb.Append(mData, 0, pos + 1);
			}

			// Fields 0 to 2 are read below, so the split text must contain at least two '#'.
			suppData = txt.Split('#');

			tmp = suppData[0];

			if (tmp != ResourceStrings.bqj(-1709364662))
			{
				sb.Append(ResourceStrings.bqj(-1709374573));
				// Length digit: 8 when the first field has two characters, 9 for any other length.
				sb.Append(
					(tmp.Length == 2) ? 8 : 9
				);
				sb.Append(tmp);
			}

			tmp = suppData[1];

			if (tmp != ResourceStrings.bqj(-1709364662))
			{
				if (suppData[0] == ResourceStrings.bqj(-1709364662) && !suppData[2].StartsWith(ResourceStrings.bqj(-1709362543)))
				{
					sb.Append(ResourceStrings.bqj(-1709374573));
				}

				sb.Append(tmp);
			}


			mCode = suppData[2];

			string mSuffix = string.Empty;

			// A '/' after the first position cuts the third field into code and suffix; the suffix
			// is appended last.
			if (mCode.IndexOf('/') > 0)
			{
				mSuffix = mCode.Substring(mCode.IndexOf('/'));
				mCode = mCode.Substring(0, mCode.IndexOf('/'));
			}

			if (mCode.StartsWith(ResourceStrings.bqj(-1709362543)))
			{
				if (mCode.Length == 2)
				{
					sb.Append(mCode[1]);
				}

			}
			else
			{
				if (suppData[0] == ResourceStrings.bqj(-1709364662) && suppData[1] == ResourceStrings.bqj(-1709364662))
				{
					sb.Append('$');

					if (mCode.StartsWith(ResourceStrings.bqj(-1709374564)))
					{
						sb.Append('+');
					}
				}
				else if (mCode.StartsWith(ResourceStrings.bqj(-1709374564)))
				{
					sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.bqj(-1709363591)) + 1, ResourceStrings.bqj(-1709363658));
				}

				if (mCode.StartsWith(ResourceStrings.bqj(-1709374564)))
				{
					StringBuilderHelper.AppendSuffix(sb, mCode, 2);
				}
				else
				{
					sb.Append(mCode);
				}

			}

			sb.Append(mSuffix);
		}
		else
		{
			sb.Append(mData);
		}

		sb.Append(Code39Utility.ComputeCheckCharacter(sb.ToString()));

		base.SetText(sb.ToString());

		base.RenderBars();

		if (GetDisplayCode())
		{
			base.SetText(ResourceStrings.bqj(-1709367260) + base.GetText() + ResourceStrings.bqj(-1709367260));

			if (_autoFormat)
			{
				SetResult(Code39Utility.ToHumanReadable(base.GetText()));
			}
			else
			{
				SetResult(base.GetText());
			}

		}

	}

}
