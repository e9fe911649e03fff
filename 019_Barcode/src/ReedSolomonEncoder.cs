/*
 * Reed-Solomon parity for integer symbols. InitField builds exponent and log tables from the field
 * polynomial, InitGenerator builds the generator from those tables, and Encode writes parity after
 * the data. The calls must come in that order.
 */
using System;

/// <summary>
/// Represents an encoder of Reed-Solomon codes using Galois Field.
/// </summary>
internal sealed class ReedSolomonEncoder{

	int m_fieldSize = 0;
	int[] m_gfExp;
	int[] m_gfLog;
	int m_eccBytes = 0;
	int[] m_generatorPolynomial;


	internal void InitField(int galoisField)
	{
		int numFieldBits=0;
		int tmp=1;

		//find number of bits in galoisField
		while(tmp <= galoisField) 
		{ 
			numFieldBits++;  
			tmp=tmp<<1; 
		}
		tmp=tmp >> 1; 

		//expecting 1 bit less because we just exited while loop
		numFieldBits--;  

		m_fieldSize=(1<<numFieldBits) - 1;
		int x=1;

		m_gfExp=new int[m_fieldSize];
		m_gfLog=new int[m_fieldSize + 1]; 

		for (int i=0; i< m_fieldSize; i++)
		{
			m_gfExp[i]=x;
			m_gfLog[x]=i;
			x= x<<1;
			// When x reaches the top bit, it is reduced by XOR with the polynomial.
			if ((x & tmp) != 0)
				x = x ^ galoisField;

		}
	}


	internal void InitGenerator(int eccBytes, int b)
	{
		m_eccBytes = eccBytes;

		m_generatorPolynomial=new int[eccBytes+1];
		m_generatorPolynomial[0]=1;
		
		// Each pass multiplies the polynomial by (x + α^b) and then increments b, giving eccBytes
		// consecutive roots. Index j holds the coefficient of x^j.
		for (int i=1; i <= eccBytes; i++)
		{
			
			m_generatorPolynomial[i]=1;

			for(int j=i-1; j > 0; j--)
			{
				if (m_generatorPolynomial[j] != 0)
					m_generatorPolynomial[j] = m_gfExp[(m_gfLog[m_generatorPolynomial[j]] + b) % m_fieldSize];

				m_generatorPolynomial[j]=m_generatorPolynomial[j] ^ m_generatorPolynomial[j-1];
			}

			m_generatorPolynomial[0]=m_gfExp[(m_gfLog[m_generatorPolynomial[0]] + b) % m_fieldSize];
			b++;
		}

	}

	internal void Encode(ref int[] data, int datalen)
	{
		int[] feedback=new int[m_eccBytes];
		int y;

		for (int i=0; i< datalen; i++)
		{
			// Divides by the generator. Zero terms skip the log table, whose index 0 is never set
			// as a real log.
			y=feedback[m_eccBytes-1] ^ data[i];
			for (int j=m_eccBytes - 1; j > 0; j--)
			{
				if (y != 0 && m_generatorPolynomial[j] != 0)
					feedback[j]= feedback[j-1] ^ m_gfExp[(m_gfLog[y] + m_gfLog[m_generatorPolynomial[j]])%m_fieldSize];
				else
					feedback[j]=feedback[j-1];
			}
			
			if (y!=0 && m_generatorPolynomial[0] != 0)
				feedback[0] = m_gfExp[(m_gfLog[y] + m_gfLog[m_generatorPolynomial[0]])%m_fieldSize];
			else
				feedback[0] = 0;


		}

		// Parity is reversed so the highest term comes first, then written at data[datalen..]. The
		// data array must hold datalen + eccBytes entries.
		System.Array.Reverse(feedback);

		System.Array.Copy(feedback, 0, data, datalen, m_eccBytes);

	}
}
