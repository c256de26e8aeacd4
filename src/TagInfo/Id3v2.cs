/*
 * Parses a version 2 tag at the start of a file into song fields. Read opens the file, and
 * ReadHeader checks the "ID3" marker and computes where the tag ends. ReadFrames then stores each
 * frame in framesHash under its ID until padding or the tag's end. ParseSongInfoFrames picks the
 * text frames whose IDs match the tag's version and decodes them through GetTextFrameInfo, which
 * keeps only the text of the comment frame.
 */
using System;
using IO = System.IO;
using System.Text;
using System.Collections;	//Hashtable

using Common;	//Utils.TryParse

namespace TagInfo
{
	/// <summary>
	/// This class provides ID3v2 support.
	/// </summary>
	public class Id3v2
	{
		private const int HEADER_SIZE = 10;

		#region Public Enums

		/// <summary>
		/// This enum is used to describe flags for the ID3v2 tag as
		/// a whole.
		/// </summary>
		public enum FlagType : byte {
			Unsynchronisation		= 0x80,
			ExtendedHeaderPresent	= 0x40,
			ExperimentalIndicator	= 0x20,
			FooterPresent			= 0x10,
			//For Extended Header
			ExtTagIsUpdate			= 0x80,
			/// <summary>
			/// These share bit values with the header members above, and IsFlagSet tests them only
			/// against the header's Flags byte.
			/// </summary>
			ExtCrcPresent			= 0x40,
			ExtRestrictions			= 0x20,
		}

		#endregion
		
		#region Public Properties
		public string File;
		public bool HasTag;
		public string Title;
		public string Artist;
		public string Album;
		public string Year;
		public string Comment;
		public string Genre;
		public string	TrackString; 
		public string TotalTracks;
		public byte	Flags;
		public uint Size;
		public byte	Version;		//ID3vX.X
		public byte	Revision;
		public uint ExtHeaderSize;


	public byte Track {
		get {	return (byte)Utils.TryParse0(TrackString); }
	}
		public Hashtable framesHash;

		#endregion
		
		#region Private Properties

		#region Static Objects
		
		private static Encoding[] Encodings = new Encoding [] {
			Encoding.GetEncoding (28591),//Latin-1
			Encoding.Unicode,
			Encoding.BigEndianUnicode,
			Encoding.UTF8};

		#endregion
		
		#endregion
		
		#region Public Methods

		///	<summary>
		///		Determines whether or not a specified flag or set of flags
		///		are set.
		///	</summary>
		///	<param name="flag">
		///		A <see cref="FlagType" /> value containing the flag or flags
		///		to look for.
		///	</param>
		///	<returns>
		///		<c>true</c> if the specified flag or flags are set.
		///		<c>false</c> otherwise.
		///	</returns>
		public bool IsFlagSet (FlagType flag) {
			// Returns true when any bit of flag is set, so a combined value does not need all of
			// its bits set.
			return (Flags & (byte) flag) > 0;
		}


		#endregion
		
		public Id3v2 ()
		{
			File = "";
			HasTag = false;
			Flags = 0;
			Size = 0;
			Version = 0;
			Revision = 0;
			Title = "";
			Artist = "";
			Album = "";
			Year = "";
			Comment = "";
			Genre = "";
			TrackString = "";
			TotalTracks = "";
			ExtHeaderSize = 0;
			framesHash = new Hashtable ();
		}

		#region Read

		public static uint DecodeSyncSafeNumber (byte[] bytes)
		{
			uint ret = 0;
			for (int i = 0; i < bytes.Length; i++) {
				// Only the low seven bits of each byte count: bytes 00 00 02 01 give (2 << 7) | 1
				// = 257.
				ret = (ret << 7) | (bytes[i] & 0x7Fu);
			}
			return ret;
		}

		private string GetTextFrameInfo (string frameName, bool isComment = false)
		{
			if (framesHash.Contains (frameName)) {
				byte[] data = ((Id3v2Frame)framesHash[frameName]).Data;
				// A comment frame's text starts after the encoding byte and 3 bytes of language.
				int start = isComment ? 4 : 1;
				if (data == null || data.Length < start)
					return "";
				int EncodingIndex = data[0];
				// The first data byte selects the decoder from Encodings. Any other value gives an
				// empty string.
				if (EncodingIndex <= 3) {
					string ret = Encodings [EncodingIndex].GetString (data, start, data.Length - start);	//Encoding byte (and a comment's language) not part of string
					// A comment's short description ends at the first null; the comment follows it.
					if (isComment)
						ret = ret.Substring (ret.IndexOf ('\0') + 1);
					// Byte-order marks and terminating nulls are removed from both ends.
					char[] trimChars = { '\xFFFE', '\xFEFF', '\0' };	//Null and Unicode mark removal here
					ret = ret.Trim (trimChars);
					return ret.Trim ();
				}
			}
			return "";
		}

