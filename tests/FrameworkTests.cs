/*
 * xUnit tests that set the expected behaviour of the framework's wrapper types. They cover CString
 * text handling, conversions and null handling; CMap lookups that default to zero; CDateTime
 * arithmetic; CDecimal rounding; CException wrapping; CThread; CProcess; and URL parsing. The
 * process test runs the Unix test command.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace com.dynamsoft.CSharpJavaMerger.Framework.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void StringsBuildCompareAndEdit()
        {
            // Trim removes both outer spaces, leaving the 12-character "Hello, World" that later
            // assertions index into.
            CString s = new CString(" Hello, World ").Trim();
            // == compares content: a CString built from chars, from bytes or from a string equals
            // s.
            Assert.True(s == new CString("Hello, World".ToCharArray()));
            Assert.True(s == new CString(s.GetBytes()));
            Assert.True(s.Equals(new CString("Hello, World")));
            Assert.True(s != new CString("hello, world"));
            Assert.Equal(0, s.CompareToIgnoreCase(new CString("HELLO, WORLD")));
            Assert.True(s.CompareTo(new CString("Hello")) > 0);
            // Replace, Add and Addbefore must return new strings and leave s as it was, since the
            // next line still reads "World" from s.
            Assert.Equal(">Hello, Java!", s.Replace("World", "Java").Add("!").Addbefore(">").GetValue());
            Assert.Equal("world", s.Substring(7).ToLower().GetValue());
            // The second argument is a length, not an end index: from index 1, three characters
            // give "ell".
            Assert.Equal("ell", s.Substring(1, 3).GetValue());
            // The whole ", " is the separator and empty pieces are kept: in "b,, , c" one match
            // follows "b,", the next follows at once, and this leaves "" before "c".
            Assert.Equal(new[] { "a", "b,", "", "c" }, Array.ConvertAll(new CString("a, b,, , c").Split(", "), p => p.GetValue()));
            Assert.Equal(4, s.IndexOf('o'));
            Assert.Equal(8, s.LastIndexOf("o"));
            Assert.True(s.StartsWithIgnoreCase(new CString("hello")) && s.EndsWith("World"));
            Assert.True(s.Contains(new CString(", ")));
            Assert.Equal('W', s.CharAt(7));
            Assert.Equal(12, s.GetLength());
            Assert.Equal("7 True", CString.Format(new CString("{0} {1}"), CString.ValueOf(7), CString.ValueOf(true)).GetValue());
            // UTF-8 needs two bytes for é, while ISO-8859-1 needs one.
            Assert.Equal(new byte[] { 0x68, 0xC3, 0xA9 }, new CString("h\u00e9").GetBytes("UTF-8"));
            Assert.Equal(new byte[] { 0x68, 0xE9 }, new CString("h\u00e9").GetBytes("ISO-8859-1"));
        }

        [Fact]
        public void StringsHoldingNullCompareAsNull()
        {
            // A CString wrapping a null string counts as equal to null for == and !=, while one
            // wrapping "" does not.
            CString empty = new CString((string)null);
            Assert.True(empty == null);
            Assert.False(empty != null);
            Assert.True(new CString("") != null);
            Assert.True(empty.CompareTo(new CString("a")) < 0);
            Assert.True(new CString("a").CompareTo((CString)null) > 0);
            Assert.True(new CString().IsEmpty());
            Assert.False(empty.IsEmpty());
        }

        [Fact]
        public void StringConversionsFallBackOnlyWhereTheySay()
        {
            Assert.Equal(12, new CString("12").ToInteger());
            // ToInteger and ToLongDefault0 fall back to 0 on bad text, while ToLong throws
            // FormatException.
            Assert.Equal(0, new CString("12x").ToInteger());
            Assert.Equal(9000000000L, new CString("9000000000").ToLongDefault0());
            Assert.Equal(0L, new CString("nine").ToLongDefault0());
            Assert.Equal(9000000000L, new CString("9000000000").ToLong());
            Assert.Throws<FormatException>(() => new CString("nine").ToLong());
            Assert.True(new CString("True").ToBoolean());
            Assert.False(CString.ToBoolean(new CString("yes")));
            Assert.Equal(1.5f, new CString("1.5").ToFloat());
            Assert.Equal(2.25, new CString("2.25").ToDouble());
        }

        [Fact]
        public void MapsPutGetRemoveAndList()
        {
            CMap<CString, Int32> map = new CMap<CString, Int32>();
            Assert.True(map.IsEmpty());
            map.Put(new CString("a"), 1);
            map.Put(new CString("b"), 2);
            // Putting an existing key replaces its value, so the size stays 2 and "a" reads 3.
            map.Put(new CString("a"), 3);
            Assert.Equal(2, map.Size());
            Assert.Equal(3, map.Get(new CString("a")));
            // Get returns 0 for a missing key and for a null key, with no exception.
            Assert.Equal(0, map.Get(new CString("z")));
            Assert.Equal(0, map.Get(null));
            Assert.True(map.ContainsKey(new CString("b")) && map.ContainsValue(2));

            CMap<CString, Int32> all = new CMap<CString, Int32>();
            all.Put(new CString("c"), 4);
            // PutAll adds a=3 and b=2 to the existing c=4, which gives three entries whose values
            // sum to 9.
            all.PutAll(map);
            CList<CString> keys = all.GetKeys();
            CList<Int32> values = all.GetValues();
            Assert.Equal(3, keys.GetCount());
            Assert.Equal(3, values.GetCount());
            List<string> names = keys.GetValue().ConvertAll(k => k.GetValue());
            names.Sort();
            values.GetValue().Sort();
            Assert.Equal(new[] { "a", "b", "c" }, names);
            Assert.Equal(new[] { 2, 3, 4 }, values.GetValue());
            int sum = 0;
            foreach (KeyValuePair<CString, Int32> pair in all)
            {
                sum += pair.Value;
            }
            Assert.Equal(9, sum);

            all.Remove(new CString("c"));
            Assert.False(all.ContainsKey(new CString("c")));
            all.Clear();
            Assert.Equal(0, all.Size());
        }

        [Fact]
        public void DatesBuildFormatAndAdd()
        {
            // 2024 is a leap year, so 23:59:30.125 on Feb 28 plus 45 s is 00:00:15.125 on Feb 29,
            // day 60 (31 + 29).
            CDateTime d = new CDateTime(new DateTime(2024, 2, 28, 23, 59, 30, 125));
            Assert.Equal("2024-02-28 23:59:30.125", d.ToString(new CString("yyyy-MM-dd HH:mm:ss.SSS")).GetValue());
            CDateTime later = d.AddSeconds(45);
            Assert.Equal(new[] { 2024, 2, 29, 60, 0, 0, 15, 125 }, new[] { later.GetYear(), later.GetMonth(), later.GetDayOfMonth(),
                later.GetDayOfYear(), later.GetHour(), later.GetMinute(), later.GetSecond(), later.GetMillisecond() });
            // Jan 31 plus a month is Feb 29 2024; a year later becomes Feb 28 2025, a day later
            // Mar 1, and then 1.5 h plus 30 min gives 02:00.
            CDateTime added = new CDateTime(2024, 1, 31).AddMonths(1).AddYears(1).AddDays(1).AddHours(1.5).AddMinutes(30);
            Assert.Equal(new DateTime(2025, 3, 1, 2, 0, 0), added.GetValue());

            CDateTime parts = new CDateTime(2024, 1, 31, 8, 30, 0);
            Assert.Equal(parts.GetTicks(), CDateTime.Parse(new CString("2024-01-31 08:30:00")).GetTicks());
            Assert.Equal(parts.GetTicks(), new CDateTime(parts).GetTicks());
            // The flag marks the ticks as UTC: UTC ticks passed with true come back as the
            // original local ticks.
            Assert.Equal(parts.GetTicks(), new CDateTime(parts.GetTicks(), false).GetTicks());
            Assert.Equal(parts.GetTicks(), new CDateTime(parts.ToUniversalTime().GetTicks(), true).GetTicks());
            Assert.Equal(new DateTime(2024, 1, 31), parts.GetDate().GetValue());
            Assert.Equal(DateTime.MinValue, CDateTime.GetMinValue().GetValue());
            Assert.Equal(DateTime.MaxValue, CDateTime.GetMaxValue().GetValue());
            long before = DateTime.Now.Ticks;
            Assert.InRange(CDateTime.GetNow().GetTicks(), before, DateTime.Now.Ticks);
        }

        [Fact]
        public void DecimalsParseRoundAndCompare()
        {
            CDecimal d = new CDecimal(new CString("12.345"));
            // 12.345 to two places is 12.35, so a trailing 5 rounds up here, not to even.
            Assert.Equal("12.35", d.ToString(2).GetValue());
            Assert.Equal(0, d.CompareTo(new CDecimal(d)));
            Assert.True(d.CompareTo(new CDecimal(new CString("12.4"))) < 0);
            Assert.True(d.CompareTo(null) > 0);
        }

        private static void Fail()
        {
            throw new InvalidOperationException("failed");
        }

        [Fact]
        public void ExceptionsTakeWhatTheyWrap()
        {
            Error err = new Error("out of memory");
            err.HelpLink = "help";
            err.Source = "source";
            // CException takes the message, inner exception, HelpLink and Source of the exception
            // it wraps.
            CException wrapped = new CException(err);
            Assert.Equal("out of memory", wrapped.GetMessage().GetValue());
            Assert.Same(err, wrapped.InnerException);
            Assert.Equal("help", wrapped.HelpLink);
            Assert.Equal("source", wrapped.Source);

            Exception thrown = Record.Exception(() => Fail());
            CException fromException = new CException(thrown);
            Assert.Equal("failed", fromException.GetMessage().GetValue());
            Assert.Equal(thrown.StackTrace, fromException.StackTrace);
            Assert.NotNull(thrown.TargetSite);
            Assert.Equal(thrown.TargetSite, fromException.TargetSite);
        }

        private class WorkerThread : CThread
        {
            public Int64 m_nRunThreadId = 0;

            public override void run()
            {
                // The 200 ms sleep keeps the thread alive for the IsAlive check just after start.
                CThread.sleep(200);
                m_nRunThreadId = CThread.GetCurrentThread().GetManagedThreadId();
            }
        }

        [Fact]
        public void ThreadsRunSubclassOnStart()
        {
            WorkerThread thread = new WorkerThread();
            Assert.False(thread.IsAlive());
            thread.start();
            Assert.True(thread.IsAlive());
            // Polls until the thread ends; run must have executed on the CThread's own thread, not
            // on the test thread.
            while (thread.IsAlive())
            {
                CThread.Sleep(10);
            }
            Assert.Equal(thread.GetManagedThreadId(), thread.m_nRunThreadId);
            Assert.NotEqual(CThread.GetCurrentThread().GetManagedThreadId(), thread.m_nRunThreadId);
        }

        private static int Run(params string[] command)
        {
            CProcess process = CProcess.Start(Array.ConvertAll(command, c => new CString(c)));
            process.WaitForExit();
            return process.GetExitCode();
        }

        [Fact]
        public void ProcessesPassArgumentsAndExitCode()
        {
            // The exit code of test is 0 when the condition holds and 1 when it does not.
            Assert.Equal(0, Run("test", "2", "-gt", "1"));
            Assert.Equal(1, Run("test", "1", "-gt", "2"));
            // Quotes, apostrophes and a trailing backslash must reach the program unchanged, so
            // the two operands compare equal.
            Assert.Equal(0, Run("test", "say \"hi\" 'x'\\", "=", "say \"hi\" 'x'\\"));
            Assert.ThrowsAny<Exception>(() => Run("/nonexistent/program"));
        }

        [Fact]
        public void UrlsParseAndResolve()
        {
            URL url = new URL("https://example.com:8443/docs/a/page.html");
            Assert.Equal("example.com", url.getHost().GetValue());
            Assert.Equal(8443, url.getPort());
            Assert.Equal("https", url.getProtocol());
            Assert.Equal("/docs/a/page.html", url.getPath());
            Assert.True(url.isSSL());
            // "../b/other.html" resolved from /docs/a/page.html moves up to /docs/ and keeps the
            // scheme, host and port.
            Assert.Equal("https://example.com:8443/docs/b/other.html", new URL(url, "../b/other.html").toString());
            URL plain = new URL("http://example.com/");
            Assert.Equal(80, plain.getPort());
            Assert.False(plain.isSSL());
        }
    }
}
