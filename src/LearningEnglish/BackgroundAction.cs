using System;

namespace LearningEnglish
{
    /// <summary>
    /// 背景工作的種類
    /// </summary>
    public enum BackgroundState
    {
        CheckVersion,
        Search
    }

    /// <summary>
    /// Carries one background job: its kind and input to DoWork, and its result on to
    /// ProgressChanged and RunWorkerCompleted.
    /// </summary>
    public class BackgroundAction
    {
        private BackgroundState myBackgroundState;
        private object myUserData = null;
        private object myResult = null;

        public BackgroundAction(BackgroundState state, object user_data)
        {
            myBackgroundState = state;
            myUserData = user_data;
        }

        public BackgroundState BackgroundState
        {
            get { return myBackgroundState; }
        }

        public object UserData
        {
            get { return myUserData; }
        }

        public object Result
        {
            get { return myResult; }
            set { myResult = value; }
        }
    }
}
