/*
 * Reads one frame from a tag's frame area, starting at the frame's first byte and leaving the
 * reader just past its body. The widths of the ID and size follow the version passed in: 3 bytes
 * for version 2, and 4 for versions 3 and 4. For versions 3 and 4, two flag bytes are merged into
 * the single Flags byte. A frame whose ID is all zero bytes comes back marked as padding, which
 * tells the caller to stop reading frames.
 */
using System;
using IO = System.IO;

namespace TagInfo
{
	/// <summary>
	///    This class represents a single ID3v2 frame.
	/// </summary>
	public class Id3v2Frame
	{
		#region Public Enums

		/// <summary>
		///    This enum is used to describe the flags of an ID3v2 frame.
		/// </summary>
		public enum FlagType : byte
		{
			TagAlterPreservation	= 0x80,
			FileAlterPreservation	= 0x40,
			ReadOnly				= 0x20,
			GroupingIdentity		= 0x10,
			Compression				= 0x08,
			Encryption				= 0x04,
			Unsynchronisation		= 0x02,
			DataLengthIndicator		= 0x01
		}

		#endregion

		#region Public Properties

		public string Id;
		/// <value>
		///    Contains the size of the frame.
		/// </value>
		public uint Size;

		/// <value>
		///    Contains the flags for the frame.
		/// </value>
		public byte Flags;
		
		/// <summary>
		///    Gets whether or not a particular <see cref="FlagType" />
		///    has been enabled for the current instance.
		/// </summary>
		/// <param name="flag">
		///    A <see cref="FlagType" /> value specifying the flag to
		///    check.
		/// </param>
		/// <returns>
		///    A <see cref="bool" /> value specifying whether or not
		///    <paramref name="flag" /> is set.
		/// </returns>
		public bool IsFlagSet (FlagType flag)
		{
			return (Flags & (byte) flag) > 0;
		}

		#endregion
		
		public Id3v2Frame ()
		{
			Id = "";
			Size = 0;
			Flags = 0;
			Data = null;
			Version = 0;
			IsPadding = false;
		}

		public byte[] Data;
		public int Version;
		public bool IsPadding;

		internal static uint DecodeNumber (byte[] bytes)
		{
			uint ret = 0;
			for (int i = 0; i < bytes.Length; i++)
				ret = (ret << 8) | bytes[i];
			return ret;
		}

		public static Id3v2Frame Read (IO.BinaryReader br, int version)
		{
			Id3v2Frame id3v2Frame = new Id3v2Frame ();

			id3v2Frame.Version = version;
			switch (version) {
			case 2:
				id3v2Frame.Id = new string (br.ReadChars (3));
				break;
			case 3:
			case 4:
				id3v2Frame.Id = new string (br.ReadChars (4));
				break;
			}

			// Padding returns before the size is read, so the reader has only moved past the ID.
			if (id3v2Frame.Id == "\0\0\0" || id3v2Frame.Id == "\0\0\0\0") {	//Another option for padding is to check Size==0
				id3v2Frame.IsPadding = true;
				return id3v2Frame;
			}

			// Only version 4 stores the size as a sync-safe number; versions 2 and 3 store it as a
			// plain big-endian number.
			switch (version) {
			case 2:
				id3v2Frame.Size = DecodeNumber (br.ReadBytes(3));
				break;
			case 3:
				id3v2Frame.Size = DecodeNumber (br.ReadBytes(4));
				break;
			case 4:
				id3v2Frame.Size = Id3v2.DecodeSyncSafeNumber (br.ReadBytes(4));
				break;
			}
			switch (version) {
			case 3:
				id3v2Frame.Flags = br.ReadByte();
				byte read = br.ReadByte();
				// The second flag byte's bits are shifted into the low bits: for read = 0x80,
				// (0x40 & 0x10) is 0 and (0x08 & 0xC) is 0x8, so 0x08 is OR'd in.
				id3v2Frame.Flags |= (byte)(((read >> 1) & 0x10) | ((read >> 4) & 0xC));
				break;
			case 4:
				id3v2Frame.Flags = (byte)(br.ReadByte() << 1);	//Format flags for compatibility
				read = br.ReadByte();
				// For read = 0x48, (0x12 & 0x10) gives 0x10 and (0x48 & 0xF) gives 0x8, so 0x18 is
				// OR'd in.
				id3v2Frame.Flags |= (byte)(((read >> 2) & 0x10) | (read & 0xF));
				break;
			}

			// Only bodies of 1 to 255 bytes are kept. Larger ones are skipped with Data left null,
			// which GetTextFrameInfo turns into an empty string.
			if (id3v2Frame.Size!=0 && id3v2Frame.Size<256) id3v2Frame.Data = br.ReadBytes((int)id3v2Frame.Size);
			else br.BaseStream.Seek(id3v2Frame.Size, IO.SeekOrigin.Current);

			return id3v2Frame;
		}
	}
}
