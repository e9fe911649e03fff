/*
 * Defines the exception that barcode code throws with a numeric error code, plus a shared table
 * that maps most of the codes to fixed English messages. The static constructor fills the table
 * before any constructor can read it. The one-argument constructor takes its message from that
 * table; the two-argument constructor takes the caller's text and never touches the table.
 * ErrorCode keeps the code either way, so handlers can branch on the number instead of parsing the
 * message.
 */
using System;
using System.Collections.Generic;


// Copied from part 016 (Neodynamic.SDK.Barcode), which holds this class; part 019 throws it but
// holds no copy.
namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// Carries a numeric code next to the usual message; the code sits in ErrorCode and can be
    /// reassigned after construction through its public setter.
    /// </summary>
    public class BarcodeException : Exception
    {
        /// <summary>
        /// Backing field for ErrorCode; like the table below, it is hidden from the debugger's
        /// variable windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        int code;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static Dictionary<int, string> errors;

        /// <summary>
        /// Codes group by thousand, and sub-codes inside a group narrow the cause, e.g. 11001 and
        /// 11002 are invalid data in particular properties and 14001 to 14006 are particular tilde
        /// directives; GS1_INVALID_DATA (30000) is the one constant with no message in the table.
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
        public const int SETTING_NOT_VALID = 17000;
        public const int DATAMATRIX_INVALID_FILE_ID = 20000;
        public const int GS1_INVALID_DATA = 30000;

        /// <summary>
        /// The message is looked up in Errors before the base constructor runs; a code with no
        /// entry, such as GS1_INVALID_DATA, makes the Dictionary indexer throw KeyNotFoundException
        /// instead, so such codes need the overload that takes a message.
        /// </summary>
        public BarcodeException(int errorCode)
            : base(BarcodeException.Errors[errorCode])
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The caller's text is used as is and errorCode is only stored, so any int is accepted
        /// here.
        /// </summary>
        public BarcodeException(int errorCode, string message)
            : base(message)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Runs once, before the first constructor call or Errors access, so the table is complete
        /// whenever a lookup happens.
        /// </summary>
        static BarcodeException()
        {
            // Dictionary.Add throws on a repeated key, so each constant can be added only once
            // below; the order of the Add calls has no effect on lookups.
            BarcodeException.errors = new Dictionary<int, string>();

            BarcodeException.errors.Add(CODE_NULL_OR_EMPTY, "Either the barcode Value is null or empty.");
            BarcodeException.errors.Add(CODE_NOT_VALID, "Invalid value(s) found in Data property.");
            BarcodeException.errors.Add(CODE_NOT_VALID_IN_CC, "Invalid value found in CompositeData property.");
            BarcodeException.errors.Add(CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT, "Invalid value found in EANUPCSupplementData property.");
            BarcodeException.errors.Add(REED_SOLOMON_GEN_FAILED, "Failed to generate Reed Solomon symbols.");
            BarcodeException.errors.Add(CHECKSUM_GEN_FAILED, "Failed to generate the checksum character.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED, "Failed to process some embedded (directives) tilde commands.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_ECI, "Failed to process ECI embedded tilde command. ECI value is invalid.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_DEC, "Failed to process Decimal (Dec) embedded tilde command. Character value is not valid.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_HEX, "Failed to process Hexadecimal (Hex) embedded tilde command. Character value is not valid.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_PR, "Failed to process DM (Data Matrix 2006 requirements) embedded tilde command. Value is not valid.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_MACRO, "Failed to process set or use Structured Macros embedded tilde command in DataMatrix.");
            BarcodeException.errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_KANJI, "Failed to process Kanji embedded tilde command. Character value is not valid.");
            BarcodeException.errors.Add(DATA_OVERFLOW, "The data is too long or the Security Level is too high.");
            BarcodeException.errors.Add(CODE_GEN_FAILED, "Failed to generate barcode.");
            BarcodeException.errors.Add(DATAMATRIX_INVALID_FILE_ID, "DataMatrix barcode file ID is not valid.");
            BarcodeException.errors.Add(SETTING_NOT_VALID, "Invalid value found in some properties.");

        }

        /// <summary>
        /// Error code
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// Errors dictionary
        /// </summary>
        public static Dictionary<int, string> Errors
        {
            // Hands out the shared dictionary itself, so entries added or removed through it
            // change the messages that every later one-argument construction gets.
            get
            {
                return BarcodeException.errors;
            }

        }


    }
}
