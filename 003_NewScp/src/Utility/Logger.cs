/*
 * Appends text lines to a log file capped at maxNum non-empty lines, rewriting the whole file on
 * every call. log(string, bool) calls open, which reads the existing file into lines, keeps only
 * the newest maxNum entries and reopens the file for overwriting. log then derives the next
 * counter, writes the kept lines plus the new one, and calls close. The level overload filters by
 * level and forwards to that method. No stream stays open between calls.
 */
namespace NewScp.Utility {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    
    public class Logger
    {
        /// <summary>
        /// Recreated by every open and closed by close, so it is only valid during a single log
        /// call.
        /// </summary>
        private StreamWriter sw;
        private string fileName;
        private logLevel level;
        /// <summary>
        /// Public, so callers can change the cap between calls; the next open trims the file to the
        /// new value.
        /// </summary>
        public int maxNum;
        /// <summary>
        /// Null until the first log call; after that it mirrors the retained file content.
        /// </summary>
        private List<string> lines;

        /// <summary>
        /// Ordered from least to most verbose. The level overload of log compares members by their
        /// int values, 0 to 3.
        /// </summary>
        public enum logLevel
        {
            noLog,
            error,
            socket,
            pduData
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Logger(string filename, logLevel lev, int _maxNum)
        {
            NewScp.Startup.ModuleInitializer.Initialize();
            // These defaults are overwritten below by the constructor arguments.
            this.level = logLevel.pduData;
            this.maxNum = 1;
            this.lines = null;
            // A null or empty name falls back to a name built from a format string and the current
            // time.
            if (string.IsNullOrEmpty(filename))
            {
                this.fileName = string.Format(eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x3626), DateTime.Now);
            }
            else
            {
                this.fileName = filename;
            }
            this.level = lev;
            this.maxNum = _maxNum;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void open()
        {
            this.lines = new List<string>();
            if (File.Exists(this.fileName))
            {
                StreamReader reader = new StreamReader(this.fileName);
                while (true)
                {
                    string str = reader.ReadLine();
                    if (str == null)
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.lines.Add(str);
                    }
                }
                // Keeps the newest maxNum lines. With 5 lines and maxNum 3, indices 2 to 4 move to
                // 0 to 2 and the tail is removed. With maxNum 0 the list is emptied.
                if (this.lines.Count > this.maxNum)
                {
                    for (int i = 0; i < this.maxNum; i++)
                    {
                        this.lines[i] = this.lines[(this.lines.Count - this.maxNum) + i];
                    }
                    this.lines.RemoveRange(this.maxNum, this.lines.Count - this.maxNum);
                }
                reader.Close();
                // Overwrites the file, because log writes the full retained content back.
                this.sw = new StreamWriter(this.fileName, false);
            }
            else
            {
                // A missing file is created empty, so lines stays empty.
                FileStream stream = File.Create(this.fileName);
                this.sw = new StreamWriter(stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void close()
        {
            this.sw.Close();
            this.sw.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void log(string values, bool counter)
        {
            this.open();
            // Each line whose first regex match is read sets num, so the last such line wins, and
            // a match that does not parse resets num to 0 through TryParse. With no match num
            // stays 0, so the first counted entry gets 1.
            int num = 0;
            for (int i = 0; i < this.lines.Count; i++)
            {
                Regex regex = new Regex(eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0xcb8));
                MatchCollection matches = regex.Matches(this.lines[i]);
                if (matches.Count >= 1)
                {
                    if (matches[0].Success && (this.lines[i].IndexOf(matches[0].Value) != -1))
                    {
                        int.TryParse(matches[0].Value, out num);
                    }
                }
            }
            num++;
            string item = null;
            if (counter)
            {
                item = num + eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x3650) + values;
            }
            else
            {
                item = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x3656) + values;
            }
            // Below the cap, all kept lines are written back and the new line is appended. With
            // maxNum 3 and lines a, b, the file becomes a, b, item.
            if (this.lines.Count < this.maxNum)
            {
                for (int j = 0; j < this.lines.Count; j++)
                {
                    this.sw.WriteLine(this.lines[j]);
                }
                this.lines.Add(item);
                this.sw.WriteLine(item);
            }
            else if ((this.lines.Count == this.maxNum) && (this.maxNum > 0))
            {
                // At the cap, the oldest line is dropped by shifting each line up one place, so a,
                // b, c with maxNum 3 becomes b, c, item. When maxNum is 0 neither branch runs and
                // the file is left empty.
                for (int j = 0; j < this.lines.Count - 1; j++)
                {
                    this.lines[j] = this.lines[j + 1];
                    this.sw.WriteLine(this.lines[j]);
                }
                this.lines[this.maxNum - 1] = item;
                this.sw.WriteLine(item);
            }
            // Flushes and releases the file so the next call can reopen it.
            this.close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void log(string values, logLevel lev)
        {
            // A message is written only when its level is at or below the configured level, so
            // noLog writes nothing and pduData writes all. These lines never carry a counter.
            if (((int) lev) <= ((int) this.level))
            {
                this.log(values, false);
            }
        }
    }
}
