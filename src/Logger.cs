/*
 * Appends UTF-8 text lines, optionally timestamped, to a log file and drops some lines according
 * to the log type and global settings. Start opens the file for appending and writes a title line
 * when the file is empty. WriteLine filters lines for types 'S' and 'C' against the
 * HlpMain.Settings.Logging switches before writing. BackupAndRewrite copies the file to a
 * time-stamped name, deletes the original and starts a fresh one. The methods catch every
 * exception and report failure through their bool results, and WriteLine fails until Start has
 * opened a stream.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

namespace Phalanx
{
    internal class Logger
    {
        /// <summary>
        /// This stays null until Start succeeds. Close does not set it back to null, so writes
        /// after Close hit a closed stream, throw, and return false.
        /// </summary>
        private FileStream privStream = null;
        private string privFileName = "";
        /// <summary>
        /// 'S', 'C' or 'M' selects the filter rules in WriteLine; any other character disables
        /// filtering.
        /// </summary>
        private char privLogFileType = ' ';
        private bool privAutoFlush = true;
        private bool privTimesAsUtc = true;
        private string privTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public Logger(char chType) 
        {
            privLogFileType = chType;
        }

        public bool WriteTimesAsUtc
        {
            get { return privTimesAsUtc; }
            set { privTimesAsUtc = value; }
        }

        public bool Start(string sFileName)
        {
            try
            {
                // FileMode.Append places the position at the end, so Length is 0 only for a new or
                // empty file. FileShare.Read lets other readers open the file while it is being
                // written.
                privStream = new FileStream(sFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                privFileName = sFileName;
                if (privStream.Length == 0)
                {
                    byte[] buffer = Encoding.UTF8.GetBytes("Phalanx log file\r\n");
                    privStream.Write(buffer, 0, buffer.Length);
                    privStream.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This returns true even when no stream was ever opened.
        /// </summary>
        public bool Close()
        {
            try
            {
                if (privStream != null)
                    privStream.Close();                    

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteLine(string sLine, bool bWriteTime)
        {
            if (privStream == null)
            {
                return false;
            }

            // Filter the logged lines depending on settings
            if (privLogFileType == 'S')
            {
                // Server log.
                if (!HlpMain.Settings.Logging.Server.Incoming)
                {
                    // Server traffic is recognised by " > " or " < " anywhere in the line. Client
                    // traffic below is recognised by a leading "< " or "> ".
                    if (sLine.Contains(" > "))
                        return true;
                }
                if (!HlpMain.Settings.Logging.Server.Outgoing)
                {
                    if (sLine.Contains(" < "))
                        return true;
                }
                if (!HlpMain.Settings.Logging.Server.Init)
                {
                    if (sLine.StartsWith("Init: "))
                        return true;
                }
            }
            else if (privLogFileType == 'C')
            {
                // Client log.
                if (!HlpMain.Settings.Logging.Client.Incoming)
                {
                    if (sLine.StartsWith("< "))
                        return true;
                }
                if (!HlpMain.Settings.Logging.Client.Outgoing)
                {
                    if (sLine.StartsWith("> "))
                        return true;
                }
            }
            else if (privLogFileType == 'M')
            {
                // Monitor log.
            }

            string sWhen = "";

            try
            {
                byte[] buffer;
                // An empty line is written as a bare CRLF, with no timestamp even when bWriteTime
                // is set.
                if (sLine == "")
                {
                    buffer = Encoding.UTF8.GetBytes("\r\n");
                    privStream.Write(buffer, 0, buffer.Length);
                    if(privAutoFlush)
                        privStream.Flush();
                    return true;
                }

                if (bWriteTime)
                {
                    sWhen = "[";
                    if (privTimesAsUtc)
                    {
                        sWhen += System.DateTime.UtcNow.ToString(privTimeFormat);
                    }
                    else
                    {
                        sWhen += System.DateTime.Now.ToString(privTimeFormat);
                    }
                    sWhen += "] ";
                }
                // A timed line looks like "[<time in privTimeFormat>] text" followed by CRLF.
                // Without a time, only the text and CRLF are written.
                buffer = Encoding.UTF8.GetBytes(sWhen + sLine + "\r\n");
                privStream.Write(buffer, 0, buffer.Length);
                if(privAutoFlush)
                    privStream.Flush();
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteLine(string sLine)
        {
            return WriteLine(sLine, true);
        }

        public bool Flush()
        {
            if (privStream == null)
            {
                return false;
            }
            try
            {
                privStream.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This returns 0 before Start, so size checks treat an unopened log as empty.
        /// </summary>
        public long Length
        {
            get
            {
                if (privStream == null)
                {
                    return 0;
                }
                return privStream.Length;
            }
        }

        /// <summary>
        /// This closes the stream first so the file can be copied and deleted. If the copy fails,
        /// it reopens the same file and returns false.
        /// </summary>
        public bool BackupAndRewrite()
        {
            if (!Close())
                return false;

            try
            {
                System.IO.FileInfo FI = new System.IO.FileInfo(this.privFileName);

                // The last four characters of the name are dropped, so "server.log" becomes
                // "server_" followed by the UTC yyyyMMddHHmmss stamp, with ".log" passed on as the
                // extension.
                string sTargetFileName = Fnc.GetUniqueFileName(Fnc.AddPathSlash(FI.DirectoryName),
                    Fnc.StrLeft(FI.Name, FI.Name.Length - 4) + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss"), ".log");

                System.IO.File.Copy(this.privFileName, sTargetFileName);

                try
                {
                    // A failed delete is ignored, so Start then appends to the old file and does
                    // not create a new one.
                    System.IO.File.Delete(this.privFileName); 
                }
                catch { }
            }
            catch
            {
                Start(this.privFileName);
                return false;
            }

            if (!Start(this.privFileName))
                return false;

            return true;
        }
    }
}
