/*
 * Defines the barcode error exception: each instance carries an integer error code, and a shared
 * static table maps codes to default message text. The static constructor fills that table once,
 * before any instance is built. The single-argument constructor reads its message from the table,
 * while the two-argument constructor takes the caller's message and never touches it.
 */
using System.Collections.Generic;
using System;
namespace Neodynamic.Windows.ThermalLabelEditor {
	public class BarcodeException : Exception {
		private int _errorCode = 0;
		private static Dictionary<int, string> _errors = new Dictionary<
		    int, string>();
		/// <summary>
		/// Codes are grouped by thousands per category, with sub-cases numbered upward from the
		/// category base; for example, tilde-processing failures run from 14000 to 14006.
		/// </summary>
		public const int CODE_NULL_OR_EMPTY = 10000;
		public const int CODE_NOT_VALID = 11000;
		public const int CODE_NOT_VALID_IN_CC = 11001;
		public const int CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT = 11002;

		public const int REED_SOLOMON_GEN_FAILED = 12000;

		public const int CHECKSUM_GEN_FAILED = 13000;

		public const int PROCESS_TILDE_FAILED = 14000;
		public const int PROCESS_TILDE_FAILED_INVALID_ECI = 14001;
		public const int PROCESS_TILDE_FAILED_INVALID_CHAR_DEC = 14002;
		public const int PROCESS_TILDE_FAILED_INVALID_CHAR_HEX = 14003;
		public const int PROCESS_TILDE_FAILED_INVALID_DM_PR = 14004;
		public const int PROCESS_TILDE_FAILED_INVALID_DM_MACRO = 14005;
		public const int PROCESS_TILDE_FAILED_INVALID_CHAR_KANJI = 14006;

		public const int DATA_OVERFLOW = 15000;

		public const int CODE_GEN_FAILED = 16000;

		public const int DATAMATRIX_INVALID_FILE_ID = 20000;

		public const int GS1_INVALID_DATA = 30000;

		/// <summary>
		/// Runs once before the type is first used, so Errors is filled before either constructor
		/// can read it; Dictionary.Add throws ArgumentException if the same code is added twice.
		/// </summary>
		static BarcodeException()
		{
			_errors.Add(CODE_NULL_OR_EMPTY, "value must not be empty");
			_errors.Add(CODE_NOT_VALID, "invalid value entered");
			_errors.Add(CODE_NOT_VALID_IN_CC, "invalid value entered in CC");
			_errors.Add(CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT, "invalid value in EAN supplement");
			_errors.Add(REED_SOLOMON_GEN_FAILED, "reed solomon generation failure");
			_errors.Add(CHECKSUM_GEN_FAILED, "check sum generation failure");
			_errors.Add(PROCESS_TILDE_FAILED, "process tilde failed");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_ECI, "process tilde invalid eci");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_DEC, "process tilde invalid char");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_HEX, "process tilde invalid char type hex");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_PR, "process tilde invalid data matrix pr");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_MACRO, "process tilde invalid data matrix macro");
			_errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_KANJI, "process tilde invalid char kanji");
			_errors.Add(DATA_OVERFLOW, "data overflow");
			_errors.Add(CODE_GEN_FAILED, "code generation failure");
			_errors.Add(DATAMATRIX_INVALID_FILE_ID, "data matrix invalid file id");
		}

		/// <summary>
		/// Looks up the default message through the Errors indexer, which throws
		/// KeyNotFoundException for any code not added in the static constructor, so the exception
		/// itself is never built in that case.
		/// </summary>
		public BarcodeException(int errorCode) : base(Errors[errorCode])
		{
			_errorCode = errorCode;
		}
		public BarcodeException(int errorCode, string message) : base(message)
		{
			_errorCode = errorCode;
		}

		public int ErrorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		public static Dictionary<int, string> Errors {
			get { return _errors; }
		}
	}
}
