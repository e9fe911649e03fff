/*
 * Carries a numeric ErrorCode alongside the message of a failed barcode operation. A static table
 * maps the error constants to default messages. The code-only constructor takes its text from that
 * table, while the other constructor takes the caller's message and keeps the code only to
 * classify the failure. The static constructor fills the table before any instance can be created,
 * so a lookup never finds the dictionary unfilled.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    public class BarcodeException : Exception
    {
        /// <summary>
        /// errorCode must be a key of Errors; for any other value the Dictionary indexer throws
        /// KeyNotFoundException while the base constructor's argument is evaluated, so no
        /// BarcodeException is created.
        /// </summary>
        public BarcodeException(int errorCode)
            : base(Errors[errorCode])
        {
            this.ErrorCode = errorCode;
        }
        /// <summary>
        /// No lookup happens here, so any int is accepted, listed or not.
        /// </summary>
        public BarcodeException(int errorCode, string message)
            : base(message)
        {
            this.ErrorCode = errorCode;
        }
        /// <summary>
        /// Hidden from debugger variable windows so that only the ErrorCode property shows the
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int errorCode;
        /// <summary>
        /// Settable after construction, but changing it leaves Message unchanged, because the
        /// constructor fixed Message.
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        /// <summary>
        /// Codes are grouped into blocks by failure area. A block's base value is the general
        /// failure and the values just above it refine it, for example 14000 for any tilde failure
        /// and 14001 to 14006 for specific ones.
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

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static Dictionary<int, string> errors;
        /// <summary>
        /// Returns the shared dictionary itself, so an Add or Remove by a caller changes the
        /// message that every later code-only construction gets.
        /// </summary>
        public static Dictionary<int, string> Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Runs once, before the type is first used, so every constructor finds the table filled.
        /// </summary>
        static BarcodeException()
        {
            errors = new Dictionary<int, string>();

            errors.Add(CODE_NULL_OR_EMPTY, "Barcode's code can not be null or empty");
            errors.Add(CODE_NOT_VALID, "Barcode's code is invalid for the selected symbology");
            errors.Add(CODE_NOT_VALID_IN_CC, "Code is invalid in Composite Component.");
            errors.Add(CODE_NOT_VALID_IN_EAN_UPC_SUPPLEMENT, "Barcode's code must be digits and 2 or 5 in length");
            errors.Add(REED_SOLOMON_GEN_FAILED, "Reed Solomon error correction failed");
            errors.Add(CHECKSUM_GEN_FAILED, "Check sum generation failed");
            errors.Add(PROCESS_TILDE_FAILED, "Processing Tilde Commands failed");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_ECI, "Processing Tilde Commands failed due to invalid ECI");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_DEC, "Processing Tilde Commands failed due to invalid Int Char");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_HEX, "Processing Tilde Commands failed due to invalid HEX Char");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_PR, "Processing Tilde Commands failed due to invalid Data Matrix Product ID ");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_DM_MACRO, "Processing Tilde Commands failed due to invalid Data Matrix Macro Function ");
            errors.Add(PROCESS_TILDE_FAILED_INVALID_CHAR_KANJI, "Processing Tilde Commands failed due to invalid Kanji Char");
            errors.Add(DATA_OVERFLOW, "Total datalength exceeds current symbol capacity");
            errors.Add(CODE_GEN_FAILED, "Code generation failed due to an unexpected error.");
            errors.Add(DATAMATRIX_INVALID_FILE_ID, "Code has an invalid File Identifier");
            errors.Add(SETTING_NOT_VALID, "Barcode setting validation failed.");
        }
    }
}
