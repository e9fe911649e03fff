/*
 * Holds a format letter, three byte counts and a raw data string parsed from the arguments, and
 * defines value equality over those five properties. Each of the first four parts has a
 * StringTable.buo string removed separately, while the data tail keeps its text untouched. Equals
 * and GetHashCode use the same fields, so equal commands hash alike.
 */
using System;
using System.Text;

namespace Neodynamic.SDK.ZPLPrinter

{
	public class ZPLCmdGF : ZPLCmd
	{
		/// <summary>
		/// Format defaults to 'A', the counts to zero and Data to empty.
		/// </summary>
		private char format = 'A';

		private int totalByteCount;

		private int dataByteCount;

		private int bytesPerRow;

		private string data = string.Empty;

		public override ZPL Name
		{
			get
			{
				return ZPL.GF;
			}
		}

		internal override bool IsFieldContent()
		{
			return true;
		}

		public char Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}

		public int TotalByteCount
		{
			get
			{
				return this.totalByteCount;
			}
			set
			{
				this.totalByteCount = value;
			}
		}

		public int DataByteCount
		{
			get
			{
				return this.dataByteCount;
			}
			set
			{
				this.dataByteCount = value;
			}
		}

		public int BytesPerRow
		{
			get
			{
				return this.bytesPerRow;
			}
			set
			{
				this.bytesPerRow = value;
			}
		}

		public string Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public ZPLCmdGF()
		{
            
		}

		internal override void ParseArguments(string arguments, char separator)
		{
			// The whole string is split before any removal, so the Replace calls on the leading
			// parts never alter the data portion.
			string[] parts = arguments.Split(new char[] { separator });
			if (parts.Length != 0)
			{
				if (!string.IsNullOrWhiteSpace(parts[0]))
				{
					this.Format = parts[0].Replace(StringTable.buo(-1373929785), string.Empty).ToUpperInvariant()[0];
				}
			}
			if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
			{
				this.TotalByteCount = Math.Abs(ChecksumHelper.ReadValueI(parts[1].Replace(StringTable.buo(-1373929785), string.Empty), this.TotalByteCount, true));
			}
			if (parts.Length > 2 && !string.IsNullOrWhiteSpace(parts[2]))
			{
				this.DataByteCount = Math.Abs(ChecksumHelper.ReadValueI(parts[2].Replace(StringTable.buo(-1373929785), string.Empty), this.DataByteCount, true));
			}
			if (parts.Length > 3 && !string.IsNullOrWhiteSpace(parts[3]))
			{
				this.BytesPerRow = Math.Abs(ChecksumHelper.ReadValueI(parts[3].Replace(StringTable.buo(-1373929785), string.Empty), this.BytesPerRow, true));
			}
			// Every part from index four on is rejoined with the separator, so data containing the
			// separator survives: 'A,4,4,2,FF,00' gives Data 'FF,00'.
			if (parts.Length > 4)
			{
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 4; i < parts.Length; i++)
				{
					stringBuilder.Append(parts[i]);
					if (i < parts.Length - 1)
					{
						stringBuilder.Append(separator);
					}
				}
				// If the joined tail is empty, as with a trailing separator after the fourth part,
				// Data keeps its previous value.
				if (stringBuilder.Length > 0)
				{
					this.Data = stringBuilder.ToString();
				}
			}
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is ZPLCmdGF)
			{
				ZPLCmdGF other = obj as ZPLCmdGF;
				// Format and the counts are compared first, and then Data is compared by string
				// value.
				if (other.Format == this.Format && other.TotalByteCount == this.TotalByteCount && other.DataByteCount == this.DataByteCount && other.BytesPerRow == this.BytesPerRow)
				{
					if (other.Data == this.Data)
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return this.Format.GetHashCode() ^ this.TotalByteCount.GetHashCode() ^ this.DataByteCount.GetHashCode() ^ this.BytesPerRow.GetHashCode() ^ this.Data.GetHashCode();
		}
	}
}
