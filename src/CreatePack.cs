using System;
using System.Collections.Generic;
using Common;

public partial class CreatePack : List<byte>
{
    public CreatePack()
    {
    }

    public void addByte(byte val)
    {
        base.Add(val);
    }

    /// <summary>
    /// Appends the low n bytes of val, least significant first (little-endian).
    /// </summary>
    private void addLE(ulong val, int n)
    {
        for (int i = 0; i < n; i++)
        {
            base.Add((byte)(val >> (8 * i)));
        }
    }

    public void addShort(ushort val) => this.addLE(val, 2);

    public void addInt(uint val) => this.addLE(val, 4);

    /// <summary>
    /// Reserves the 4-byte total length at the front; the caller then adds the group (addShort)
    /// and the sub-command (addByte), and createOver fills the length in.
    /// </summary>
    public void createHeader() => base.InsertRange(0, new byte[4]);

    /// <summary>
    /// Writes the total packet length, header included, into the reserved first 4 bytes.
    /// </summary>
    public void createOver()
    {
        for (int i = 0; i < 4; i++)
        {
            base[i] = (byte)((uint)base.Count >> (8 * i));
        }
    }

    public void addArray(byte[] array)
    {
        base.AddRange(array);
    }

    /// <summary>
    /// A nonzero len caps the byte count; a zero terminator is always appended, so up to len plus
    /// one bytes are written.
    /// </summary>
    public void addString(string val, ushort len = 0)
    {
        byte[] src = COM.GameEncoding().GetBytes(val);
        if ((len > 0) && (src.Length > len))
        {
            byte[] destinationArray = new byte[len];
            Array.Copy(src, 0, destinationArray, 0, len);
            base.AddRange(destinationArray);
            this.addByte(0);
        }
        else
        {
            base.AddRange(src);
            this.addByte(0);
        }
    }

    /// <summary>
    /// Writes a 16-bit length, then the bytes, then a zero terminator that the length does not
    /// count.
    /// </summary>
    public void addString_word(string val, ushort len = 0)
    {
        byte[] src = COM.GameEncoding().GetBytes(val);
        if ((len > 0) && (src.Length > len))
        {
            this.addShort(len);
            byte[] destinationArray = new byte[len];
            Array.Copy(src, 0, destinationArray, 0, len);
            base.AddRange(destinationArray);
            this.addByte(0);
        }
        else
        {
            this.addShort((ushort)src.Length);
            base.AddRange(src);
            this.addByte(0);
        }
    }
}
