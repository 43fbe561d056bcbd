/*
 * Runs the Windows Forms message loop on a SearchWordFrm and holds the settings object and random
 * generator that the forms share.
 */
using System;
using System.Windows.Forms;

namespace LearningEnglish
{
    static class Program
    {
        public static LearningEnglish.Properties.Settings Settings = new LearningEnglish.Properties.Settings();
        public static Random Random;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run( new SearchWordFrm() );
        }

        static Program()
        {
            DateTime time = DateTime.Now;
            // The seed is second + minute + hour, so it ranges from 0 to 141; at 10:20:30 it is
            // 60, and many times of day share a seed.
            Random = new Random(time.Second + time.Minute + time.Hour);
        }

    }

}