		public void Read(string file)
		{
			File = file;
			IO.BinaryReader br;
			try {
				br = new IO.BinaryReader (new IO.FileStream (File, IO.FileMode.Open, IO.FileAccess.Read));
			}
			catch (Exception) {
				// A file that cannot be opened leaves HasTag false and every field empty.
				return;
			}
			// The file is closed even when a corrupt tag makes a read throw.
			try {
				ReadHeader (br);

				if (HasTag) {
					if (IsFlagSet (FlagType.ExtendedHeaderPresent)) ReadExtendedHeader (br);
					ReadFrames (br);
					if (IsFlagSet (FlagType.FooterPresent)) ReadFooter (br);
				}
				// This runs even when there is no tag; with framesHash empty, every field becomes an
				// empty string.
				ParseSongInfoFrames ();
			} finally {
				br.Close ();
			}
		}

		private void ReadHeader (IO.BinaryReader br)
		{
			HasTag = false;
			// HasTag stays false if the file is shorter than the header, lacks the marker, has a
			// major version other than 2, 3 or 4, or declares a tag longer than the file.
			if (br.BaseStream.Length < HEADER_SIZE) return;
			string str = new string (Encoding.ASCII.GetChars (br.ReadBytes(3)));

			if (str != "ID3") return;

			Version = br.ReadByte();
			Revision = br.ReadByte();
			Flags = br.ReadByte();			
			// Size includes the 10-byte header, so it is the stream offset where the frames end. A
			// size field of 257 gives 267.
			Size = DecodeSyncSafeNumber (br.ReadBytes(4)) + HEADER_SIZE;
			if (Size > br.BaseStream.Length) return;
			if (Version < 2 || Version > 4) return;	//Id3v2Frame reads no other version's frames

			HasTag = true;
		}				

		private void ReadFrames(IO.BinaryReader br)
		{
			while (true) {
				Id3v2Frame id3v2Frame = Id3v2Frame.Read (br, Version);
				if (id3v2Frame.IsPadding) {
					// Padding fills the rest of the tag, so the reader jumps to the tag's end.
					br.BaseStream.Position = Size;	//If paddings, only to have no pb with frames size (is the case for some files)
					break;
				}
				try {
					// Hashtable.Add throws on a repeated ID, and that exception is dropped so the
					// earlier frame is kept.
					framesHash.Add (id3v2Frame.Id, id3v2Frame);	//Some files contain the same frame twice
				} catch (Exception) {}
				// A tag without padding ends right after its last frame.
				if (br.BaseStream.Position >= Size)	//Done because of tags version 3 B0 0~3 bug...
					break;
			}
		}

		private void ReadFooter (IO.BinaryReader br)
		{}
		
		private void ReadExtendedHeader (IO.BinaryReader br)
		{
			// Version 3 stores the size as a plain number that leaves out its own 4 bytes; version 4
			// stores it sync-safe and counts the whole extended header. Past the size and the two
			// flag bytes, the rest is skipped.
			byte[] sizeBytes = br.ReadBytes(4);
			ExtHeaderSize = (Version == 3) ? Id3v2Frame.DecodeNumber (sizeBytes) : DecodeSyncSafeNumber (sizeBytes);
			br.ReadBytes(2);	//Flags not used
			br.ReadBytes((int)ExtHeaderSize - ((Version == 3) ? 2 : 6));	//Contains data as padding, data size, CRC data... to skip
		}

		private void ParseSongInfoFrames ()
		{
			if (Version == 2) {
				Title = GetTextFrameInfo ("TT2");
				Artist = GetTextFrameInfo ("TP1");
				Album = GetTextFrameInfo ("TAL");
				Year = GetTextFrameInfo ("TYE");
				TrackString = GetTextFrameInfo ("TRK");
				Genre = GetTextFrameInfo ("TCO");
				Comment = GetTextFrameInfo ("COM", true);
			} else {
				Title = GetTextFrameInfo ("TIT2");
				Artist = GetTextFrameInfo ("TPE1");
				Album = GetTextFrameInfo ("TALB");
				Year = GetTextFrameInfo ("TYER");
				TrackString = GetTextFrameInfo ("TRCK");
				Genre = GetTextFrameInfo ("TCON");
				Comment = GetTextFrameInfo ("COMM", true);
			}
			// A numeric genre such as "(17)" loses its parentheses. If the number is from 0 to
			// 255, the value is replaced by the version 1 genre name, unless that name is empty.
			string genreCode = Genre.Trim (new char[] { '(', ')' });
			int igenreCode = Utils.TryParse (genreCode);
			if (igenreCode >= 0 && igenreCode < 256) {
				genreCode = Id3v1.GenreFromCode ((byte)igenreCode);
				if (genreCode != "")
					Genre = genreCode;
			}
			// "3/12" gives TrackString "3" and TotalTracks "12". A value without a slash is left
			// as it is.
			string[] split = TrackString.Split (new char [] {'/'});
			if (split.Length > 1) {
				TrackString = split [0];
				TotalTracks = split [1];
			}
		}
		#endregion
	}
}
