/*
 * Holds one file or directory's name on disk alongside an editable proposed name, applies text
 * edits to the proposed name, and performs the rename. Each public edit reads its working text
 * from NewName with GetName, optionally including the extension, transforms it and writes it back
 * with SetName. Most edits then call RecomputeStatus, so StatusLevel and StatusMessage describe
 * the latest preview. DoRename acts only on a PreviewOk or Warning status, and on success rebuilds
 * OldName from NewName so later edits start from the renamed entry. The special-word list and the
 * random generator are static and shared by every instance, while tag data is read once per
 * instance and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using TagInfo;

namespace LanraVik
{
    /// <summary>
    /// Edits accumulate: each operation starts from the current NewName, so two steps compose. Only
    /// Reset, or a successful DoRename, brings NewName and OldName back in line.
    /// </summary>
    public class FileRenamer
    {
        /// <summary>
        /// The name on disk: the rename source, and the baseline for the 'No Change' and extension
        /// checks.
        /// </summary>
        public FileName OldName;
        /// <summary>
        /// The proposed name being edited, built from OldName through the FileName(FileName)
        /// constructor here and in Reset.
        /// </summary>
        public FileName NewName;
        /// <summary>
        /// Tag data for OldName's path, filled on first use by GetId3Tag and reused by both mp3
        /// operations.
        /// </summary>
        public Id3Combined id3Tag;

        /// <summary>
        /// Written through SetStatus. RecomputeStatus also reads the message text to detect a
        /// standing 'Empty Tags' result.
        /// </summary>
        public string StatusMessage = null;
        public StatusLevelType StatusLevel = StatusLevelType.None;
        /// <summary>
        /// Maps StatusLevel to a display colour: PreviewOk is green, Warning orange and Error red.
        /// None, Success and any other level fall through to black.
        /// </summary>
        public Color StatusColor
        {
            get
            {
                switch (StatusLevel)
                {
                    case StatusLevelType.PreviewOk: return Color.Green;
                    case StatusLevelType.Warning: return Color.Orange;
                    case StatusLevelType.Error: return Color.Red;
                }
                return Color.Black;
            }
        }

        /// <summary>
        /// One generator shared by all instances, so successive Random case changes draw from the
        /// same sequence.
        /// </summary>
        private static Random m_Rand = new Random();

        /// <summary>
        /// Words that CaseDictionary forces to this exact spelling when they appear as whole
        /// space-separated words, matched without regard to case; e.g. 'of' stays lower and 'iv'
        /// becomes 'IV'.
        /// </summary>
        public static string[] DefaultSpecialWords =
            new string[] { 
                "I", "a", "an", "as", "if", "and", "or", "not", "but", "as", "at", "by", 
                "for", "of", "in", "on", "to", "from", "into", "onto", "with", 
                "USA", "UK", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X",
                "XI", "XII", "XIII", "XIV", "XV", "XVI", "XVII", "XVIII", "XIX", "XX"
            };
        /// <summary>
        /// Null means the defaults are in effect. ResetSpecialWords restores null, and
        /// WriteSpecialWords deletes its file in that state.
        /// </summary>
        private static string[] specialWords = null;
        /// <summary>
        /// Reads fall back to DefaultSpecialWords while no custom list is set, so assigning null
        /// through the setter has the same effect as ResetSpecialWords.
        /// </summary>
        public static string[] SpecialWords 
        { 
            get 
            {
                return ( specialWords == null ) ? DefaultSpecialWords : specialWords;
            }
            set
            {
                specialWords = value; 
            }
        }

        /// <summary>
        /// isDir is passed through to FileName; the status stays None with 'No Change' until an
        /// edit runs.
        /// </summary>
        public FileRenamer(string path, string name, bool isDir = false)
        {
            OldName = new FileName(path, name, isDir);
            NewName = new FileName(OldName);
            SetStatus(StatusLevelType.None, "No Change");
        }
        /// <summary>
        /// Discards all pending edits by rebuilding NewName from OldName; the cached id3Tag is left
        /// in place.
        /// </summary>
        public void Reset()
        {
            NewName = new FileName(OldName);
            SetStatus(StatusLevelType.None, "No Change");
        }

        private void SetStatus(StatusLevelType level, string message)
        {
            StatusLevel = level;
            StatusMessage = message;
        }

        /// <summary>
        /// Validates NewName against OldName in priority order, so the first failing check wins:
        /// empty name, a full name of 260 or more characters, a changed extension (compared
        /// ignoring case), forbidden characters, an unchanged name, and otherwise PreviewOk. A name
        /// that is both too long and has a new extension reports only 'Name Too Long'. The tag
        /// carry-over depends on the exact 'Empty Tags' text that Mp3Common and Mp3FreeStyle set.
        /// </summary>
        private void RecomputeStatus()
        {
            // The mp3 step's "Empty Tags" stands through the later steps unless the name is in error.
            StatusLevelType tagLevel = (StatusMessage == "Empty Tags") ? StatusLevel : StatusLevelType.None;
            // Only Name is tested for emptiness, while the length limit applies to FullName, the
            // path later passed to the rename. The explicit character list adds separators, colon
            // and wildcards, which a single name may not contain.
            if (NewName.Name.Length == 0)                                SetStatus(StatusLevelType.Error, "Empty Name");
            else if (NewName.FullName.Length >= 260)                     SetStatus(StatusLevelType.Error, "Name Too Long");
            else if (NewName.Ext.ToLower() != OldName.Ext.ToLower())     SetStatus(StatusLevelType.Warning, "Extension Changed");
            else if (NewName.Name.IndexOfAny(Path.GetInvalidPathChars()) != -1 ||
                NewName.Name.IndexOfAny(new char[] { '\\', '/', ':', '?', '*' }) != -1)  SetStatus(StatusLevelType.Error, "Invalid Characters");
            else if (OldName.Name == NewName.Name)                         SetStatus(StatusLevelType.None, "No Change");
            else                                                      SetStatus(StatusLevelType.PreviewOk, "Preview Ok");

            // The saved tag level is re-applied unless validation produced an Error. A Warning or
            // Error from an empty-tag mp3 rename therefore survives a later clean edit such as a
            // case change, and a PreviewOk result is pulled back to it.
            if (tagLevel != StatusLevelType.None && StatusLevel != StatusLevelType.Error)
                SetStatus(tagLevel, "Empty Tags");
        }

        // Just a simple File.Move except it kind of can handle moving
        // a directory to a new name that differs only be case.
        public static void RenameHelper(string from, string to)
        {
            // An existing file takes the plain File.Move path, including renames of files that
            // change only case.
            if (File.Exists(from))
            {
                File.Move(from, to);
                return;
            }

            // If we are renaming a directory, but only changing the case of the name,
            // must do a 2 step rename.
            if (from.ToLower() == to.ToLower())
            {
                // The temporary name grows underscores until it is unused, e.g. a directory Music
                // renamed to MUSIC first goes to MUSIC_, or MUSIC__ if MUSIC_ exists, and then to
                // MUSIC.
                string newname = to + "_";
                while (Directory.Exists(newname)) newname += "_";
                Directory.Move(from, newname);
                Directory.Move(newname, to);
                return;
            }

            // A missing source here surfaces as DirectoryNotFoundException, which DoRename reports
            // as 'Cannot Find File'.
            Directory.Move(from, to);
        }

        /// <returns>true if the rename was successful</returns>
        public bool DoRename()
        {
            // Only PreviewOk or Warning proceed, so None ('No Change'), Error and a finished
            // Success all return false without touching the disk. A second call right after
            // success does nothing until an edit recomputes the status.
            if (StatusLevel != StatusLevelType.PreviewOk && StatusLevel != StatusLevelType.Warning)
                return false;

            try
            {
                RenameHelper(OldName.FullName, NewName.FullName);
                // OldName now describes the renamed entry, so further edits and validation compare
                // against the new name.
                OldName = new FileName(NewName);
                SetStatus(StatusLevelType.Success, "Success");
                return true;
            }
            catch (System.IO.PathTooLongException)
            {
                // The specific IO exceptions are caught before the general handler, which would
                // otherwise absorb them.
                SetStatus(StatusLevelType.Error, "Name Too Long");
                return false;
            }
            catch (System.IO.FileNotFoundException)
            {
                SetStatus(StatusLevelType.Error, "Cannot Find File");
                return false;
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                // Missing directories report the same message as missing files.
                SetStatus(StatusLevelType.Error, "Cannot Find File");
                return false;
            }
            catch (System.Exception)
            {
                // Any other failure, such as an IOException when the target already exists, gets a
                // generic Error.
                SetStatus(StatusLevelType.Error, "Error");
                return false;
            }
        }

        /// <summary>
        /// Sets the whole Name at once, then validates it like every other edit.
        /// </summary>
        public void ChangeNameTo(string name)
        {
            NewName.Name = name;
            RecomputeStatus();
        }

        public void ExtensionChangeTo(string ext)
        {
            NewName.Ext = ext;
            RecomputeStatus();
        }

        /// <summary>
        /// Uses the same casing rules as CaseChange on the extension alone. A case-only extension
        /// change passes validation because extensions are compared ignoring case.
        /// </summary>
        public void ExtensionCaseChange(RenameType type)
        {
            NewName.Ext = ChangeCaseOfString(NewName.Ext, type);
            RecomputeStatus();
        }

        #region space conversions
        /// <summary>
        /// Every selected source character is first turned into a space; then every space,
        /// including ones already there, goes to each selected target in turn. Since targets run in
        /// order, choosing underscore and period together leaves underscores, because the period
        /// step finds no spaces left. E.g. 'a_b c' with fromUscore and toHypen becomes 'a-b-c'.
        /// </summary>
        public void SpaceConvert(bool isExtIncluded,
                                bool fromUscore, bool fromPeriod, bool fromHypen, bool fromP20, 
                                bool toUscore, bool toPeriod, bool toHypen)
        {
            string name = NewName.GetName(isExtIncluded);
            // Empty text returns before RecomputeStatus, leaving the previous status in place;
            // several edits below follow the same pattern.
            if (name.Length == 0) return;

            if (fromUscore) name = name.Replace('_', ' ');
            if (fromPeriod) name = name.Replace('.', ' ');
            if (fromHypen)  name = name.Replace('-', ' ');
            // %20 is the URL encoding of a space and is replaced as a three-character sequence.
            if (fromP20)    name = name.Replace("%20", " ");

            if (toUscore)   name = name.Replace(' ', '_');
            if (toPeriod)   name = name.Replace(' ', '.');
            if (toHypen)    name = name.Replace(' ', '-');

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        /// <summary>
        /// Pads every hyphen on both sides without checking existing spacing, so 'a - b' becomes 'a
        /// -  b'. DeleteExtraSpaces can collapse the doubled spaces.
        /// </summary>
        public void SpaceAroundHyphens(bool isExtIncluded)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            name = name.Replace("-", " - ");

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        #endregion space conversions

        #region word character
        /// <summary>
        /// Inserts a space between a digit and a letter in either order, between a lower-case and
        /// an upper-case letter, and before the last capital of an upper-case run followed by a
        /// lower-case letter. E.g. 'HTMLParser2File' becomes 'HTML Parser 2 File': 'L' to 'P' with
        /// 'a' next splits the acronym, and 'r' to '2' and '2' to 'F' split off the number.
        /// </summary>
        public void SplitWords(bool isExtIncluded)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            StringBuilder newname = new StringBuilder();

            for (int i = 0; i < name.Length; i++)
            {
                // At most one space is added per position: this test needs a digit before i, which
                // rules out every later test, since each of those needs a letter before i.
                if (i > 0 && char.IsDigit(name[i - 1]) && char.IsLetter(name[i]))
                    newname.Append(' ');
                if (i > 0 && char.IsLetter(name[i - 1]) && char.IsDigit(name[i]))
                    newname.Append(' ');
                else if (i > 0 && char.IsLower(name[i - 1]) && char.IsUpper(name[i]))
                    newname.Append(' ');
                else if (i > 0 && i < name.Length - 1 && char.IsUpper(name[i - 1]) && char.IsUpper(name[i]) && char.IsLower(name[i + 1]))
                    newname.Append(' ');

                newname.Append(name[i]);
            }

            name = newname.ToString();

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        /// <summary>
        /// all collapses runs of spaces to one and trims both ends, so end and start add nothing
        /// when all is set. The trims also remove tabs and other whitespace, while the collapse
        /// loop targets only spaces.
        /// </summary>
        public void DeleteExtraSpaces(bool isExtIncluded, bool all, bool end, bool start)
        {

            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            // A single Replace only halves a run, e.g. four spaces become two, so it repeats until
            // no double space remains.
            if (all)
            {
                while (name.IndexOf("  ") != -1) name = name.Replace("  ", " ");
                name = name.Trim();
            }
            if (end)   name = name.TrimEnd();
            if (start) name = name.TrimStart();

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        #endregion word character

        #region case change
        /// <summary>
        /// Serves CaseChange and ExtensionCaseChange. Sentence capitalises the first letter or
        /// digit and lowers everything after it; Word capitalises each character that follows a
        /// non-alphanumeric one; Toggle flips each cased letter; Random picks each letter's case by
        /// coin flip. Any other type returns the text unchanged.
        /// </summary>
        private static string ChangeCaseOfString(string str, RenameType type)
        {
            if (str.Length == 0) return str;

            switch (type)
            {
                case RenameType.Upper:
                    str = str.ToUpper();
                    break;

                case RenameType.Lower:
                    str = str.ToLower();
                    break;

                case RenameType.Sentence:
                    {
                        StringBuilder newname = new StringBuilder(str);
                        bool caseUpper = true;
                        for (int i = 0; i < newname.Length; i++)
                        {
                            // caseUpper stays true through leading punctuation and spaces, which
                            // are left as they are; e.g. '(hELLO) World' becomes '(Hello) world'.
                            if (caseUpper && char.IsLetterOrDigit(newname[i]))
                            {
                                newname[i] = char.ToUpper(newname[i]);
                                caseUpper = false;
                            }
                            else if (!caseUpper)
                            {
                                newname[i] = char.ToLower(newname[i]);
                            }
                        }
                        str = newname.ToString();
                    }
                    break;

                case RenameType.Word:
                    {
                        StringBuilder newname = new StringBuilder(str);
                        for (int i = 0; i < newname.Length; i++)
                        {
                            // A character after ', ` or a right single quotation mark that itself
                            // follows a letter or digit is lowered, so 'don't STOP-me' becomes
                            // 'Don't Stop-Me' rather than 'Don'T Stop-Me'.
                            if (i == 0)
                                newname[i] = char.ToUpper(newname[i]);
                            else if (char.IsLetterOrDigit(newname[i - 1]))
                                newname[i] = char.ToLower(newname[i]);
                            else if (i > 1 && char.IsLetterOrDigit(newname[i - 2]) && (newname[i - 1] == '\'' || newname[i - 1] == '`' || newname[i - 1] == '\u2019'))
                                newname[i] = char.ToLower(newname[i]);
                            else
                                newname[i] = char.ToUpper(newname[i]);
                        }
                        str = newname.ToString();
                    }
                    break;

                case RenameType.Toggle:
                    {
                        StringBuilder newname = new StringBuilder(str);
                        for (int i = 0; i < newname.Length; i++)
                        {
                            if (char.IsUpper(newname[i]))
                                newname[i] = char.ToLower(newname[i]);
                            else if (char.IsLower(newname[i]))
                                newname[i] = char.ToUpper(newname[i]);
                        }
                        str = newname.ToString();
                    }
                    break;

                case RenameType.Random:
                    {
                        StringBuilder newname = new StringBuilder(str);
                        for (int i = 0; i < newname.Length; i++)
                        {
                            // Only letters change; digits and punctuation pass through, and each
                            // letter costs one draw from the shared generator.
                            if (char.IsLetter(newname[i]) && (m_Rand.Next(2) == 0))
                                newname[i] = char.ToLower(newname[i]);
                            else if (char.IsLetter(newname[i]))
                                newname[i] = char.ToUpper(newname[i]);
                        }
                        str = newname.ToString();
                    }
                    break;
            }
            return str;
        }
        /// <summary>
        /// An empty name is not short-circuited here: ChangeCaseOfString returns it unchanged and
        /// the recomputed status becomes 'Empty Name'.
        /// </summary>
        public void CaseChange(bool isExtIncluded, RenameType type)
        {
            string name = NewName.GetName(isExtIncluded);
            name = ChangeCaseOfString(name, type);
            NewName.SetName(name, isExtIncluded);

            RecomputeStatus();
        }

        /// <summary>
        /// Drops any custom list so SpecialWords falls back to DefaultSpecialWords; nothing is
        /// written to disk.
        /// </summary>
        public static void ResetSpecialWords()
        {
            specialWords = null;
        }
        /// <summary>
        /// Loads one trimmed word per line, skipping blank lines, and installs the list only after
        /// the whole file has been read. On any read error the current list is kept and false is
        /// returned. An empty or all-blank file yields an empty, non-null array, which replaces the
        /// defaults rather than restoring them.
        /// </summary>
        public static bool ReadSpecialWords(string file)
        {
            ArrayList list_sw = new ArrayList();
            string[] arr_sw;

            try
            {
                using (StreamReader fr = new StreamReader(file))
                {
                    string line = null;
                    while (fr.Peek() >= 0)
                    {
                        line = fr.ReadLine().Trim();
                        if (line.Length > 0)
                            list_sw.Add(line);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            arr_sw = new string[list_sw.Count];
            list_sw.CopyTo(arr_sw, 0);

            SpecialWords = arr_sw;

            return true;
        }
        /// <summary>
        /// Saves the custom list, one word per line. With the defaults active it deletes the file
        /// instead, so a later ReadSpecialWords of that path returns false and leaves the current
        /// list untouched.
        /// </summary>
        public static bool WriteSpecialWords(string file)
        {
            try
            {
                if (specialWords == null)
                {
                    File.Delete(file);
                }
                else
                {
                    using (StreamWriter fw = new StreamWriter(file))
                    {
                        foreach (string sw in SpecialWords)
                        {
                            fw.WriteLine(sw);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Splits on single spaces, replaces each word that matches a special word ignoring case
        /// with the list's spelling, and rejoins with single spaces. Spacing is kept, because
        /// double spaces survive as empty entries.
        /// </summary>
        public void CaseDictionary(bool isExtIncluded, bool skip1stWord)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            string[] nameArray = name.Split(new char[] { ' ' });
            int i = 0;
            bool firstWord = true;
            for (i = 0; i < nameArray.Length; i++)
            {
                // firstWord is true at the start and after any word ending in a non-letter, such
                // as 'Live:' or '-'; empty entries leave it unchanged. With skip1stWord such a
                // word keeps its casing, so in 'Of Mice - Of Men' both 'Of' stay, while 'And' in
                // 'Salt And Pepper' becomes 'and'.
                bool prevFirst = firstWord;
                if (nameArray[i].Length != 0)
                    firstWord = !Char.IsLetter(nameArray[i][nameArray[i].Length - 1]);

                if (skip1stWord && prevFirst) continue;

                // Every entry is tried, so if the list holds spellings that differ only in case,
                // the last one listed wins.
                foreach (string sw in SpecialWords)
                {
                    if (0 == String.Compare(nameArray[i], sw, true))
                        nameArray[i] = sw;
                }
            }

            StringBuilder sb = new StringBuilder();
            // Split always yields at least one element, so index 0 exists.
            sb.Append(nameArray[0]);
            for (i = 1; i < nameArray.Length; i++)
            {
                sb.Append(' ');
                sb.Append(nameArray[i]);
            }
            name = sb.ToString();

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }

        #endregion case change

        #region count characters

        /// <summary>
        /// Start and End replace the column argument. A column outside 0 to the length leaves the
        /// text unchanged, though the status is still recomputed. E.g. inserting '_' at column 3 of
        /// 'abcdef' gives 'abc_def'.
        /// </summary>
        public void InsertText(bool isExtIncluded, string text, RenameType type, int column)
        {
            string name = NewName.GetName(isExtIncluded);
            switch (type)
            {
                case RenameType.Start: column = 0; break;
                case RenameType.End: column = name.Length; break;
            }
            if (column >= 0 && column <= name.Length)
                name = name.Substring(0, column) + text + name.Substring(column);
            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }

        /// <summary>
        /// Removes up to count characters starting at column. End counts back from the end and
        /// clamps at 0, so deleting 10 from 'abc' with End empties it. A negative column or one at
        /// or past the end removes nothing, and a run past the end is cut short: count 4 at column
        /// 3 of 'abcdef' gives 'abc'.
        /// </summary>
        public void DeleteCountedLetters(bool isExtIncluded, int count, RenameType type, int column)
        {
            string name = NewName.GetName(isExtIncluded);

            if (name.Length == 0) return;
            if (count <= 0)       return;

            switch (type)
            {
                case RenameType.Start: column = 0; break;
                case RenameType.End:
                    column = name.Length - count;
                    if (column < 0) column = 0;
                    break;
            };

            if (column >= 0 && column < name.Length)
            {
                if (column + count < name.Length)
                    name = name.Substring(0, column) + name.Substring(column + count);
                else
                    name = name.Substring(0, column);
            }

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }

        /// <summary>
        /// Removes each matched pair with its contents, innermost first, using a stack of opener
        /// positions. Unmatched openers stay, and a closer with no opener is left alone. E.g.
        /// 'a(b(c)d)e' becomes 'ae', while 'x)y(z' is unchanged.
        /// </summary>
        private string DeleteTextBetweenTwoChars(string str, char char1, char char2)
        {
            Stack<int> stk = new Stack<int>();
            StringBuilder newname = new StringBuilder(str);

            for (int i = 0; i < newname.Length; ++i)
            {
                if (newname[i] == char1) stk.Push(i);
                else if (newname[i] == char2 && stk.Count > 0)
                {
                    int start = stk.Pop();
                    newname.Remove(start, (i - start + 1));
                    // i is set one before start because the loop increments it, so the text
                    // shifted into the removed span is examined next.
                    i = start - 1;
                }
            }

            return newname.ToString();
        }

        public void DeleteTextBetween(bool isExtIncluded, bool paren, bool square, bool curly)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            // Each kind gets its own pass, parentheses first, so interleaved pairs of different
            // kinds are settled by whichever pass runs first.
            if (paren) name = DeleteTextBetweenTwoChars(name, '(', ')');
            if (square) name = DeleteTextBetweenTwoChars(name, '[', ']');
            if (curly) name = DeleteTextBetweenTwoChars(name, '{', '}');

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }

        /// <summary>
        /// Splices replace over count characters at start; start plus count must lie within str.
        /// </summary>
        private string Replace(string str, int start, int count, string replace)
        {
            return str.Substring(0, start) + replace + str.Substring(start + count);
        }

        /// <summary>
        /// Matches are found in a lower-cased copy when caseSensitive is false, but spliced into
        /// name, so the original casing outside each match is kept. All replaces every occurrence;
        /// First, Second and Third replace only that occurrence, counted left to right without
        /// overlap; Last replaces the final one. E.g. 'a' to 'o' with Second on 'Banana' gives
        /// 'Banona'.
        /// </summary>
        public void ReplaceText(bool isExtIncluded, RenameType type, string search, string replace, bool caseSensitive)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0 || search.Length == 0) return;

            string lookup = name; // this string is the one we will compare against
            if (!caseSensitive)
            {
                lookup = lookup.ToLower();
                search = search.ToLower();
            }

            int last = -1; // for the last option
            int i = 0; // for the second and third options
            // The loop's search restarts at index, so each branch must move index past the handled
            // text or it finds the same match again.
            for (int index = lookup.IndexOf(search); index != -1; index = lookup.IndexOf(search, index))
            {
                last = index;
                i++;
                if (type == RenameType.All)
                {
                    name = Replace(name, index, search.Length, replace);
                    lookup = name;
                    if (!caseSensitive) lookup = lookup.ToLower();
                    // Skipping the inserted text keeps the search out of it: replacing 'a' with
                    // 'aa' in 'ab' stops at 'aab'.
                    index += replace.Length;
                }
                else if (type == RenameType.First)
                {
                    name = Replace(name, index, search.Length, replace);
                    break;
                }
                else if (type == RenameType.Second && i == 2)
                {
                    name = Replace(name, index, search.Length, replace);
                    break;
                }
                else if (type == RenameType.Third && i == 3)
                {
                    name = Replace(name, index, search.Length, replace);
                    break;
                }
                else
                    index += search.Length;
            }

            // Last reuses the final position recorded by the loop, which left name unchanged for
            // this type.
            if (type == RenameType.Last && last != -1)
                name = Replace(name, last, search.Length, replace);

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }

        #endregion count characters

        #region autonumbering

        /// <summary>
        /// Cuts str into maximal runs of digits and non-digits, e.g. 'track7of12' gives 'track',
        /// '7', 'of', '12'; joining the pieces restores str.
        /// </summary>
        private string[] SplitForNumbers(string str)
        {
            if (str.Length <= 0) return new string[] { };
            if (str.Length == 1) return new string[] { str };

            int i;
            ArrayList indicies = new ArrayList();
            bool prev = Char.IsDigit(str[0]);
            bool cur = false;
            for (i = 1; i < str.Length; i++)
            {
                cur = Char.IsDigit(str[i]);
                if (cur != prev)
                {
                    indicies.Add(i);
                    prev = cur;
                }
            }

            string[] retVal = new string[indicies.Count + 1];

            int startIndex = 0;
            for (i = 0; i < indicies.Count; i++)
            {
                retVal[i] = str.Substring(startIndex, (int)indicies[i] - startIndex);
                startIndex = (int)indicies[i];
            }
            retVal[indicies.Count] = str.Substring(startIndex);

            return retVal;
        }

        /// <summary>
        /// Pads with leading zeros up to count, or, when the string is longer, strips leading zeros
        /// and pads again. Other digits are never removed, so '12345' with count 2 stays '12345',
        /// '0007' becomes '07', and '000' with count 1 becomes '0'.
        /// </summary>
        private string ResizeDigits(string str, int count)
        {
            if (count > str.Length) str = str.PadLeft(count, '0');
            else if (count < str.Length)
            {
                str = str.TrimStart(new char[] { '0' });
                str = str.PadLeft(count, '0');
            }
            return str;
        }

        /// <summary>
        /// The number is startWith + index * incrementBy, zero-padded to digitCount; e.g. startWith
        /// 1, incrementBy 2, index 3 and digitCount 3 give '007'. Settings out of range leave the
        /// name as it was, though the status is still recomputed.
        /// </summary>
        public void AutoNumberAdd(bool isExtIncluded, RenameType type, int digitCount, string text1, string text2, int startWith, int incrementBy, int index)
        {
            string name = NewName.GetName(isExtIncluded);

            if (digitCount > 0 && digitCount < 100 && startWith >= 0 && incrementBy > 0)
            {
                string idx = (startWith + index * incrementBy).ToString();
                idx = ResizeDigits(idx, digitCount);

                switch (type)
                {
                    // Format index 0 is the current name, which this layout leaves out, so the
                    // result is only text1, the number and text2.
                    case RenameType.NoOldName:
                        name = String.Format("{1}{2}{3}", name, text1, idx, text2);
                        break;
                    case RenameType.End:
                        name = name + text1 + idx + text2;
                        break;
                    case RenameType.Start:
                        name = String.Format("{1}{2}{3}{0}", name, text1, idx, text2);
                        break;
                }
            }

            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        /// <summary>
        /// Re-pads existing digit runs to digitCount, picking All, First, Second, Third or Last run
        /// the same way ReplaceText picks matches. E.g. 'cd1 track3' with All and 2 becomes 'cd01
        /// track03'. Runs longer than digitCount lose only leading zeros.
        /// </summary>
        public void AutoNumberExtend(bool isExtIncluded, RenameType type, int digitCount)
        {
            string name = NewName.GetName(isExtIncluded);
            if (name.Length == 0) return;

            if (digitCount < 0 || digitCount > 100)
            {
                // This path returns without touching NewName, so the message stands until the next
                // edit recomputes the status.
                SetStatus(StatusLevelType.Error, $"Digit count ({digitCount}) cannot be greater than 100. ");
                return;
            }
            else
            {
                string[] nums = SplitForNumbers(name);
                int last = -1; // for the last option
                int i = 0; // for the second and third option

                for (int j = 0; j < nums.Length; ++j)
                {
                    // Pieces from SplitForNumbers are never empty here, so the first character
                    // decides whether the whole piece is digits.
                    if (!char.IsDigit(nums[j][0])) continue;

                    last = j;
                    i++;
                    if (type == RenameType.All)
                    {
                        nums[j] = ResizeDigits(nums[j], digitCount);
                    }
                    else if (type == RenameType.First)
                    {
                        nums[j] = ResizeDigits(nums[j], digitCount);
                        break;

                    }
                    else if (type == RenameType.Second && i == 2)
                    {
                        nums[j] = ResizeDigits(nums[j], digitCount);
                        break;

                    }
                    else if (type == RenameType.Third && i == 3)
                    {
                        nums[j] = ResizeDigits(nums[j], digitCount);
                        break;
                    }
                }

                if (type == RenameType.Last && last != -1)
                    nums[last] = ResizeDigits(nums[last], digitCount);

                StringBuilder sb = new StringBuilder();
                foreach (string s in nums) sb.Append(s);
                name = sb.ToString();
            }
            NewName.SetName(name, isExtIncluded);
            RecomputeStatus();
        }
        #endregion autonumbering

        #region mp3 rename

        /// <summary>
        /// Reads tags from OldName's path on first use only; later calls, including any after a
        /// successful rename, return the cached object.
        /// </summary>
        public Id3Combined GetId3Tag()
        {
            if (id3Tag == null)
            {
                id3Tag = new Id3Combined();
                id3Tag.Read(OldName.FullName);
                id3Tag.ReplaceInvalidChars();
            }
            return id3Tag;
        }

        /// <summary>
        /// Builds the name without extension from tag fields in the chosen layout, padding
        /// TrackString to at least two digits, so '3' becomes '03'. The name is built even when a
        /// required field is missing, but 'Empty Tags' is then set: as Error with skipIfEmpty,
        /// which blocks DoRename, otherwise as Warning, which still allows it.
        /// </summary>
        public void Mp3Common(RenameType type, bool skipIfEmpty)
        {
            // Entries whose extension is not a tag format get None with 'Not Id3 File', which
            // DoRename treats as nothing to do; NewName is left unchanged.
            if (!Id3Combined.IsId3FileFormat(OldName.Ext))
            {
                SetStatus(StatusLevelType.None, "Not Id3 File");
                return;
            }
            if (type == RenameType.None) return;

            id3Tag = GetId3Tag(); // default ReplaceInvalidChars = true

            bool skip = false;
            switch (type)
            {
                case RenameType.TrTi:
                    if (id3Tag.Track == 0 || id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = ResizeDigits(id3Tag.TrackString, 2) + " " + id3Tag.Title;
                    break;

                case RenameType.ArTi:
                    if (id3Tag.Artist == "" || id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = id3Tag.Artist + " - " + id3Tag.Title;
                    break;

                case RenameType.ArAlTi:
                    if (id3Tag.Artist == "" || id3Tag.Album == "" || id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = id3Tag.Artist + " - " + id3Tag.Album + " - " + id3Tag.Title;
                    break;

                case RenameType.Title:
                    if (id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = id3Tag.Title;
                    break;

                case RenameType.TrAlTiYe:
                    if (id3Tag.Track == 0 || id3Tag.Album == "" || id3Tag.Title == "" || id3Tag.Year == "")
                        skip = true;
                    NewName.NameWoutExt = ResizeDigits(id3Tag.TrackString, 2) + " - " +
                       id3Tag.Album + " - " + id3Tag.Title + " - " + id3Tag.Year;
                    break;

                case RenameType.TrArAlTi:
                    if (id3Tag.Track == 0 || id3Tag.Artist == "" || id3Tag.Album == "" || id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = ResizeDigits(id3Tag.TrackString, 2) + " - " +
                        id3Tag.Artist + " - " + id3Tag.Album + " - " + id3Tag.Title;
                    break;

                case RenameType.TrArTi:
                    if (id3Tag.Track == 0 || id3Tag.Artist == "" || id3Tag.Title == "")
                        skip = true;
                    NewName.NameWoutExt = ResizeDigits(id3Tag.TrackString, 2) + " - " +
                        id3Tag.Artist + " - " + id3Tag.Title;
                    break;

                case RenameType.TrTiYe:
                    if (id3Tag.Track == 0 || id3Tag.Title == "" || id3Tag.Year == "")
                        skip = true;
                    NewName.NameWoutExt = ResizeDigits(id3Tag.TrackString, 2) + " - " +
                        id3Tag.Title + " (" + id3Tag.Year + ")";
                    break;

                // Any other type returns without changing the name or the status.
                default:
                    return;
            }

            // Empty-tag results bypass RecomputeStatus so that the 'Empty Tags' message is carried
            // forward through later edits.
            if (skip && skipIfEmpty)
                SetStatus(StatusLevelType.Error, "Empty Tags");
            else if (skip)
                SetStatus(StatusLevelType.Warning, "Empty Tags");
            else
                RecomputeStatus();
        }

        // returns true if we can append the tag
        private bool Mp3AddTag(string textBefore, RenameType type, string textAfter,
            Id3Combined id3Tag, string oldName, ref string newName)
        {
            // Looks up one field and sets newName to textBefore plus the field plus textAfter.
            // Callers pass the accumulated name as textBefore, so each call appends. An empty
            // field returns false and leaves newName unchanged, dropping its separator too, while
            // OldName is appended even when empty.
            string str = "";
            switch (type)
            {
                case RenameType.Title: str = id3Tag.Title; break;
                case RenameType.Artist: str = id3Tag.Artist; break;
                case RenameType.Album: str = id3Tag.Album; break;
                case RenameType.Year: str = id3Tag.Year; break;
                case RenameType.Track: str = ResizeDigits(id3Tag.TrackString, 2); break;
                case RenameType.Genre: str = id3Tag.Genre; break;
                case RenameType.Comment: str = id3Tag.Comment; break;
                case RenameType.OldName: str = oldName; break;
                case RenameType.None:
                    newName = textBefore;
                    return true;
                default:
                    // A type with no field mapping throws rather than producing a name.
                    throw new Exception("Unexpected RenameType value.");
            }

            if (type == RenameType.None)
                return true;
            else if (str == "" && type != RenameType.OldName)
                return false;

            newName = textBefore + str + textAfter;
            return true;
        }
        /// <summary>
        /// Builds the name without extension from seperator0 followed by up to three
        /// field-and-separator pieces; type3 is used only when type2 is set. E.g. seperator0 '',
        /// Artist with ' - ' and Title with '' give 'Band - Song' for artist 'Band' and title
        /// 'Song'.
        /// </summary>
        public void Mp3FreeStyle(
            string seperator0, RenameType type1, string seperator1,
            RenameType type2, string seperator2, RenameType type3, string seperator3,
            bool skipIfEmpty)
        {
            // With no first field nothing is built and the status is untouched.
            if (type1 == RenameType.None) return;

            id3Tag = GetId3Tag(); // default ReplaceInvalidChars = true

            bool skip = false;
            string oldName = OldName.NameWoutExt;
            string newName = seperator0;

            if (!Mp3AddTag(newName, type1, seperator1, id3Tag, oldName, ref newName))
                skip = true;

            if (type2 != RenameType.None)
            {
                if (!Mp3AddTag(newName, type2, seperator2, id3Tag, oldName, ref newName))
                    skip = true;

                if (type3 != RenameType.None)
                    if (!Mp3AddTag(newName, type3, seperator3, id3Tag, oldName, ref newName))
                        skip = true;
            }
            // The name is assigned even when a field was empty, so a Warning preview can still be
            // renamed with the missing pieces dropped.
            NewName.NameWoutExt = newName;

            if (skip && skipIfEmpty)
                SetStatus(StatusLevelType.Error, "Empty Tags");
            else if (skip)
                SetStatus(StatusLevelType.Warning, "Empty Tags");
            else
                RecomputeStatus();
        }

        #endregion mp3 rename
    }

}
