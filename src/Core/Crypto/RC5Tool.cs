/*
 * Implements RC5 block encryption with 32-bit words, 12 rounds and a 16-byte key. RC5_SETUP must
 * run first: it expands the key into the round-key table S, which both block methods read. Each
 * block method works on two consecutive uints through pointers, so callers need unsafe code and
 * two-word buffers.
 */
namespace GalveDex.Core.Crypto
{
	/// <summary>
	/// Summary description for RC5Tool.
	/// </summary>
	internal class RC5Tool
	{
		private const uint P = 0xB7E15163;	// (e - 2) * 2^32
		private const uint Q = 0x9E3779B9;	// (Phi - 1) * 2^32

		private uint[] S = new uint[2 * (r + 1)];
		private const uint w = 32;
		private const uint r = 12;
		private const uint b = 16;
		private const uint c = 4;
		private const uint t = 2 * (r + 1);

		private uint ROTL(uint x, uint y)
		{
			return ((((x) << (int)((y) & (w - 1))) | ((x) >> (int)(w - ((y) & (w - 1))))));
		}

		private uint ROTR(uint x, uint y)
		{
			return ((((x) >> (int)((y) & (w - 1))) | ((x) << (int)(w - ((y) & (w - 1))))));
		}

		public unsafe void RC5_ENCRYPT(uint *pt, uint *ct)
		{
			uint I;
			uint A = *pt + S[0], B = *(pt + 1) + S[1];
			
			for (I = 1; !(I > r); I++) {
				A = ROTL(A^B, B) + S[2 * I];
				B = ROTL(B^A, A) + S[2 * I + 1];
			}
			*ct = A;
			*(ct + 1) = B;
		}

		public unsafe void RC5_DECRYPT(uint *ct, uint *pt)
		{
			uint I;
			uint A = *(ct + 1);
			uint B = *ct;
			
			for (I = r; I != 0; I--) {
				A = ROTR(A - S[2 * I + 1], B) ^ B;
				B = ROTR(B - S[2 * I], A) ^ A;
			}
			*(pt + 1) = A - S[1];
			*pt = B - S[0];
		}

		public void RC5_SETUP(byte[] K)
		{
			uint i, j, k, u = w >> 3, A, B, L;
			uint[] Suppl = new uint[c];

			// Packs key bytes little-endian into words, walking from the last byte down, so K
			// needs at least 16 bytes; the loop ends when i wraps past zero to uint.MaxValue.
			for (i = b - 1, Suppl[c - 1] = 0; i != 0xFFFFFFFF; i--)
				Suppl[i / u] = (Suppl[i / u] << 8) + K[i];

			S[0] = P;
			for (i = 1; i < t; i++) S[i] = S[i - 1] + Q;

			for (A = B = i = j = k = 0; k <= 3 * t; k++,
				i = (i + 1) % t, j = (j + 1) % c) {
				S[i] = A = ROTL(S[i] + (A + B), 3);
				Suppl[j] = L = ROTL(Suppl[j] + (A + B), A + B);
				B = L;
			}
		}
	}
}
