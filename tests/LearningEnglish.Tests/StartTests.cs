/*
 * Checks the main window right after start: saved settings must reach its place, size, opacity and
 * menu checks, and the word list must be read trimmed, without blank lines, and named by its file.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace LearningEnglish.Tests
{
    public class StartTests : Harness
    {
        [Fact]
        public void WindowComesUpAtTheSavedPlaceWithTheMenuMirroringTheSettings()
        {
            // Set before Start so the new window reads them while it is built.
            Program.Settings.主視窗位置 = new Point(300, 200);
            Program.Settings.主視窗透明度 = 0.8;
            Program.Settings.亂數輪播 = true;
            Program.Settings.秀出音標 = false;
            Program.Settings.秀出單字型態 = false;

            SearchWordFrm main = Start("apple");

            Assert.True(main.Visible);
            Assert.Equal(new Point(300, 200), main.Location);
            // A borderless 26×26 client area.
            Assert.Equal(new Size(26, 26), main.ClientSize);
            Assert.Equal(FormBorderStyle.None, main.FormBorderStyle);
            Assert.Equal(0.8, main.Opacity, 2);
            Assert.True(Get<ToolStripMenuItem>(main, "亂數輪播單字RToolStripMenuItem").Checked);
            Assert.False(Get<ToolStripMenuItem>(main, "顯示音標KToolStripMenuItem").Checked);
            Assert.False(Get<ToolStripMenuItem>(main, "顯示單字型態YToolStripMenuItem").Checked);
            Assert.True(Get<ToolStripMenuItem>(main, "顯示單字OToolStripMenuItem").Checked);
            Assert.False(Get<ToolStripMenuItem>(main, "縮小至工作列TToolStripMenuItem").Checked);
            // The title joins the version with the list's file name minus its extension; words.txt
            // comes from Start.
            Assert.Equal("Learning English V1.0.0.0 - words", main.NotifyName);
            Assert.Equal("V1.0.0.0 - words", Get<ToolTip>(main, "toolTip1").GetToolTip(main));
        }

        [Fact]
        public void WordListIsReadTrimmedWithoutBlankLinesAndTitledByItsFileName()
        {
            Program.Settings.是否自動輪播單字 = true;
            // Padded entries, a tab and blank lines, leaving three real words.
            Program.Settings.詞庫檔案 = WordList("toefl", "  apple ", "", "   ", "\tbear", "light");
            // Built directly rather than through Start, so 詞庫檔案 keeps the toefl list.
            SearchWordFrm main = new SearchWordFrm();
            main.Show();
            // Auto-play starts the first lookup, so this waits for apple.
            WaitForLookup(main);

            Assert.Equal(new[] { "apple", "bear", "light" }, Get<System.Collections.Generic.List<string>>(main, "myAllEnglish"));
            Assert.Equal("Learning English V1.0.0.0 - toefl", main.NotifyName);
            Assert.Equal("apple", PopUp(main).EnglishWord.Word);
        }
    }
}
