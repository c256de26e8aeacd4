/*
 * Checks the rename engine's rules by building a FileRenamer for one name in a folder, applying
 * edit methods and asserting the new name, StatusMessage or StatusLevel. Edits build on the
 * current new name until Reset brings back the original. Only DoRename touches the disk, and it
 * runs in a temporary folder that is deleted afterwards.
 */
using System.IO;
using LanraVik;
using Xunit;

/// <summary>
/// The rules of the rename engine that the panels' jobs rest on.
/// </summary>
public class RenamerRuleTests
{
    /// <summary>
    /// The folder is never created, so every test that uses this helper only previews names and
    /// never renames.
    /// </summary>
    static FileRenamer Renamer(string name) => new FileRenamer("C:\\dir", name);

    [Fact]
    public void StatusFollowsTheNewName()
    {
        FileRenamer r = Renamer("a.txt");
        r.ChangeNameTo("");
        Assert.Equal("Empty Name", r.StatusMessage);
        // The 11 covers "C:\dir", its separator and ".txt", which makes the full path 259
        // characters here and 260 on the next change; the status turns between those two lengths.
        r.ChangeNameTo(new string('n', 259 - 11) + ".txt");
        Assert.Equal("Preview Ok", r.StatusMessage);
        r.ChangeNameTo(new string('n', 260 - 11) + ".txt");
        Assert.Equal("Name Too Long", r.StatusMessage);

        r.Reset();
        r.ExtensionCaseChange(RenameType.Upper);
        Assert.Equal(StatusLevelType.PreviewOk, r.StatusLevel);

        r.Reset();
        // Inserting "x" and then removing it gives back the original name, so "No Change" compares
        // the result with the original name, however many edits were made.
        r.InsertText(false, "x", RenameType.Start, 0);
        r.ReplaceText(false, RenameType.First, "x", "", true);
        Assert.Equal("No Change", r.StatusMessage);
    }

    [Fact]
    public void DoRenameRunsOnlyOnPreviewOkOrWarning()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        try
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            FileRenamer r = new FileRenamer(dir, "a.txt");
            // An unchanged name is refused before any file is touched.
            Assert.False(r.DoRename());
            Assert.Equal("No Change", r.StatusMessage);
            r.ChangeNameTo("a?.txt");
            Assert.False(r.DoRename());
            Assert.Equal("Invalid Characters", r.StatusMessage);
            // The refused rename left the file in place.
            Assert.True(File.Exists(Path.Combine(dir, "a.txt")));

            r.ChangeNameTo("a.md");
            Assert.True(r.DoRename());
            Assert.Equal("Success", r.StatusMessage);
            Assert.Equal(new[] { Path.Combine(dir, "a.md") }, Directory.GetFiles(dir));

            // A second renamer still points at "a.txt", which the rename above has moved to
            // "a.md".
            FileRenamer gone = new FileRenamer(dir, "a.txt");
            gone.ChangeNameTo("b.txt");
            Assert.False(gone.DoRename());
            Assert.Equal("Cannot Find File", gone.StatusMessage);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void SpacesWordsAndWholeNames()
    {
        FileRenamer r = Renamer("a_b.c-d%20e.txt");
        // Underscore, dot, hyphen and "%20" in the name part all become spaces, while the
        // extension's dot stays.
        r.SpaceConvert(false, true, true, true, true, false, false, false);
        Assert.Equal("a b c d e.txt", r.NewName.Name);
        // No Reset comes first, so this acts on the spaced name from the line above and turns its
        // spaces into underscores.
        r.SpaceConvert(false, false, false, false, false, true, false, false);
        Assert.Equal("a_b_c_d_e.txt", r.NewName.Name);
        r.Reset();
        r.SpaceConvert(false, true, false, false, false, false, true, false);
        Assert.Equal("a.b.c-d%20e.txt", r.NewName.Name);
        r.Reset();
        r.SpaceConvert(false, false, false, false, true, false, false, true);
        Assert.Equal("a_b.c-d-e.txt", r.NewName.Name);

        r = Renamer("a-b.txt");
        r.SpaceAroundHyphens(false);
        Assert.Equal("a - b.txt", r.NewName.Name);

        r = Renamer("abc123DefGHIWord.txt");
        // Words split between letters and digits, before a capital that follows a lower-case
        // letter, and before the last capital of a capital run, as in "GHIWord".
        r.SplitWords(false);
        Assert.Equal("abc 123 Def GHI Word.txt", r.NewName.Name);

        // ChangeNameTo takes the extension from the whole new name.
        r.ChangeNameTo("b.md");
        Assert.Equal(".md", r.NewName.Ext);
        Assert.Equal("Extension Changed", r.StatusMessage);
    }

