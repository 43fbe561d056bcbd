/*
 * Drives SearchWordFrm the way a user would and checks the window, tray icon and pop-up that
 * result. Input comes from menu clicks, from the protected mouse and drag handlers invoked through
 * Call, and from dialogs answered by CloseWhenShown. The tests cover tray mode on demand and at
 * start, dragging the borderless window with its pop-up, dropping text or HTML onto it, OK and
 * Cancel in the settings dialog, the about box and exit. Some tests call Program.Settings.Reload
 * afterwards to show a change was saved, not only held in memory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LearningEnglish.Tests
{
    public class MainWindowTests : Harness
    {
        [Fact]
        public void TrayModeHidesTheWindowShowsTheIconAndPinsThePopUp()
        {
            SearchWordFrm main = Start("apple", "river");
            ShowWordFrm popUp = PopUp(main);
            NotifyIcon icon = Get<NotifyIcon>(main, "_NotifyIcon");
            ToolStripMenuItem tray = Get<ToolStripMenuItem>(main, "縮小至工作列TToolStripMenuItem");
            Menu(main, Next);

            // The same item turns tray mode on here and off at the second click below.
            tray.PerformClick();
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            Assert.False(main.Visible);
            Assert.True(icon.Visible);
            Assert.Same(main.ContextMenuStrip, icon.ContextMenuStrip);
            // In tray mode the pop-up sits 1 px in from the bottom-right of the working area; a
            // 1920×1040 area and a 300×200 pop-up give (1619, 839).
            Assert.Equal(new Point(screen.Right - popUp.Width - 1, screen.Bottom - popUp.Height - 1), popUp.Location);
            // A left double-click on the tray icon starts the next lookup, moving from apple to
            // river.
            Call(icon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            WaitForLookup(main);
            Assert.Equal("river", popUp.EnglishWord.Word);

            tray.PerformClick();
            Assert.True(main.Visible);
            Assert.False(icon.Visible);

            // The top-most menu item also controls the pop-up's TopMost.
            Get<ToolStripMenuItem>(main, "最上層顯示MToolStripMenuItem").PerformClick();
            Assert.False(popUp.TopMost);
        }

        [Fact]
        public void TrayModeAtTheStartKeepsTheWindowHiddenAndStillLoadsTheList()
        {
            // With 啟動時是否最小化 set, the form stays hidden after Show, yet the list must still load
            // into myAllEnglish.
            Program.Settings.啟動時是否最小化 = true;
            SearchWordFrm main = Start("apple");

            Assert.False(main.Visible);
            Assert.True(Get<NotifyIcon>(main, "_NotifyIcon").Visible);
            Assert.Equal(new[] { "apple" }, Get<List<string>>(main, "myAllEnglish"));
        }

        [Fact]
        public void DraggingMovesTheWindowAndItsPopUpAndTheNextStartComesBackThere()
        {
            SearchWordFrm main = Start("apple");
            Menu(main, Next);
            Point start = main.Location;

            // A left-button press at (5,5) and a move to (45,25) shift the window by the
            // difference, (40,20).
            Call(main, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Call(main, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 45, 25, 0));

            Point moved = new Point(start.X + 40, start.Y + 20);
            Assert.Equal(moved, main.Location);
            // The pop-up follows, its top-left held at the window's bottom-right.
            Assert.Equal(new Point(main.Right, main.Bottom), PopUp(main).Location);
            // Reload drops the values held in memory, so the new window's place has to come from
            // what Close saved.
            main.Close();
            Program.Settings.Reload();
            Assert.Equal(moved, Start("apple").Location);
        }

        [Fact]
        public void DroppedTextOrHtmlIsLookedUpAndAddedToTheListSortedOnce()
        {
            // With 拖曳單字時加入詞庫 on, dropped words are added to the list file.
            Program.Settings.拖曳單字時加入詞庫 = true;
            SearchWordFrm main = Start("water", "apple");
            // Clipboard HTML format: header lines, then the page with the selection between
            // StartFragment and EndFragment, here river.
            string html = "Version:0.9\r\nStartHTML:0\r\n<html><body><!--StartFragment--><b>river</b><!--EndFragment--></body></html>";
            // Three drops: river as HTML, light as text, and apple, which is already in the list.
            foreach (DataObject data in new[] { new DataObject(DataFormats.Html, html), new DataObject(DataFormats.Text, "light"), new DataObject(DataFormats.Text, "apple") })
            {
                Call(main, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                WaitForLookup(main);
            }

            Assert.Equal("apple", PopUp(main).EnglishWord.Word);
            // The file ends sorted with apple once: the repeated word adds nothing, and the
            // starting order water, apple is not kept.
            Assert.Equal(new[] { "apple", "light", "river", "water" }, File.ReadAllLines(Program.Settings.詞庫檔案));
        }

        [Fact]
        public void SettingsOkAppliesTheChangesAlsoBeforeTheFirstWord()
        {
            Program.Settings.秀出單字說明數量 = 2;
            Program.Settings.單字顯示時自動播放聲音 = true;
            SearchWordFrm main = Start("apple");
            ToolStripMenuItem settings = Get<ToolStripMenuItem>(main, "設定SToolStripMenuItem");
            string other = WordList("other", "light");

            // The callback changes a setting while the dialog is open, before OK closes it, just
            // as a user's edit would.
            CloseWhenShown(form => form is SettingFrm, DialogResult.OK, form => Program.Settings.秀出單字型態 = false);
            settings.PerformClick();
            // The menu check follows OK even though no word has been shown yet.
            Assert.False(Get<ToolStripMenuItem>(main, "顯示單字型態YToolStripMenuItem").Checked);

            Menu(main, Next);
            int height = PopUp(main).Height;
            // Also points 詞庫檔案 at a second list, so OK must reload the words.
            CloseWhenShown(form => form is SettingFrm, DialogResult.OK, form => { Program.Settings.秀出英文例句 = false; Program.Settings.詞庫檔案 = other; });
            settings.PerformClick();
            // OK lays out the current pop-up again at once and reloads the list; Reload then shows
            // the change was saved.
            Assert.True(PopUp(main).Height < height);
            Assert.Equal(new[] { "light" }, Get<List<string>>(main, "myAllEnglish"));
            Program.Settings.Reload();
            Assert.False(Program.Settings.秀出英文例句);
        }

        [Fact]
        public void SettingsCancelLeavesTheSettingsAsSaved()
        {
            SearchWordFrm main = Start("apple");
            // The edit made while the dialog is open must be undone by Cancel, in the settings and
            // in the menu check.
            CloseWhenShown(form => form is SettingFrm, DialogResult.Cancel, form => Program.Settings.亂數輪播 = true);
            Get<ToolStripMenuItem>(main, "設定SToolStripMenuItem").PerformClick();

            Assert.False(Program.Settings.亂數輪播);
            Assert.False(Get<ToolStripMenuItem>(main, "亂數輪播單字RToolStripMenuItem").Checked);
        }

        [Fact]
        public void AboutNamesTheVersionAndExitCloses()
        {
            SearchWordFrm main = Start("apple");
            Func<Form> about = CloseWhenShown(form => form is AboutFrm, DialogResult.OK);
            Get<ToolStripMenuItem>(main, "說明HToolStripMenuItem").PerformClick();
            // about() is read after the modal dialog has closed; its label still holds the version
            // text.
            Assert.Equal("LearningEnglish V1.0.0.0", Get<Label>(about(), "版本Label").Text);

            Get<ToolStripMenuItem>(main, "離開XToolStripMenuItem").PerformClick();
            Assert.True(main.IsDisposed);
            // Exit must also hide the tray icon, so no icon is left in the tray.
            Assert.False(Get<NotifyIcon>(main, "_NotifyIcon").Visible);
        }
    }
}
