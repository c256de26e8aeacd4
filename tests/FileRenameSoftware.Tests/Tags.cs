using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Builds tag bytes for test files.
/// </summary>
static class Tags
{
    static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    /// <summary>A text frame in encoding 0; three-letter IDs make a version 2.2 frame. Sizes are plain big-endian, as in 2.2 and 2.3.</summary>
    public static byte[] Frame(string id, string text) => Frame(id, new byte[] { 0 }.Concat(Latin1.GetBytes(text)).ToArray());

    public static byte[] Frame(string id, byte[] data)
    {
        List<byte> frame = new List<byte>(Encoding.ASCII.GetBytes(id));
        if (id.Length == 3)
            frame.AddRange(new byte[] { 0, (byte)(data.Length >> 8), (byte)data.Length });
        else
            frame.AddRange(new byte[] { 0, 0, (byte)(data.Length >> 8), (byte)data.Length, 0, 0 });
        frame.AddRange(data);
        return frame.ToArray();
    }

    /// <summary>A version 2 tag whose size field says sizeOver more than its frames and padding hold.</summary>
    public static byte[] V2(byte version, int padding, int sizeOver, params byte[][] frames)
    {
        byte[] body = frames.SelectMany(f => f).Concat(new byte[padding]).ToArray();
        int size = body.Length + sizeOver;
        byte[] header = { (byte)'I', (byte)'D', (byte)'3', version, 0, 0, 0, 0, (byte)(size >> 7), (byte)(size & 0x7F) };
        return header.Concat(body).ToArray();
    }

    /// <summary>A version 1 tag; a track other than 0 takes the comment's last byte.</summary>
    public static byte[] V1(string title, string year, string comment, byte track, byte genre)
    {
        byte[] tag = new byte[128];
        Latin1.GetBytes("TAG").CopyTo(tag, 0);
        Latin1.GetBytes(title).CopyTo(tag, 3);
        Latin1.GetBytes(year).CopyTo(tag, 93);
        Latin1.GetBytes(comment).CopyTo(tag, 97);
        if (track != 0)
            tag[126] = track;
        tag[127] = genre;
        return tag;
    }

    /// <summary>A file: the version 2 tag, some silent audio, then the version 1 tag.</summary>
    public static byte[] File(byte[] v2, byte[] v1) => v2.Concat(new byte[64]).Concat(v1).ToArray();
}