    [Fact]
    public void ReplaceTextFindsTheChosenOccurrence()
    {
        FileRenamer r = Renamer("aXa.txt");
        // The inserted "aa" is not searched again, so each original "a" is doubled once.
        r.ReplaceText(false, RenameType.All, "a", "aa", true);
        Assert.Equal("aaXaa.txt", r.NewName.Name);

        string[] expected = { "a--a.txt", "a-a-.txt", "a-a-.txt" };
        RenameType[] types = { RenameType.Second, RenameType.Third, RenameType.Last };
        for (int i = 0; i < types.Length; i++)
        {
            r = Renamer("a-a-a.txt");
            r.ReplaceText(false, types[i], "a", "", true);
            Assert.Equal(expected[i], r.NewName.Name);
        }
        r = Renamer("a-a.txt");
        // The name holds only two "a"s, so asking for the third changes nothing.
        r.ReplaceText(false, RenameType.Third, "a", "", true);
        Assert.Equal("No Change", r.StatusMessage);

        r = Renamer("A-a.txt");
        // With the last flag false, "A" also matches the lower-case "a" at the end.
        r.ReplaceText(false, RenameType.Last, "A", "", false);
        Assert.Equal("A-.txt", r.NewName.Name);
    }

    [Fact]
    public void BracketsLettersAndColumnsAtTheEdges()
    {
        FileRenamer r = Renamer("a(b(c)d)e z)w x(y.txt");
        // The whole outer pair goes with its nested pair, while the lone ")" and "(" later in the
        // name stay.
        r.DeleteTextBetween(false, true, false, false);
        Assert.Equal("ae z)w x(y.txt", r.NewName.Name);

        r = Renamer("abc.txt");
        // A count past the name's three letters removes the whole name part but keeps the
        // extension.
        r.DeleteCountedLetters(false, 10, RenameType.Start, 0);
        Assert.Equal(".txt", r.NewName.Name);
        r.Reset();
        r.DeleteCountedLetters(false, 10, RenameType.End, 0);
        Assert.Equal(".txt", r.NewName.Name);
        r.Reset();
        // Column 3 is the end of "abc" and column 4 lies past it, so neither edit changes the
        // name.
        r.DeleteCountedLetters(false, 1, RenameType.Column, 3);
        r.InsertText(false, "x", RenameType.Column, 4);
        Assert.Equal("abc.txt", r.NewName.Name);
    }

    [Fact]
    public void NumbersKeepTheirDigitsAndCountOver100IsAnError()
    {
        FileRenamer r = Renamer("a.txt");
        // The old name is dropped and the number 12 is written in full.
        r.AutoNumberAdd(false, RenameType.NoOldName, 1, "", "", 12, 1, 0);
        Assert.Equal("12.txt", r.NewName.Name);

        r = Renamer("a007 b1.txt");
        // Only the first number is set to two digits, so "007" becomes "07" and "1" is left alone.
        r.AutoNumberExtend(false, RenameType.First, 2);
        Assert.Equal("a07 b1.txt", r.NewName.Name);
        // A digit count of 101 is rejected with an error and the name stays as it was.
        r.AutoNumberExtend(false, RenameType.All, 101);
        Assert.Equal(StatusLevelType.Error, r.StatusLevel);
        Assert.Equal("a07 b1.txt", r.NewName.Name);
    }

    [Fact]
    public void DictionaryAndWordCaseRules()
    {
        FileRenamer r = Renamer("Of Mice. Of Men And A Dog.txt");
        // With true, the first word and the word after ". " keep their capitals, while "And" and
        // "A" are lowered.
        r.CaseDictionary(false, true);
        Assert.Equal("Of Mice. Of Men and a Dog.txt", r.NewName.Name);
        r.Reset();
        r.CaseDictionary(false, false);
        Assert.Equal("of Mice. of Men and a Dog.txt", r.NewName.Name);

        r = Renamer("don't STOP.txt");
        // The apostrophe does not start a new word, so "t" stays lower case.
        r.CaseChange(false, RenameType.Word);
        Assert.Equal("Don't Stop.txt", r.NewName.Name);
    }
}
