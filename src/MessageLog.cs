/*
 * Formats log messages, forwards them to subscribers and keeps two text buffers: one for the
 * current operation and one for the whole session. WriteLog stamps each line with the time, pushes
 * it to SendToLog listeners and appends it to both buffers. WriteStatus pushes bare text to
 * SendToStatus listeners and records it only in the complete log. Both events must have
 * subscribers before any write, because the backing delegates are invoked directly.
 */
using System;
using System.Text;

namespace MP4.tool
{
    public class MessageLog
    {
        public delegate void SendLogEventHandler(string text);
        private SendLogEventHandler SendLog;
        private SendLogEventHandler SendStatus;
        private readonly string separator = "--------------------------------------------------------------------------------------------------------";

        private StringBuilder shortLog;
        private StringBuilder completeLog;

        // events
        public event SendLogEventHandler SendToLog
        {
            // Lock-free subscribe: builds the combined delegate from a snapshot and stores it only
            // if SendLog still equals that snapshot. Otherwise it retries with the newer value, so
            // concurrent add or remove calls are never lost.
            add
            {
                SendLogEventHandler sendLogEventHandler;
                SendLogEventHandler comparand = SendLog;
                do
                {
                    sendLogEventHandler = comparand;
                    SendLogEventHandler combined = (SendLogEventHandler)Delegate.Combine(sendLogEventHandler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<SendLogEventHandler>(ref SendLog, combined, sendLogEventHandler);
                }
                while (comparand != sendLogEventHandler);
            }
            // Same compare-and-swap retry loop as add, but with Delegate.Remove. Removing a
            // handler that was never added leaves the list unchanged.
            remove
            {
                SendLogEventHandler sendLogEventHandler;
                SendLogEventHandler comparand = SendLog;
                do
                {
                    sendLogEventHandler = comparand;
                    SendLogEventHandler remaining = (SendLogEventHandler)Delegate.Remove(sendLogEventHandler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<SendLogEventHandler>(ref SendLog, remaining, sendLogEventHandler);
                }
                while (comparand != sendLogEventHandler);
            }
        }

        /// <summary>
        /// Thread-safe subscription for status text, using the same compare-and-swap pattern as
        /// SendToLog.
        /// </summary>
        public event SendLogEventHandler SendToStatus
        {
            add
            {
                SendLogEventHandler sendLogEventHandler;
                SendLogEventHandler comparand = SendStatus;
                do
                {
                    sendLogEventHandler = comparand;
                    SendLogEventHandler combined = (SendLogEventHandler)Delegate.Combine(sendLogEventHandler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<SendLogEventHandler>(ref SendStatus, combined, sendLogEventHandler);
                }
                while (comparand != sendLogEventHandler);
            }
            remove
            {
                SendLogEventHandler sendLogEventHandler;
                SendLogEventHandler comparand = SendStatus;
                do
                {
                    sendLogEventHandler = comparand;
                    SendLogEventHandler remaining = (SendLogEventHandler)Delegate.Remove(sendLogEventHandler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<SendLogEventHandler>(ref SendStatus, remaining, sendLogEventHandler);
                }
                while (comparand != sendLogEventHandler);
            }
        }

        public string Separator
        {
            get
            {
                return this.separator;
            }
        }

        /// <summary>
        /// Assigning replaces the whole short log rather than appending to it. Callers can reset it
        /// between operations by assigning an empty string.
        /// </summary>
        public string ShortLog
        {
            get
            {
                return this.shortLog.ToString();
            }
            set
            {
                this.shortLog.Clear();
                this.shortLog.Append(value);
            }
        }

        public string CompleteLog
        {
            get
            {
                return this.completeLog.ToString();
            }
            set
            {
                this.completeLog.Clear();
                this.completeLog.Append(value);
            }
        }

        public bool Short { get; set; }

        public MessageLog()
        {
            this.Short = true;

            // a short log is a log from the last operation
            this.shortLog = new StringBuilder(20000);
            // a complete log is a log from all operations, when the application was opened
            this.completeLog = new StringBuilder(500000);
        }

        /// <summary>
        /// Produces "[time]: text" plus a newline, or "[time] [date]: text" when date is true. The
        /// same finished line is sent to listeners and appended to both buffers, so they match what
        /// was displayed.
        /// </summary>
        public void WriteLog(string text, bool date = false)
        {
            string line;
            if (date)
            {
                line = string.Format("[{0}] [{1}]: {2}{3}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToShortDateString(), text, Environment.NewLine);
            }
            else
            {
                line = string.Format("[{0}]: {1}{2}", DateTime.Now.ToLongTimeString(), text, Environment.NewLine);
            }

            // Invoked with no null check, so a SendToLog subscriber has to exist before the first
            // call.
            SendLog(line);

            this.shortLog.Append(line);
            this.completeLog.Append(line);
        }

        public void WriteStatus(string text)
        {
            // Status text is not added to the short log. In the complete log it gets a fixed
            // "[--:--:--]" prefix instead of a real time.
            this.SendStatus(text);
            this.completeLog.AppendLine("[--:--:--]: " + text);
        }

        public void ClearStatus()
        {
            // Listeners receive an empty string. Nothing is written to either buffer.
            this.SendStatus(string.Empty);
        }
    }
}
