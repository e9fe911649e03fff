namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// Barcode helper checks. Only the VIN check that BarcodeOptions calls is here: it is in no
    /// part of the sources (every part that calls it lacks it), so it is written from the VIN
    /// standard.
    /// </summary>
    public static class BarcodeUtils
    {
        private const string VinCharacters = "0123456789ABCDEFGHJKLMNPRSTUVWXYZ";
        private static readonly int[] VinValues = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 7, 9, 2, 3, 4, 5, 6, 7, 8, 9 };
        private static readonly int[] VinWeights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };

        /// <summary>
        /// Throws BarcodeException 11000 unless vin is 17 VIN characters (no I, O or Q) whose ninth
        /// character is the weighted mod-11 check character (10 is written 'X').
        /// </summary>
        public static void VinChecksumValidation(string vin)
        {
            if (vin == null || vin.Length != 17)
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                int index = VinCharacters.IndexOf(vin[i]);
                if (index < 0)
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
                sum += VinValues[index] * VinWeights[i];
            }
            int check = sum % 11;
            if (vin[8] != (check == 10 ? 'X' : (char)('0' + check)))
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
    }
}
