// Stands in for the game server's packet codec. It follows the client's own CreatePack/ParsePack:
// little-endian, header u32 total length (header included) + u16 group + u8 sub; strings are u16 byte
// length, GBK bytes, then one 0 the length does not count.
using System.Text;

namespace GameServer;

sealed class PackWriter
{
    public static readonly Encoding Gbk = GetGbk();
    static Encoding GetGbk() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); return Encoding.GetEncoding(936); }

    readonly List<byte> b = new List<byte>();
    public readonly ushort Group; public readonly byte Sub;
    public PackWriter(ushort group, byte sub) { Group = group; Sub = sub; }

    PackWriter LE(ulong v, int n) { for (int i = 0; i < n; i++) b.Add((byte)(v >> (8 * i))); return this; }
    public PackWriter U8(int v) { b.Add((byte)v); return this; }
    public PackWriter U16(int v) => LE((ulong)v, 2);
    public PackWriter U32(long v) => LE((ulong)v, 4);
    public PackWriter U64(long v) => LE((ulong)v, 8);
    public PackWriter F32(float v) => LE((uint)BitConverter.SingleToInt32Bits(v), 4);
    public PackWriter Str(string s) { byte[] a = Gbk.GetBytes(s ?? ""); U16(a.Length); b.AddRange(a); b.Add(0); return this; }

    public byte[] ToArray()
    {
        var all = new List<byte>(b.Count + 7);
        uint len = (uint)(b.Count + 7);
        for (int i = 0; i < 4; i++) all.Add((byte)(len >> (8 * i)));
        all.Add((byte)Group); all.Add((byte)(Group >> 8)); all.Add(Sub);
        all.AddRange(b);
        return all.ToArray();
    }
}

sealed class PackReader
{
    readonly byte[] b; int i;
    public PackReader(byte[] body) { b = body; }
    ulong LE(int n) { if (i + n > b.Length) return 0; ulong v = 0; for (int k = n - 1; k >= 0; k--) v = (v << 8) | b[i + k]; i += n; return v; }
    public byte U8() => (byte)LE(1);
    public ushort U16() => (ushort)LE(2);
    public uint U32() => (uint)LE(4);
    public string Str()
    {
        int n = U16();
        if (i + n > b.Length) return "";
        string s = PackWriter.Gbk.GetString(b, i, n);
        i += n + 1;
        return s;
    }
}
