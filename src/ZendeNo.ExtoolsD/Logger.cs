/*
 * Collects report and error messages in order, and errors also set IsError. PushMode saves the
 * current mode on a stack and PopMode restores it. While INVISIBLE_ERROR is current, AddError
 * records nothing and leaves IsError as it was.
 */
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD
{
    public class Logger
    {
        private List<string> mLog;

        private Stack<LoggerMode> mModeStack;
        /// <summary>
        /// Not set by the constructor, so it starts as DEFAULT, the enum's zero value.
        /// </summary>
        private LoggerMode mCurrentMode;

        private bool mIsError;

        public bool IsError{get{return mIsError;}}
        /// <summary>
        /// Each read returns a new array copy of the log.
        /// </summary>
        public string[] Messages{get{return mLog.ToArray();}}

        public Logger()
        {
            mLog = new List<string>();
            mModeStack = new Stack<LoggerMode>();

            mIsError = false;
        }

        /// <summary>
        /// Reports are kept in every mode and never set IsError.
        /// </summary>
        public void AddReport(string message)
        {
            mLog.Add(message);
        }

        public void AddError(string message)
        {
            if (mCurrentMode != LoggerMode.INVISIBLE_ERROR)
            {
                mLog.Add(message);
                mIsError = true;
            }
        }

        public void PushMode(LoggerMode mode)
        {
            mModeStack.Push(mCurrentMode);
            mCurrentMode = mode;
        }

        /// <summary>
        /// PopMode brings back the mode that was current before the matching PushMode. It falls
        /// back to DEFAULT when the stack is empty.
        /// </summary>
        public LoggerMode PopMode()
        {
            if (mModeStack.Count > 0)
            {
                mCurrentMode = mModeStack.Pop();
            }
            else
            {
                mCurrentMode = LoggerMode.DEFAULT;
            }
            return mCurrentMode;
        }

        private string[] GetMessages()
        {
            return mLog.ToArray();
        }
    }
}
