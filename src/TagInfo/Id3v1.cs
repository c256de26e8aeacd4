/*
 * Parses the 128-byte version 1 tag at the end of a file into song fields: "TAG", 30 bytes title,
 * 30 artist, 30 album, 4 year, 30 comment and 1 genre byte. When the comment's 29th byte is 0 and
 * its 30th is not, the 30th is the track (version 1.1). Text is Latin-1, trimmed of nulls and
 * spaces.
 */
using System;
using IO = System.IO;
using System.Text;

namespace TagInfo
{
	/// <summary>
	/// This class provides ID3v1 support.
	/// </summary>
	public class Id3v1
	{
		private const int TAG_SIZE = 128;

		#region Public Properties
		public bool HasTag;
		public string Title;
		public string Artist;
		public string Album;
		public string Year;
		public string Comment;
		public string TrackString;
		public string Genre;
		#endregion

		#region Private Properties

		private static Encoding Latin1 = Encoding.GetEncoding (28591);

		private static string[] Genres = new string [] {
			"Blues", "Classic Rock", "Country", "Dance", "Disco", "Funk", "Grunge", "Hip-Hop",
			"Jazz", "Metal", "New Age", "Oldies", "Other", "Pop", "R&B", "Rap", "Reggae", "Rock",
			"Techno", "Industrial", "Alternative", "Ska", "Death Metal", "Pranks", "Soundtrack",
			"Euro-Techno", "Ambient", "Trip-Hop", "Vocal", "Jazz+Funk", "Fusion", "Trance",
			"Classical", "Instrumental", "Acid", "House", "Game", "Sound Clip", "Gospel", "Noise",
			"AlternRock", "Bass", "Soul", "Punk", "Space", "Meditative", "Instrumental Pop",
			"Instrumental Rock", "Ethnic", "Gothic", "Darkwave", "Techno-Industrial", "Electronic",
			"Pop-Folk", "Eurodance", "Dream", "Southern Rock", "Comedy", "Cult", "Gangsta", "Top 40",
			"Christian Rap", "Pop/Funk", "Jungle", "Native American", "Cabaret", "New Wave",
			"Psychadelic", "Rave", "Showtunes", "Trailer", "Lo-Fi", "Tribal", "Acid Punk",
			"Acid Jazz", "Polka", "Retro", "Musical", "Rock & Roll", "Hard Rock",
			//Winamp extensions
			"Folk", "Folk-Rock", "National Folk", "Swing", "Fast Fusion", "Bebob", "Latin",
			"Revival", "Celtic", "Bluegrass", "Avantgarde", "Gothic Rock", "Progressive Rock",
			"Psychedelic Rock", "Symphonic Rock", "Slow Rock", "Big Band", "Chorus",
			"Easy Listening", "Acoustic", "Humour", "Speech", "Chanson", "Opera", "Chamber Music",
			"Sonata", "Symphony", "Booty Bass", "Primus", "Porn Groove", "Satire", "Slow Jam",
			"Club", "Tango", "Samba", "Folklore", "Ballad", "Power Ballad", "Rhythmic Soul",
			"Freestyle", "Duet", "Punk Rock", "Drum Solo", "A capella", "Euro-House", "Dance Hall"};

		#endregion

		public Id3v1 ()
		{
			HasTag = false;
			Title = "";
			Artist = "";
			Album = "";
			Year = "";
			Comment = "";
			TrackString = "";
			Genre = "";
		}

		/// <summary>
		/// The standard name of a genre code, "" for a code that has none.
		/// </summary>
		public static string GenreFromCode (byte code)
		{
			if (code < Genres.Length)
				return Genres [code];
			return "";
		}

		#region Read

		private static string GetText (byte[] data, int index, int count)
		{
			char[] trimChars = { '\0', ' ' };
			return Latin1.GetString (data, index, count).Trim (trimChars);
		}

		public void Read (string file)
		{
			byte[] data;
			try {
				using (IO.FileStream fs = new IO.FileStream (file, IO.FileMode.Open, IO.FileAccess.Read)) {
					// A file shorter than a tag has none.
					if (fs.Length < TAG_SIZE)
						return;
					fs.Seek (-TAG_SIZE, IO.SeekOrigin.End);
					data = new IO.BinaryReader (fs).ReadBytes (TAG_SIZE);
				}
			}
			catch (Exception) {
				// A file that cannot be opened leaves HasTag false and every field empty.
				return;
			}
			if (Encoding.ASCII.GetString (data, 0, 3) != "TAG")
				return;

			HasTag = true;
			Title = GetText (data, 3, 30);
			Artist = GetText (data, 33, 30);
			Album = GetText (data, 63, 30);
			Year = GetText (data, 93, 4);
			if (data [125] == 0 && data [126] != 0) {	//Version 1.1: the comment's last byte is the track
				Comment = GetText (data, 97, 28);
				TrackString = data [126].ToString ();
			} else
				Comment = GetText (data, 97, 30);
			Genre = GenreFromCode (data [127]);
		}

		#endregion
	}
}
