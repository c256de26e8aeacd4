/*
 * Merges the two tag formats into one set of song fields for a file whose extension is in the
 * supported list. Read fills the fields from the version 2 tag first. Unless every field is
 * already set, it then lets the version 1 tag fill only the fields that are still empty.
 * ReplaceInvalidChars is meant to be called after Read, and it rewrites every field in place.
 */
using System;
using Common;	//TryParse

namespace TagInfo
{
	public class Id3Combined		
	{		
	//Properties
		public static System.Collections.Hashtable Id3ExtList;
		public string	File;
		public bool	HasId3v1; public bool	HasId3v2;
		public string	Title;
		public string	Artist;
		public string	Album;
		public string Year;
		public string Comment;
		public string Genre;
		public string TrackString; public byte	   Track {
			// Read compares this value with 0 to decide whether the track still needs filling.
			get { return (byte)Utils.TryParse0(TrackString); }
		}
		public bool HasTag {
			get {
				if (HasId3v1) return true;
				return HasId3v2;
			}
		}

		public static bool IsId3FileFormat(string file)
		{			
			// The extension set is built on the first call and shared by every instance
			// afterwards.
			if (Id3ExtList == null) {			//Initialize
				Id3ExtList = new System.Collections.Hashtable ();
				Id3ExtList.Add (".mp3", null);
				Id3ExtList.Add (".mp2", null);
				Id3ExtList.Add (".mp1", null);
				Id3ExtList.Add (".wma", null);
				Id3ExtList.Add (".wav", null);
				Id3ExtList.Add (".ogg", null);
				Id3ExtList.Add (".mpc", null);
	  		Id3ExtList.Add (".mp+", null);
			}
			// The extension is lowercased, so ".MP3" matches. A file with no extension gives an
			// empty string and is rejected.
			string extension = System.IO.Path.GetExtension (file).ToLower();
			if (Id3ExtList.Contains (extension))
				return true;
			return false;
		}

//Constructors
		public Id3Combined()
		{
			File = "";
			HasId3v1 = HasId3v2 = false;
			Title = "";
			Artist = "";
			Album = "";
			Year = "";
			Comment = "";
			TrackString = "";
			Genre = "";
		}
		
//Public methods
		public void Read(string file)
		{		
			File = file;
			// An unsupported file keeps every field empty and both Has flags false.
			if (!IsId3FileFormat (file))
				return;

			Id3v2 id3v2 = new Id3v2 ();
			id3v2.Read (File);
			HasId3v2 = id3v2.HasTag;
			if (id3v2.HasTag) {
				Title = id3v2.Title;
				Artist = id3v2.Artist;
				Album = id3v2.Album;
				Year = id3v2.Year;
				Comment = id3v2.Comment;
				TrackString = id3v2.TrackString;
				Genre = id3v2.Genre;
			}
			// Version 1 is read only when at least one field is empty or Track is 0.
			if (Title != "" && Artist != "" && Album != "" && Year != "" && Comment != "" && Track != 0 && Genre != "")
				return;

			Id3v1 id3v1 = new Id3v1 ();
			id3v1.Read (File);
			HasId3v1 = id3v1.HasTag;
			// A field takes its version 1 value only when version 2 left it empty, so a non-empty
			// version 2 value is never replaced.
			if (id3v1.HasTag) {
				if (Title == "")
					Title = id3v1.Title;
				if (Artist == "")
					Artist = id3v1.Artist;
				if (Album == "")
					Album = id3v1.Album;
				if (Year == "")
					Year = id3v1.Year;
				if (Comment == "")
					Comment = id3v1.Comment;
				if (TrackString == "")
					TrackString = id3v1.TrackString;
				if (Genre == "")
					Genre = id3v1.Genre;
			}
		}

	//Private methods
		private string ReplaceInvalidChars (string str)
		{
			// Backslash, slash, colon, question mark and asterisk each become a dot, so "AC/DC"
			// becomes "AC.DC".
			str = str.Replace('\\', '.');
			str = str.Replace('/', '.');
			str = str.Replace(':', '.');
			str = str.Replace('?', '.');
			return str.Replace('*', '.');
		}

	//Public methods
		public void ReplaceInvalidChars ()
		{
			Title = ReplaceInvalidChars (Title);
			Artist = ReplaceInvalidChars (Artist);
			Album = ReplaceInvalidChars (Album);
			Year = ReplaceInvalidChars (Year);
			Comment = ReplaceInvalidChars (Comment);
			TrackString = ReplaceInvalidChars (TrackString);
			Genre = ReplaceInvalidChars (Genre);
		}
	}
}
