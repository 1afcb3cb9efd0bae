/*
 * xUnit tests for CBufferedFileStream. xUnit makes a new instance for each test, so each test gets
 * its own temporary file, which Dispose deletes. The tests check that writes wait in a 65536-byte
 * buffer until Close, that ReadLine splits lines correctly across buffer edges, and that Lock and
 * SetLength act on the file itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using com.dynamsoft.scm.client.CSharpJavaMerger.Framework;
using Xunit;

namespace com.dynamsoft.CSharpJavaMerger.Framework.Tests
{
    public class CBufferedFileStreamTests : IDisposable
    {
        private string m_path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(m_path);
        }

        [Fact]
        public void WritesAreBufferedInBlocksUntilClose()
        {
            byte[] block = new byte[70000];
            for (int i = 0; i < block.Length; i++)
            {
                block[i] = (byte)('a' + i % 26);
            }
            CBufferedFileStream file = new CBufferedFileStream(m_path, FileMode.Create, FileAccess.Write);
            file.Write(block);
            file.WriteBytes("tail");
            // The 70000 bytes fill one 65536-byte block, which goes to the file; the remaining
            // 4464 bytes and "tail" stay buffered until Close.
            Assert.Equal(65536, new FileInfo(m_path).Length);
            file.Close();
            Assert.Equal(Encoding.ASCII.GetString(block) + "tail", File.ReadAllText(m_path));
        }

        [Fact]
        public void ReadLineEndsLinesAtEveryLineEndAcrossReadBuffers()
        {
            // "\r" ends the first 64 KB buffer, "\r\n" straddles the second's end, "\r" ends the third;
            // then long lines, and a byte 0xFF inside a line
            string a = new string('a', 65535), b = new string('b', 65535), c = new string('c', 131070);
            List<string> lines = new List<string> { a, b, c, "d", "" };
            lines.AddRange(Enumerable.Repeat(new string('x', 40000), 64));
            lines.AddRange(new[] { "e\u00fff", "last" });
            File.WriteAllText(m_path, a + "\r" + b + "\r\n" + c + "\r" + string.Join("\n", lines.Skip(3)), Encoding.GetEncoding("ISO-8859-1"));
            // ReadLine is expected to decode with Encoding.Default, so the expected line is
            // rebuilt from the same raw bytes.
            lines[lines.Count - 2] = Encoding.Default.GetString(new byte[] { (byte)'e', 0xFF, (byte)'f' });
            CBufferedFileStream file = new CBufferedFileStream(m_path, FileMode.Open, FileAccess.Read);
            foreach (string line in lines)
            {
                Assert.Equal(line, file.ReadLine().GetValue());
            }
            // The file ends in "last" with no line end after it; the next ReadLine must return
            // null.
            Assert.True(file.ReadLine() == null);
            file.Close();
        }

        [Fact]
        public void LockHoldsTheFileUntilUnlockAndSetLengthCuts()
        {
            File.WriteAllText(m_path, "0123456789");
            string owner = " " + Process.GetCurrentProcess().Id + " ";
            CBufferedFileStream file = new CBufferedFileStream(m_path, FileMode.Open, FileAccess.ReadWrite);
            Assert.True(file.Lock());
            // Linux lists held locks in /proc/locks with the owning process id between spaces, so
            // this test needs Linux.
            Assert.Contains(owner, File.ReadAllText("/proc/locks"));
            file.Unlock();
            Assert.DoesNotContain(owner, File.ReadAllText("/proc/locks"));
            file.SetLength(4);
            file.Close();
            Assert.Equal("0123", File.ReadAllText(m_path));
        }
    }
}
