/*
 * Drives the main window end to end: each test opens a Window over some names, sets panel controls
 * by control name and checks the preview columns, statuses, row colours and, when renaming, the
 * files on disk. Checks follow each assignment directly, relying on the change reaching
 * panel_PreviewChanged. Rows are indexed in LoadFolder's case-insensitive sort order, not the
 * order the names are passed. The dictionary tests restore the static word list and its saved file
 * in finally blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileRenameSoftware;
using LanraVik;
using Xunit;

/// <summary>
/// One test a job, each through the main window on temporary files.
/// </summary>
public class JobTests
{
    /// <summary>
    /// With no option set, every row previews its own name; "c/" lists as the subfolder c, sorted
    /// after the two files.
    /// </summary>
    [Fact]
    public void LoadFolderListsFilesAndSubfoldersUnchanged()
    {
        using (Window w = new Window("b.txt", "c/", "a.txt"))
        {
            Assert.Equal(new[] { "a.txt", "b.txt", "c" }, w.Column(0));
            Assert.Equal(new[] { "a.txt", "b.txt", "c" }, w.NewNames);
            Assert.All(w.Statuses, s => Assert.Equal("No Change", s));
        }
    }

    [Fact]
    public void CaseChangesTheNamesAndTheDictionaryPassRuns()
    {
        using (Window w = new Window("a tale OF two.txt"))
        {
            // Case indexes 0 to 5 on "a tale OF two": as is, lower, upper, each word capitalised,
            // first letter only, and every letter flipped; ".txt" is untouched since Include
            // extension is off.
            ComboBox caseList = w.Get<ComboBox>("panelCase", "cbCase");
            CheckBox dictionary = w.Get<CheckBox>("panelCase", "cbEnglishWords");
            dictionary.Checked = false;
            string[] expected = { "a tale OF two.txt", "a tale of two.txt", "A TALE OF TWO.txt", "A Tale Of Two.txt", "A tale of two.txt", "A TALE of TWO.txt" };
            for (int i = 0; i < expected.Length; i++)
            {
                caseList.SelectedIndex = i;
                Assert.Equal(expected[i], w.NewNames[0]);
            }
            caseList.SelectedIndex = 6;
            Assert.Equal("a tale of two.txt", w.NewNames[0].ToLower());

            caseList.SelectedIndex = 3;
            // The dictionary pass lowers "Of" to "of" but skips the first word until cbSkip1stWord
            // is cleared, then "A" becomes "a" too.
            dictionary.Checked = true;
            Assert.Equal("A Tale of Two.txt", w.NewNames[0]);
            w.Get<CheckBox>("panelCase", "cbSkip1stWord").Checked = false;
            Assert.Equal("a Tale of Two.txt", w.NewNames[0]);
        }
    }

    /// <summary>Opens the dictionary dialog, lets act work on it once it shows, and waits for it to close.</summary>
    static void EditDictionary(Window w, Action<FormCaseDictionary> act)
    {
        // A Windows Forms timer ticks on the UI thread, so while the click below waits on the
        // dialog, the dialog's message loop handles its ticks.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            FormCaseDictionary form = Application.OpenForms.OfType<FormCaseDictionary>().FirstOrDefault();
            if (form == null) return;
            timer.Stop();
            act(form);
        };
        timer.Start();
        w.Get<Button>("panelCase", "buttonDictionary").PerformClick();
        timer.Dispose();
    }

    static void Click(Form form, string button) => ((Button)form.Controls.Find(button, false)[0]).PerformClick();

    [Fact]
    public void EditedDictionaryChangesThePreviewAndOutlivesARestart()
    {
        try
        {
            using (Window w = new Window("acme gmbh.txt"))
            {
                w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex = 3;
                Assert.Equal("Acme Gmbh.txt", w.NewNames[0]);
                EditDictionary(w, form =>
                {
                    TextBox words = (TextBox)form.Controls.Find("tbWords", false)[0];
                    // The leading newline keeps GmbH off the last existing line; the trailing one
                    // leaves a blank line that OK drops.
                    words.Text += Environment.NewLine + "GmbH" + Environment.NewLine;
                    Click(form, "buttonOK");
                });
                Assert.Equal("Acme GmbH.txt", w.NewNames[0]);
            }
            // With the in-memory list back to default, the second window can only show GmbH if the
            // saved file is read again at start.
            FileRenamer.ResetSpecialWords();
            using (Window w = new Window("acme gmbh.txt"))
            {
                w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex = 3;
                Assert.Equal("Acme GmbH.txt", w.NewNames[0]);
            }
        }
        finally
        {
            // File.Delete does not throw for a missing file, so this also suits a run that failed
            // before saving; the reset keeps the edited list out of other tests.
            File.Delete(FormCaseDictionary.DictionaryFile);
            FileRenamer.ResetSpecialWords();
        }
    }

    [Fact]
    public void DictionaryCancelKeepsAndDefaultRestores()
    {
        try
        {
            using (Window w = new Window("x.txt"))
            {
                EditDictionary(w, form =>
                {
                    ((TextBox)form.Controls.Find("tbWords", false)[0]).Text = "Zed";
                    // Assert.Same compares references, so Cancel must leave the very same default
                    // array, not just equal words.
                    Click(form, "buttonCancel");
                });
                Assert.Same(FileRenamer.DefaultSpecialWords, FileRenamer.SpecialWords);
                EditDictionary(w, form =>
                {
                    ((TextBox)form.Controls.Find("tbWords", false)[0]).Text = "Zed";
                    Click(form, "buttonOK");
                });
                Assert.Equal(new[] { "Zed" }, File.ReadAllLines(FormCaseDictionary.DictionaryFile));
                EditDictionary(w, form => Click(form, "buttonDefault"));
                Assert.Same(FileRenamer.DefaultSpecialWords, FileRenamer.SpecialWords);
                Assert.False(File.Exists(FormCaseDictionary.DictionaryFile));
            }
        }
        finally
        {
            File.Delete(FormCaseDictionary.DictionaryFile);
            FileRenamer.ResetSpecialWords();
        }
    }

    [Fact]
    public void DeleteRemovesLettersBracketsSpacesAndText()
    {
        // Sorted rows: 0 " p  q .txt", 1 "a-A-a-A.txt", 2 "abcdef.txt", 3 "x(1)[2]{3}y.txt".
        using (Window w = new Window("abcdef.txt", "x(1)[2]{3}y.txt", " p  q .txt", "a-A-a-A.txt"))
        {
            NumericUpDown count = w.Get<NumericUpDown>("panelDelete", "udCountLetters");
            ComboBox position = w.Get<ComboBox>("panelDelete", "cbPositionType");
            // Two letters from the start of "abcdef" leave "cdef", from the end "abcd", and from
            // zero-based column 1 "adef".
            count.Value = 2;
            Assert.Equal("cdef.txt", w.NewNames[2]);
            position.SelectedIndex = 1;
            Assert.Equal("abcd.txt", w.NewNames[2]);
            position.SelectedIndex = 2;
            w.Get<NumericUpDown>("panelDelete", "udColumn").Value = 1;
            Assert.Equal("adef.txt", w.NewNames[2]);
            count.Value = 0;

            string[] brackets = { "x[2]{3}y.txt", "x{3}y.txt", "xy.txt" };
            string[] boxes = { "cbRemoveParen", "cbRemoveSquare", "cbRemoveCurly" };
            // Boxes stay checked, so each step removes one more kind: "(1)", then "[2]", then
            // "{3}".
            for (int i = 0; i < boxes.Length; i++)
            {
                w.Get<CheckBox>("panelDelete", boxes[i]).Checked = true;
                Assert.Equal(brackets[i], w.NewNames[3]);
            }

            w.Get<CheckBox>("panelDelete", "cbRemoveSpacesStart").Checked = true;
            Assert.Equal("p  q .txt", w.NewNames[0]);
            w.Get<CheckBox>("panelDelete", "cbRemoveSpacesEnd").Checked = true;
            Assert.Equal("p  q.txt", w.NewNames[0]);
            // Start and end are cleared so the last check shows the all-spaces option alone: " p
            // q " becomes "p q".
            w.Get<CheckBox>("panelDelete", "cbRemoveSpacesStart").Checked = false;
            w.Get<CheckBox>("panelDelete", "cbRemoveSpacesEnd").Checked = false;
            w.Get<CheckBox>("panelDelete", "cbRemoveSpacesAll").Checked = true;
            Assert.Equal("p q.txt", w.NewNames[0]);

            w.Get<TextBox>("panelDelete", "tbSearch").Text = "a";
            ComboBox which = w.Get<ComboBox>("panelDelete", "cbReplaceType");
            // Ignoring case, "a" in "a-A-a-A": index 0 removes all four, indexes 1 to 3 the first,
            // second and third, index 4 the last.
            string[] anyCase = { "---.txt", "-A-a-A.txt", "a--a-A.txt", "a-A--A.txt", "a-A-a-.txt" };
            for (int i = 0; i < anyCase.Length; i++)
            {
                which.SelectedIndex = i;
                Assert.Equal(anyCase[i], w.NewNames[1]);
            }
            w.Get<CheckBox>("panelDelete", "cbCaseSensitive").Checked = true;
            // Case-sensitive, only the two lower-case "a" count: index 3 finds no third and
            // changes nothing, and the last is the second.
            string[] sameCase = { "-A--A.txt", "-A-a-A.txt", "a-A--A.txt", "a-A-a-A.txt", "a-A--A.txt" };
            for (int i = 0; i < sameCase.Length; i++)
            {
                which.SelectedIndex = i;
                Assert.Equal(sameCase[i], w.NewNames[1]);
            }
        }
    }

    [Fact]
    public void InsertAddsTextAtStartEndAndColumn()
    {
        using (Window w = new Window("name.txt"))
        {
            w.Get<TextBox>("panelInsert", "tbText").Text = "X";
            Assert.Equal("Xname.txt", w.NewNames[0]);
            ComboBox position = w.Get<ComboBox>("panelInsert", "cbPositionType");
            position.SelectedIndex = 1;
            Assert.Equal("nameX.txt", w.NewNames[0]);
            // Column is zero-based: 2 puts "X" between "na" and "me".
            position.SelectedIndex = 2;
            w.Get<NumericUpDown>("panelInsert", "udColumn").Value = 2;
            Assert.Equal("naXme.txt", w.NewNames[0]);
        }
    }

    [Fact]
    public void NumbersAreAddedAndPadded()
    {
        using (Window w = new Window("a1 b2 c3 d4.txt", "e.txt"))
        {
            ComboBox format = w.Get<ComboBox>("panelNumbers", "cbAutoFormat");
            // Three digits from 5 in steps of 10 per row, between "[" and "]": row 0 gets [005],
            // row 1 [015]. Indexes 1 to 3 put the number before the name, after it, or in its
            // place, keeping the extension.
            w.Get<NumericUpDown>("panelNumbers", "udAutoDigitCount").Value = 3;
            w.Get<NumericUpDown>("panelNumbers", "udStartWith").Value = 5;
            w.Get<NumericUpDown>("panelNumbers", "udIncrementBy").Value = 10;
            w.Get<TextBox>("panelNumbers", "tbText1").Text = "[";
            w.Get<TextBox>("panelNumbers", "tbText2").Text = "]";
            format.SelectedIndex = 1;
            Assert.Equal(new[] { "[005]a1 b2 c3 d4.txt", "[015]e.txt" }, w.NewNames);
            format.SelectedIndex = 2;
            Assert.Equal(new[] { "a1 b2 c3 d4[005].txt", "e[015].txt" }, w.NewNames);
            format.SelectedIndex = 3;
            Assert.Equal(new[] { "[005].txt", "[015].txt" }, w.NewNames);
            format.SelectedIndex = 0;

            // Padding digit runs to 3: index 1 pads every run in "a1 b2 c3 d4", indexes 2 to 5
            // only the first to the fourth.
            ComboBox which = w.Get<ComboBox>("panelNumbers", "cbFixDigitOccurrence");
            w.Get<NumericUpDown>("panelNumbers", "udFixDigitCount").Value = 3;
            string[] padded = { "a001 b002 c003 d004.txt", "a001 b2 c3 d4.txt", "a1 b002 c3 d4.txt", "a1 b2 c003 d4.txt", "a1 b2 c3 d004.txt" };
            for (int i = 0; i < padded.Length; i++)
            {
                which.SelectedIndex = i + 1;
                Assert.Equal(padded[i], w.NewNames[0]);
            }
        }
    }

    [Fact]
    public void Mp3NamesComeFromTheTags()
    {
        // Rows sort as 0 empty.mp3, 1 single.mp3, 2 song.mp3; only the last two get tags written
        // below.
        using (Window w = new Window("empty.mp3", "song.mp3", "single.mp3"))
        {
            // song.mp3 gets version 2 title, artist, album and track "3/12" frames plus a version
            // 1 tag; single.mp3 gets title, track and year but no artist.
            byte[] v2 = Tags.V2(3, 20, 0, Tags.Frame("TIT2", "Title"), Tags.Frame("TPE1", "AC/DC"), Tags.Frame("TALB", "Album"), Tags.Frame("TRCK", "3/12"));
            File.WriteAllBytes(Path.Combine(w.Dir, "song.mp3"), Tags.File(v2, Tags.V1("Other", "1999", "", 0, 17)));
            byte[] noAlbum = Tags.V2(3, 20, 0, Tags.Frame("TIT2", "Solo"), Tags.Frame("TRCK", "4"), Tags.Frame("TYER", "2001"));
            File.WriteAllBytes(Path.Combine(w.Dir, "single.mp3"), Tags.File(noAlbum, new byte[0]));
            ComboBox common = w.Get<ComboBox>("panelMp3", "cbCommonMp3Tag");
            // Index 7 gives track, artist, title: "3/12" becomes "03" and the slash in "AC/DC" a
            // dot. single.mp3 lacks an artist, so it reads Empty Tags like the untagged file,
            // shown in red.
            common.SelectedIndex = 7;
            Assert.Equal("03 - AC.DC - Title.mp3", w.NewNames[2]);
            Assert.Equal(new[] { "Empty Tags", "Empty Tags", "Preview Ok" }, w.Statuses);
            Assert.Equal(Color.Red, w.Get<ListView>("lvFiles").Items[0].ForeColor);
            // "1999" can only come from the version 1 tag, as the version 2 tag has no year frame.
            common.SelectedIndex = 5;
            Assert.Equal("03 - Album - Title - 1999.mp3", w.NewNames[2]);
            common.SelectedIndex = 8;
            Assert.Equal("04 - Solo (2001).mp3", w.NewNames[1]);
            Assert.Equal("Preview Ok", w.Statuses[1]);
            w.Get<CheckBox>("panelMp3", "cbSkipIfEmptyTag").Checked = false;
            Assert.Equal(Color.Orange, w.Get<ListView>("lvFiles").Items[0].ForeColor);

            w.Get<RadioButton>("panelMp3", "rbFreeStyle").Checked = true;
            // Free style joins the chosen fields with the separators, here artist then genre;
            // "Rock" must come from the version 1 tag, as no genre frame was written.
            w.Get<ComboBox>("panelMp3", "cbMp3Tag1").SelectedIndex = 2;
            w.Get<TextBox>("panelMp3", "tbSeperator1").Text = " (";
            w.Get<ComboBox>("panelMp3", "cbMp3Tag2").SelectedIndex = 6;
            w.Get<TextBox>("panelMp3", "tbSeperator2").Text = ")";
            Assert.Equal("AC.DC (Rock).mp3", w.NewNames[2]);
        }
    }

    [Fact]
    public void ExtensionIsReplacedAndItsCaseChanged()
    {
        using (Window w = new Window("a.txt"))
        {
            ComboBox caseList = w.Get<ComboBox>("panelExtension", "cbCase");
            // The extension case also applies to a new extension, and replacing it changes the
            // status from Preview Ok to Extension Changed.
            caseList.SelectedIndex = 2;
            Assert.Equal("a.TXT", w.NewNames[0]);
            Assert.Equal("Preview Ok", w.Statuses[0]);
            w.Get<TextBox>("panelExtension", "tbNewExtension").Text = "md";
            Assert.Equal("a.MD", w.NewNames[0]);
            Assert.Equal("Extension Changed", w.Statuses[0]);
        }
    }

    [Fact]
    public void IncludeExtensionLetsTheCasePanelChangeIt()
    {
        using (Window w = new Window("a.txt"))
        {
            w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex = 2;
            Assert.Equal("A.txt", w.NewNames[0]);
            w.Get<CheckBox>("cbIncludeExt").Checked = true;
            Assert.Equal("A.TXT", w.NewNames[0]);
        }
    }

    [Fact]
    public void RenameChangesTheFilesOnDisk()
    {
        using (Window w = new Window("A.md", "A.txt", "Notes.md", "Report.txt", "docs/"))
        {
            w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex = 3;
            w.Get<TextBox>("panelInsert", "tbText").Text = "?";
            w.Get<ComboBox>("panelInsert", "cbPositionType").SelectedIndex = 2;
            // Column 6 is the end of "Report", so only it gets "?" and fails as Invalid
            // Characters; shorter names get nothing inserted.
            w.Get<NumericUpDown>("panelInsert", "udColumn").Value = 6;
            w.Get<TextBox>("panelExtension", "tbNewExtension").Text = "txt";
            w.Get<Button>("buttonRename").PerformClick();

            // Row 0 would become A.txt, which exists, so it reads Error; row 1 already has that
            // name; docs becomes Docs and Notes.md gets the new extension.
            Assert.Equal(new[] { "Error", "No Change", "Success", "Success", "Invalid Characters" }, w.Statuses);
            Assert.Equal(new[] { "A.md", "A.txt", "Docs", "Notes.txt", "Report.txt" }, w.Column(0));
            Assert.Equal(new[] { "A.md", "A.txt", "Docs", "Notes.txt", "Report.txt" }, w.OnDisk);
            // Each file is expected to hold its own name, so these show the clash overwrote
            // neither file.
            Assert.Equal("A.md", File.ReadAllText(Path.Combine(w.Dir, "A.md")));
            Assert.Equal("A.txt", File.ReadAllText(Path.Combine(w.Dir, "A.txt")));

            // Any option change rebuilds the preview from the renamed name, so row 3, now
            // Notes.txt, matches its preview.
            w.Get<TextBox>("panelInsert", "tbText").Text = "";
            Assert.Equal("No Change", w.Statuses[3]);
        }
    }

    [Fact]
    public void ResetBringsEveryPanelBack()
    {
        using (Window w = new Window("a b.txt"))
        {
            w.Get<RadioButton>("panelMp3", "rbFreeStyle").Checked = true;
            w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex = 2;
            w.Get<CheckBox>("panelCase", "cbEnglishWords").Checked = false;
            w.Get<NumericUpDown>("panelDelete", "udCountLetters").Value = 1;
            w.Get<TextBox>("panelInsert", "tbText").Text = "x";
            w.Get<NumericUpDown>("panelNumbers", "udStartWith").Value = 7;
            w.Get<ComboBox>("panelNumbers", "cbAutoFormat").SelectedIndex = 1;
            w.Get<TextBox>("panelExtension", "tbNewExtension").Text = "md";
            // In panel order on "a b": upper "A B", delete one letter " B", insert "x B", number 7
            // with two digits "07x B", then ".md".
            Assert.Equal("07x B.md", w.NewNames[0]);

            // buttonReset_Click does not rebuild the preview, so the last two checks rely on the
            // panels' resets raising PreviewChanged.
            w.Get<Button>("buttonReset").PerformClick();
            Assert.True(w.Get<RadioButton>("panelMp3", "rbCommon").Checked);
            Assert.Equal(0, w.Get<ComboBox>("panelCase", "cbCase").SelectedIndex);
            Assert.True(w.Get<CheckBox>("panelCase", "cbEnglishWords").Checked);
            Assert.Equal(0, w.Get<NumericUpDown>("panelDelete", "udCountLetters").Value);
            Assert.Equal("", w.Get<TextBox>("panelInsert", "tbText").Text);
            Assert.Equal(1, w.Get<NumericUpDown>("panelNumbers", "udStartWith").Value);
            Assert.Equal(0, w.Get<ComboBox>("panelNumbers", "cbAutoFormat").SelectedIndex);
            Assert.Equal("", w.Get<TextBox>("panelExtension", "tbNewExtension").Text);
            Assert.Equal(new[] { "a b.txt" }, w.NewNames);
            Assert.Equal(new[] { "No Change" }, w.Statuses);
        }
    }
}
