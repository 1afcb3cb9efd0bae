/*
 * Starts a program from an argument array. The first element is the program, and the rest are
 * joined into one command line, each quoted as needed. The resulting Process is wrapped for
 * waiting and exit codes. If the first start attempt throws, it is retried once with the openas
 * verb and an error dialog, and a second failure propagates.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CProcess
    {
        public static CProcess Start(CString[] cmdarray)
        {
            if (cmdarray == null)
            {
                Debug.Assert(false);
                return null;
            }
            string file = cmdarray[0].GetValue();
            string parameter = "";
            for (int i = 1; i < cmdarray.Length; i++)
            {
                parameter += (" " + QuoteArgument(cmdarray[i].GetValue()));
            }
            ProcessStartInfo proc_start_info = new ProcessStartInfo(file, parameter);
            Process proc = null;
            try
            {
                proc = Process.Start(proc_start_info);
            }
            catch (Exception exp1)
            {
                proc_start_info.Verb = "openas";
                proc_start_info.ErrorDialog = true;
                try
                {
                    proc = Process.Start(proc_start_info);
                }
                catch (Exception exp2)
                {
                    throw exp2;
                }
            }
            return new CProcess(proc);
        }

        private static string QuoteArgument(string arg)
        {
            // Non-empty arguments with no whitespace, quotes or backslashes pass through
            // unchanged. Others are wrapped in double quotes: backslashes before a quote are
            // doubled and the quote escaped, so a"b becomes "a\"b". Trailing backslashes are
            // doubled so they cannot escape the closing quote, so C:\dir\ becomes "C:\dir\\".
            if (arg.Length > 0 && arg.IndexOfAny(new char[] { ' ', '\t', '\n', '\v', '"', '\'', '\\' }) < 0)
            {
                return arg;
            }
            return "\"" + Regex.Replace(Regex.Replace(arg, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";
        }

        public void WaitForExit()
        {
            m_proc.WaitForExit();
        }

        public int GetExitCode()
        {
            // Process.ExitCode throws until the process has exited, so call WaitForExit first.
            return m_proc.ExitCode;
        }

        private CProcess(Process proc)
        {
            m_proc = proc;
        }

        private Process m_proc = null;
    }
}
