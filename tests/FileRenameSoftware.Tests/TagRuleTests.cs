/*
 * Checks how ID3 tags are read from files built byte by byte by Tags: version 2.2, 2.3 and 2.4
 * frames, version 1 tags, and how Id3Combined merges them. Each read writes the bytes to a
 * temporary ".mp3" file, runs the reader on it and deletes the file afterwards. The tests cover
 * track and genre parsing, text encodings, frame sizes, and tags that are too short, overrun the
 * file or have an unknown version.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TagInfo;
using Xunit;

/// <summary>
/// How the version 2 and version 1 tags are read and merged.
/// </summary>
public class TagRuleTests
{
    /// <summary>
    /// The file is deleted in the finally block even when the read or the reader's constructor
    /// throws.
    /// </summary>
    static T Read<T>(byte[] data, Action<T, string> read) where T : new()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mp3");
        File.WriteAllBytes(file, data);
        try
        {
            T tag = new T();
            read(tag, file);
            return tag;
        }
        finally
        {
            File.Delete(file);
        }
    }

    static Id3v2 ReadV2(byte[] data) => Read<Id3v2>(data, (tag, file) => tag.Read(file));

    static Id3Combined ReadCombined(byte[] data) => Read<Id3Combined>(data, (tag, file) => tag.Read(file));

    [Fact]
    public void Version22FramesTrackAndNumericGenre()
    {
        // "3/12" is split into track and total, and "(17)" is looked up by its number.
        Id3v2 tag = ReadV2(Tags.V2(2, 10, 0, Tags.Frame("TT2", "Title"), Tags.Frame("TP1", "Artist"),
            Tags.Frame("TAL", "Album"), Tags.Frame("TYE", "2001"), Tags.Frame("TRK", "3/12"), Tags.Frame("TCO", "(17)")));
        Assert.True(tag.HasTag);
        Assert.Equal(new[] { "Title", "Artist", "Album", "2001", "3", "12", "Rock" },
            new[] { tag.Title, tag.Artist, tag.Album, tag.Year, tag.TrackString, tag.TotalTracks, tag.Genre });
        Assert.Equal(3, tag.Track);
    }

    [Fact]
    public void Version23WithPaddingTextGenreAndUtf16()
    {
        // Encoding byte 1, a little-endian byte order mark, "A" and "é" in UTF-16, then a two-byte
        // terminator.
        byte[] utf16 = { 1, 0xFF, 0xFE, (byte)'A', 0, (byte)'\xe9', 0, 0, 0 };
        Id3v2 tag = ReadV2(Tags.V2(3, 40, 0, Tags.Frame("TCON", "Rock"), Tags.Frame("TPE1", utf16)));
        Assert.True(tag.HasTag);
        Assert.Equal("Rock", tag.Genre);
        Assert.Equal("A\u00e9", tag.Artist);
    }

    [Fact]
    public async Task NoTagInAShortFileOrPastTheEnd()
    {
        // Five bytes are shorter than the ten-byte header, so no tag is found.
        Assert.False(ReadV2(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0 }).HasTag);
        // The size field claims 100 bytes past the end of the file, so the tag is rejected and
        // Title is empty rather than null.
        Id3v2 tag = ReadV2(Tags.V2(3, 0, 100, Tags.Frame("TIT2", "Title")));
        Assert.False(tag.HasTag);
        Assert.Equal("", tag.Title);

        // A major version the frame reader does not know is no tag, and the read ends.
        Task<Id3v2> unknown = Task.Run(() => ReadV2(Tags.V2(5, 10, 0, Tags.Frame("TIT2", "Title"))));
        Assert.Same(unknown, await Task.WhenAny(unknown, Task.Delay(5000)));
        Assert.False((await unknown).HasTag);
    }

    [Fact]
    public void Version1TracksAndGenres()
    {
        string comment = new string('c', 30);
        // A 30-character comment fills byte 126 as well, so it reads as comment text and no track
        // is given.
        Id3Combined tag = ReadCombined(Tags.File(new byte[0], Tags.V1("Old", "1990", comment, 0, 17)));
        Assert.True(tag.HasId3v1);
        Assert.Equal(new[] { "Old", "1990", comment, "", "Rock" }, new[] { tag.Title, tag.Year, tag.Comment, tag.TrackString, tag.Genre });

        // Track 7 sits in byte 126 and shortens the comment, and genre 200 gives an empty genre.
        tag = ReadCombined(Tags.File(new byte[0], Tags.V1("Old", "1990", "short", 7, 200)));
        Assert.Equal(new[] { "short", "7", "" }, new[] { tag.Comment, tag.TrackString, tag.Genre });
        Assert.Equal(7, tag.Track);
    }

    [Fact]
    public void Version1FillsOnlyWhatVersion2LeftEmpty()
    {
        byte[] v2 = Tags.V2(3, 10, 0, Tags.Frame("TIT2", "New"));
        // Title comes from version 2, while year and genre, missing there, come from version 1.
        Id3Combined tag = ReadCombined(Tags.File(v2, Tags.V1("Old", "1990", "", 0, 17)));
        Assert.True(tag.HasId3v2 && tag.HasId3v1);
        Assert.Equal(new[] { "New", "1990", "Rock" }, new[] { tag.Title, tag.Year, tag.Genre });

        // The extension check ignores case, and a name without an extension fails.
        Assert.True(Id3Combined.IsId3FileFormat("song.MP3"));
        Assert.False(Id3Combined.IsId3FileFormat("song"));
    }

    [Fact]
    public void FramesAfterALargeFrameAreRead()
    {
        // 3000 is more than 127, so reading the plain size as sync-safe would give a different
        // length and lose the frames after the picture.
        byte[] picture = new byte[3000];
        Id3Combined tag = ReadCombined(Tags.V2(2, 10, 0, Tags.Frame("TT2", "Mid Song"), Tags.Frame("PIC", picture),
            Tags.Frame("TP1", "Artist"), Tags.Frame("TRK", "4")));
        Assert.Equal(new[] { "Mid Song", "Artist", "4" }, new[] { tag.Title, tag.Artist, tag.TrackString });

        tag = ReadCombined(Tags.V2(3, 10, 0, Tags.Frame("TIT2", "Mid Song"), Tags.Frame("APIC", picture),
            Tags.Frame("TPE1", "Artist"), Tags.Frame("TALB", "Album"), Tags.Frame("TRCK", "4")));
        Assert.Equal(new[] { "Mid Song", "Artist", "Album", "4" }, new[] { tag.Title, tag.Artist, tag.Album, tag.TrackString });

        // Version 2.4 sizes stay sync-safe: 200 is stored as 01 48.
        byte[] apic = Encoding.ASCII.GetBytes("APIC").Concat(new byte[] { 0, 0, 1, 0x48, 0, 0 }).Concat(new byte[200]).ToArray();
        // Read as a plain size, 01 48 would be 328 and run past the 200 data bytes.
        tag = ReadCombined(Tags.V2(4, 10, 0, Tags.Frame("TIT2", "Mid Song"), apic, Tags.Frame("TPE1", "Artist")));
        Assert.Equal(new[] { "Mid Song", "Artist" }, new[] { tag.Title, tag.Artist });
    }

    [Fact]
    public void CommentFrameGivesTheTextAlone()
    {
        // Encoding 0, language "eng", an empty description ended by a zero byte, then the text.
        byte[] latin1 = new byte[] { 0 }.Concat(Encoding.ASCII.GetBytes("eng\0Nice tune")).ToArray();
        Assert.Equal("Nice tune", ReadCombined(Tags.V2(3, 10, 0, Tags.Frame("COMM", latin1))).Comment);

        // The "About" description is dropped, and only the text after it is returned.
        byte[] utf16 = new byte[] { 1 }.Concat(Encoding.ASCII.GetBytes("eng")).Concat(Encoding.Unicode.GetBytes("\uFEFFAbout\0\uFEFFNice tune\0")).ToArray();
        Assert.Equal("Nice tune", ReadCombined(Tags.V2(3, 10, 0, Tags.Frame("COMM", utf16))).Comment);
    }
}
