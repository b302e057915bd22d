/*
 * Holds int, float, long and bool values XOR-masked inside a long, together with a one-byte
 * checksum of the masked form. Set first mixes a new value into tick, then masks the value through
 * the subclass's Crypto_Set and records the checksum. Get recomputes the checksum. On a mismatch
 * it resets the value to default and throws; otherwise it unmasks through Crypto_Get with the same
 * tick.
 */
using UnityEngine;

[System.Serializable]
public class QuickCrypto<T>
{
	protected const int INTKEY = 0x12345678;
	protected const byte FLOATKEY = 0x12;

	/// <summary>
	/// The masked form only decodes correctly with the tick that was current when Set ran.
	/// </summary>
	protected long mValue;

	private byte LRC = 0;
	/// <summary>
	/// A Set without a code XORs in the current DateTime ticks, so the same value is masked
	/// differently on each Set.
	/// </summary>
	protected long tick = 0;

	protected virtual T Crypto_Get(long n) { return default( T); }
	protected virtual long Crypto_Set(T t) { return 0; }
	protected virtual byte[] GetBytes(T  n) { return null; }

	/// <summary>
	/// The checksum is the two's complement of the byte sum over all 8 bytes: a sum of 0x05 gives
	/// 0xFA + 1 = 0xFB, so sum plus checksum is 0 modulo 256.
	/// </summary>
	private byte GetChecksum(long n)
	{
		byte ret = 0;
		byte[] buf = System.BitConverter.GetBytes(n);

		for(int i=0, j=buf.Length; i<j; ++i)
			ret = (byte)((ret + buf[i]) & 0xFF);
		ret = (byte)((((ret ^ 0xFF) + 1) & 0xFF));

		return ret;
	}

	public T Get()
	{
		byte LRC = GetChecksum(mValue);
		if (LRC != this.LRC)
		{
			// The value is reset before throwing, so a later Get returns default instead of
			// throwing again.
			Set(default(T));
			throw new System.Exception("Failed checksum data!!");
		}

		return Crypto_Get(mValue);
	}
	public void Set(T t)
	{
		tick ^= System.DateTime.Now.Ticks;
		mValue = Crypto_Set(t);
		LRC = GetChecksum(mValue);
	}
	/// <summary>
	/// Same as Set, but XORs the caller's code into tick instead of the clock.
	/// </summary>
	public void Set(T t, long code)
	{
		tick ^= code;
		mValue = Crypto_Set(t);
		LRC = GetChecksum(mValue);
	}

	public void DebugPrint(){
		Debug.Log( mValue + " : " + LRC );
	}
}

[System.Serializable]
public class IntCrypto : QuickCrypto<int>
{
	/// <summary>
	/// Create().Set(0)
	/// </summary>
	public IntCrypto() { Set(0); }
	public IntCrypto(int n) { Set(n); }

	/// <summary>
	/// The result is narrowed back to int, dropping the upper bits of the masked long.
	/// </summary>
	protected override int  Crypto_Get(long n) { return (int)((n ^ INTKEY ^ tick) & 0xFFFFFFFF); }
	protected override long Crypto_Set(int t) { return (t ^ INTKEY ^ (int)(tick & 0xFFFFFFFF)); }
	protected sealed override byte[] GetBytes(int n) { return System.BitConverter.GetBytes(n); }
}

public class FloatCrypto : QuickCrypto<float>
{
	public FloatCrypto() { Set(0f); }
	public FloatCrypto(float n) { Set(n); }

	protected sealed override byte[] GetBytes(float n) { return System.BitConverter.GetBytes(n); }
	protected sealed override float Crypto_Get(long n) 
	{
		byte[] b = System.BitConverter.GetBytes(n);

		byte[] t = System.BitConverter.GetBytes(tick);
		// All 8 bytes of the long are unmasked, but ToSingle reads only the first four.
		for(int i=0; i<b.Length; ++i)
			b[i] = (byte)(b[i] ^ FLOATKEY ^ t[i]);

		float result = System.BitConverter.ToSingle(b, 0);
		return result;
	}

	protected sealed override long Crypto_Set(float n)
	{
		byte[] b = System.BitConverter.GetBytes(n);

		byte[] t = System.BitConverter.GetBytes(tick);
		// Only the 4 float bytes are masked, each with FLOATKEY and the tick byte at the same
		// position; the masked bits are stored as an Int32 widened to long.
		for(int i=0; i<b.Length; ++i)
			b[i] = (byte)(b[i] ^ FLOATKEY ^ t[i]);

		long result = System.BitConverter.ToInt32(b, 0);
		return result;
	}
}

public class LongCrypto : QuickCrypto<long>
{
	public LongCrypto() { Set(0L); }
	public LongCrypto(long n) { Set(n); }

	protected sealed override byte[] GetBytes(long n) { return System.BitConverter.GetBytes(n); }
	protected override long Crypto_Get(long n) { return n ^ INTKEY ^ tick; }
	protected override long Crypto_Set(long t) { return t ^ INTKEY ^ tick; }
}

public class BoolCrypto : QuickCrypto<bool>
{
	public BoolCrypto() { Set(false); }
	public BoolCrypto(bool b) { Set(b); }

	protected sealed override byte[] GetBytes(bool n) { return System.BitConverter.GetBytes(n); }
	/// <summary>
	/// True only when the unmasked value is exactly 1; any other result reads as false.
	/// </summary>
	protected sealed override bool Crypto_Get(long n) { return (n ^ INTKEY ^ tick) == 1; }
	protected sealed override long Crypto_Set(bool n) { return ((n==true)?1:0) ^ INTKEY ^ tick; }
}
