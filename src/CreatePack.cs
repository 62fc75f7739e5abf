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
