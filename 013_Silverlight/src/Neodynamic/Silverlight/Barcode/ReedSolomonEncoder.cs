/*
 * Computes Reed-Solomon error-correction words over a binary Galois field. InitTables builds
 * exponent and log tables from a field polynomial, BuildGenerator uses them to form the generator
 * polynomial, and Encode divides the data by that polynomial and writes the remainder after the
 * data. The calls must happen in that order, since each reads fields set by the one before.
 */
using System;

using System.Linq;




namespace Neodynamic.Silverlight.Barcode
{
    internal sealed class ReedSolomonEncoder
    {
        #region Fields

        private int fieldMax;

        private int[] logTable;
        private int[] expTable;
        private int[] generator;
        private int eccLength;
        #endregion

        #region Constructors

        public ReedSolomonEncoder() : base()
		{
		}

        #endregion

        #region Methods

        /// <summary>
        /// Takes the highest power of two not above inp as the overflow bit. For inp 19 that bit is
        /// 16, so fieldMax is 15 and the values 1 to 15 are tabulated. Each step doubles the value
        /// and XORs in inp when the bit is set.
        /// </summary>
        internal void InitTables(int inp) 
        {
            // compute exponents
            int inv = 1;
            int e = 0;
            for (; inv <= inp; inv <<= 1) 
            {
                e++;
            }
            inv >>= 1;
            e--;
            this.fieldMax = (1 << e) - 1;
        
            //compute log and antilog tables.

            this.logTable = new int[this.fieldMax + 1];
            this.expTable = new int[this.fieldMax];
            
            int tmp = 1;
            for (int i = 0; i < this.fieldMax; i++) 
            {
                this.expTable[i] = tmp;
                this.logTable[tmp] = i;
                tmp <<= 1;
                if ((tmp & inv) != 0) 
                {
                    tmp ^= inp;
                }
            }
        }



        /// <summary>
        /// Multiplies length factors whose root exponents start at index and rise by one.
        /// generator[length] ends as 1, and exponents wrap modulo fieldMax.
        /// </summary>
        internal void BuildGenerator(int length, int index) 
        {
            this.eccLength = length;
            this.generator = new int[length + 1];
            this.generator[0] = 1;
        
            for (int i = 1; i <= length; i++) 
            {
                this.generator[i] = 1;
                for (int j = i - 1; j > 0; j--) 
                {
                    if (this.generator[j] != 0) 
                    {
                        this.generator[j] = this.expTable[(this.logTable[this.generator[j]] + index) % this.fieldMax];
                    }
                    this.generator[j] ^= this.generator[j - 1];
                }
                this.generator[0] = this.expTable[(this.logTable[this.generator[0]] + index) % this.fieldMax];
                index++;
            }
        }

    
        /// <summary>
        /// Shift-register division of the first length data values by the generator. data needs
        /// room for eccLength more values, which receive the remainder in reverse order.
        /// </summary>
        internal void Encode(ref int[] data, int length) 
        {
            int[] remainder = new int[this.eccLength];
            int i, k, tmpa;
            
            for (i = 0; i < length; i++) 
            {
                tmpa = remainder[this.eccLength - 1] ^ data[i];
                for (k = this.eccLength - 1; k > 0; k--) 
                {
                    if (tmpa != 0 && this.generator[k] != 0) 
                    {
                        remainder[k] = remainder[k - 1] ^ this.expTable[(this.logTable[tmpa] + this.logTable[this.generator[k]]) % this.fieldMax];
                    }
                    else 
                    {
                        remainder[k] = remainder[k - 1];
                    }
                }
                if (tmpa != 0 && this.generator[0] != 0) 
                {
                    remainder[0] = this.expTable[(this.logTable[tmpa] + this.logTable[this.generator[0]]) % this.fieldMax];
                }
                else 
                {
                    remainder[0] = 0;
                }
            }
            Array.Reverse(remainder);
            Array.Copy(remainder, 0, data, length, this.eccLength);
        }
        
        #endregion
    }
}
