/*
 * Keeps a small key/value header for a book list in a UTF-8 text file, one "key,value" line per
 * entry. Subclasses name the file through HeaderFile and exchange entries through two hooks:
 * OnReadHeader is called once per parsed line, and OnWriteHeader returns the entries to save.
 * Reading runs at construction unless turned off, and it runs with the SuspendFileWrite counter
 * raised. Writing goes through the shared FileWriteQueue as a HeaderFileWriteRequest that rewrites
 * the whole file from OnWriteHeader at the moment it runs.
 */
namespace HondanaSan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;

    public abstract class HeaderBookItems : ListBookItems
    {
        public HeaderBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
            this.ReadHeader();
        }

        /// <summary>
        /// Passing false leaves the header unread, so the subclass can call the protected
        /// ReadHeader itself at a later point.
        /// </summary>
        public HeaderBookItems(string name, BaseBookFolder parent, bool readHeader)
            : base(name, parent)
        {
            if (readHeader)
            {
                this.ReadHeader();
            }
        }

        /// <summary>
        /// An empty name, which is the default, turns both ReadHeader and WriteHeader into no-ops.
        /// </summary>
        protected virtual string HeaderFile
        {
            get { return ""; }
        }

        protected virtual void OnReadHeader(string key, string value)
        {
        }

        protected virtual Dictionary<string, string> OnWriteHeader()
        {

            Dictionary<string, string> result = new Dictionary<string, string>();
            return result;
        }

        protected void WriteHeader()
        {
            if (!string.IsNullOrEmpty(this.HeaderFile))
            {
                // The fixed "header" key keeps at most one pending header request. Repeated calls
                // before the queue drains therefore give a single write, and that write takes
                // whatever entries OnWriteHeader returns when it runs.
                if (!FileWriteQueue.ContainsKey("header"))
                {
                    FileWriteQueue.Add("header", new HeaderFileWriteRequest(this));
                }
                this.DequeueFileWriteQueue();
            }
        }

        protected void ReadHeader()
        {
            if (!string.IsNullOrEmpty(this.HeaderFile))
            {
                // The counter is raised for the whole read and lowered in finally, so it is
                // restored even when opening or parsing fails.
                SuspendFileWrite++;
                try
                {
                    using (Stream stream = OpenFile(this.HeaderFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                        {
                            for (; ; )
                            {
                                string line = sr.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                // Splits at the first comma only, so the line "title,a,b" gives
                                // key "title" and value "a,b". A line with no comma is skipped,
                                // and a key must have no comma to read back intact.
                                string[] keyValuePair = line.Split(new char[] { ',' }, 2);
                                if (keyValuePair.Length == 2)
                                {
                                    this.OnReadHeader(keyValuePair[0], keyValuePair[1]);
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch
                {
                }
                finally
                {
                    // Any read failure, a missing file included, is swallowed and leaves the
                    // entries unset. The queue is then emptied, which drops any write requests
                    // queued while the OnReadHeader callbacks ran, before the counter is lowered.
                    FileWriteQueue.Clear();
                    SuspendFileWrite--;
                }
            }
        }

        public class HeaderFileWriteRequest : IFileWriteRequest
        {
            private HeaderBookItems _bookItems;

            public HeaderFileWriteRequest(HeaderBookItems bookItems)
            {
                _bookItems = bookItems;
            }
            public void Write()
            {
                // FileMode.Create truncates the file, so it ends up holding exactly the entries
                // returned now. Entries with null or empty values are left out, so they are never
                // passed to OnReadHeader on the next read.
                using (Stream stream = OpenFile(_bookItems.HeaderFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    Dictionary<string, string> headers = _bookItems.OnWriteHeader();
                    foreach (KeyValuePair<string, string> pair in headers)
                    {
                        if (!string.IsNullOrEmpty(pair.Value))
                        {
                            byte[] buffer = Encoding.UTF8.GetBytes(string.Format("{0},{1}\r\n", pair.Key, pair.Value));
                            stream.Write(buffer, 0, buffer.Length);
                            stream.Flush();
                        }
                    }
                }
            }
        }
    }
}
