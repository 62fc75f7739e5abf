/*
 * Reads a received packet front to back through one cursor, m_nIndex, which the getters advance as
 * they read: single bytes, little-endian numbers, raw byte runs, and strings whose length comes
 * from a preceding byte or short. Past the end, byte and number reads return 0 and string or array
 * reads return null, and the cursor stays where it was. A caller therefore cannot tell a short
 * packet from a zero field.
 */
using System;
using System.Collections.Generic;
using Common;

public partial class ParsePack : List<byte>
{
    private int m_nIndex;

    public ParsePack()
    {
    }

    public ParsePack(byte[] pack)
    {
        base.AddRange(pack);
        this.m_nIndex = 0;
    }

    /// <summary>
    /// Skips without a bounds check; moving past the end makes later reads return 0 or null.
    /// </summary>
    public void addMove(int nCount)
    {
        this.m_nIndex += nCount;
    }

    /// <summary>
    /// Peeks at the current byte without moving the cursor.
    /// </summary>
    public byte accessByte()
    {
        if ((this.m_nIndex + 1) > base.Count)
        {
            return 0;
        }
        return base[this.m_nIndex];
    }

    public byte getByte()
    {
        if ((this.m_nIndex + 1) > base.Count)
        {
            return 0;
        }
        byte ret = base[this.m_nIndex];
        this.m_nIndex++;
        return ret;
    }

    public string getString(int nCount)
    {
        if ((this.m_nIndex + 1) > base.Count)
        {
            return null;
        }
        if ((nCount < 0) || (nCount > (base.Count - this.m_nIndex)))
        {
            return null;
        }
        byte[] dst = new byte[nCount];
        base.CopyTo(this.m_nIndex, dst, 0, nCount);
        string result = COM.GameEncoding().GetString(dst);
        this.m_nIndex += nCount;
        // Steps over the 0 terminator that CreatePack.addString writes after the text, so a string
        // of nCount bytes consumes nCount + 1.
        this.addMove(1);
        return result;
    }

    public byte[] getBytes(int nCount)
    {
        if ((nCount < 0) || (nCount > (base.Count - this.m_nIndex)))
        {
            return null;
        }
        byte[] dst = new byte[nCount];
        base.CopyTo(this.m_nIndex, dst, 0, nCount);
        this.m_nIndex += nCount;
        return dst;
    }

    /// <summary>
    /// Reads n bytes as a little-endian number; past the end it returns 0 without moving, as getByte does.
    /// </summary>
    private ulong getLE(int n)
    {
        if ((this.m_nIndex + n) > base.Count)
        {
            return 0;
        }
        ulong ret = 0;
        for (int i = n - 1; i >= 0; i--)
        {
            // Walks from the highest byte down: bytes 34 12 give 0x12 first, then 0x1234.
            ret = (ret << 8) | base[this.m_nIndex + i];
        }
        this.m_nIndex += n;
        return ret;
    }

    public ushort getShort() => (ushort)this.getLE(2);

    public uint getInt() => (uint)this.getLE(4);

    public ulong getInt64() => this.getLE(8);

    /// <summary>
    /// Reinterprets the 4 bytes as an IEEE single instead of converting the integer's value.
    /// </summary>
    public float getFloat() => BitConverter.Int32BitsToSingle((int)this.getLE(4));

    public string getString_byte()
    {
        byte len = this.getByte();
        return this.getString(len);
    }

    public string getString_word()
    {
        ushort len = this.getShort();
        return this.getString(len);
    }
}
