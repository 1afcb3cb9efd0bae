/*
 * Buffers line reads and byte writes over one FileStream. Reads use two 65536-slot short arrays
 * that act as one ring of 131072 slots. Read moves a single pointer around the ring and reloads
 * each half from the file as the pointer enters it. ReadLine builds lines from the values Read
 * returns. Writes collect in a separate byte buffer, which is written out when it fills and once
 * more by Close. Close must therefore be called, or the last partly filled block of written data
 * never reaches the file.
 */
using System;
using System.IO;
using com.dynamsoft.CSharpJavaMerger.Framework;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

namespace com.dynamsoft.scm.client.CSharpJavaMerger.Framework
{
    public class CBufferedFileStream
    {
        /// <summary>
        /// Size of each read half and of the write buffer. The read pointer therefore runs from 0
        /// to 131071.
        /// </summary>
        private const int BUFFER_SIZE = 65536;
        private FileStream m_file = null;
        /// <summary>
        /// The read halves are short rather than byte so that -1 can mark slots past end of file
        /// without clashing with byte values 0 to 255.
        /// </summary>
        private short[] m_bufRead1 = new short[BUFFER_SIZE];
        private short[] m_bufRead2 = new short[BUFFER_SIZE];
        /// <summary>
        /// Position in the combined ring. Values 0 to 65535 index m_bufRead1; values 65536 to
        /// 131071 index m_bufRead2 at the pointer minus 65536.
        /// </summary>
        private int m_nCurReadFilePointer = 0;
        /// <summary>
        /// Set when the one-character lookahead in ReadLineInner caused a reload and the pointer
        /// was then rewound onto that same boundary. The next reload must not happen again.
        /// </summary>
        private bool m_bEarlyRead = false;

        private int m_nCurWriteFilePointer = 0;
        private byte[] m_bufWrite = new byte[BUFFER_SIZE];

        public CBufferedFileStream(string path, FileMode enumFileMode,
            FileAccess enumFileAccess)
        {
            m_file = new FileStream(path, enumFileMode, enumFileAccess);
        }

        public bool Lock()
        {
            try
            {
                // Locks every possible byte offset, so the lock also covers data appended later.
                // On failure the exception reaches the caller instead of false being returned.
                m_file.Lock(0, Int64.MaxValue);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public void Unlock()
        {
            m_file.Unlock(0, Int64.MaxValue);
        }

        public void Close()
        {
            // Pending bytes are written before closing. Without this, everything written since the
            // last full-buffer flush would be lost.
            if (m_nCurWriteFilePointer > 0)
                m_file.Write(m_bufWrite, 0, m_nCurWriteFilePointer);
            m_file.Close();
        }

        public void SetLength(long i)
        {
            m_file.SetLength(i);
        }

        public void WriteBytes(string s)
        {
            byte[] buf = System.Text.Encoding.Default.GetBytes(s);
            WriteInner(buf, 0, buf.Length);
        }

        public void Write(byte[] bytes)
        {
            WriteInner(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// When ReadLineInner reports end of file with null, the returned CString wraps null.
        /// </summary>
        public CString ReadLine()
        {
            return new CString(ReadLineInner());
        }

        /// <summary>
        /// A line ends at \n, \r, \r\n or end of file, and the terminator is not included. A last
        /// line with no terminator is still returned.
        /// </summary>
        private unsafe String ReadLineInner()
        {
            List<sbyte> bytes = new List<sbyte>();
            int ch = -1;
            bool eol = false;

            while (!eol)
            {
                ch = Read();
                switch (ch)
                {
                    case -1:
                    case '\n':
                        eol = true; break;

                    case '\r':
                        eol = true;
                        // Position just after the \r, saved so that a lookahead that is not \n can
                        // be undone.
                        int nSavedReadFilePointer = m_nCurReadFilePointer;

                        if (Read() != '\n')
                        {
                            // A saved position of 0 or 65536 means the lookahead Read just
                            // reloaded a half. Example: \r sits in slot 131071, so the pointer
                            // wraps to 0, the lookahead loads m_bufRead1 and moves to 1, and the
                            // code rewinds to 0. Without the flag, the next Read would load the
                            // following file block over the byte just fetched.
                            if (nSavedReadFilePointer == 0 || nSavedReadFilePointer == BUFFER_SIZE)
                            {
                                m_bEarlyRead = true;
                            }
                            m_nCurReadFilePointer = nSavedReadFilePointer;
                        }
                        break;

                    default:
                        bytes.Add((sbyte)ch); break;
                }
            }

            // null is returned only when end of file comes before any byte of the line has been
            // collected.
            if (ch == -1 && bytes.Count == 0)
                return null;

            String str = null;
            // The bytes are pinned and passed to the String(sbyte*) constructor, which decodes
            // them with Encoding.Default. The sbyte cast keeps values above 127 as the same bit
            // pattern.
            fixed (sbyte* ptr = bytes.ToArray())
            {
                str = new String(ptr, 0, bytes.Count);
            }
            return str;
        }

        /// <summary>
        /// Reloads half 1 or half 2 from the next block of the file. If m_bEarlyRead is set, the
        /// file is not read and the half keeps its contents. An IOException fills the whole half
        /// with -1, which Read then returns as end of file.
        /// </summary>
        private void ReadDataFromFileToBuffer(int nBufferIndex)
        {
            if (!m_bEarlyRead)
            {
                try
                {
                    Debug.Assert(nBufferIndex == 1 || nBufferIndex == 2);
                    byte[] bufTemp = new byte[BUFFER_SIZE];
                    int nReadBytes = m_file.Read(bufTemp, 0, BUFFER_SIZE);
                    if (nReadBytes == -1)
                    {
                        if (nBufferIndex == 1)
                        {
                            for (int i = 0; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead1[i] = -1;
                            }
                        }
                        else if (nBufferIndex == 2)
                        {
                            for (int i = 0; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead2[i] = -1;
                            }
                        }
                    }
                    else if (nReadBytes == BUFFER_SIZE)
                    {
                        if (nBufferIndex == 1)
                        {
                            for (int i = 0; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead1[i] = bufTemp[i];
                            }
                        }
                        else if (nBufferIndex == 2)
                        {
                            for (int i = 0; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead2[i] = bufTemp[i];
                            }
                        }
                    }
                    else
                    {
                        // A short read, including 0 bytes at end of file, copies what arrived and
                        // pads the rest. For example, 100 bytes fill slots 0 to 99, and slots 100
                        // to 65535 become -1.
                        if (nBufferIndex == 1)
                        {
                            for (int i = 0; i < nReadBytes; i++)
                            {
                                m_bufRead1[i] = bufTemp[i];
                            }
                            for (int i = nReadBytes; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead1[i] = -1;
                            }
                        }
                        else if (nBufferIndex == 2)
                        {
                            for (int i = 0; i < nReadBytes; i++)
                            {
                                m_bufRead2[i] = bufTemp[i];
                            }
                            for (int i = nReadBytes; i < BUFFER_SIZE; i++)
                            {
                                m_bufRead2[i] = -1;
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    if (nBufferIndex == 1)
                    {
                        for (int i = 0; i < BUFFER_SIZE; i++)
                        {
                            m_bufRead1[i] = -1;
                        }
                    }
                    else if (nBufferIndex == 2)
                    {
                        for (int i = 0; i < BUFFER_SIZE; i++)
                        {
                            m_bufRead2[i] = -1;
                        }
                    }
                }
            }
            // The flag skips exactly one reload, so it is cleared whether or not the reload was
            // skipped.
            m_bEarlyRead = false;
        }

        /// <summary>
        /// Returns the value at the pointer (0 to 255, or -1 past end of file) and then advances.
        /// Landing on slot 0 or slot 65536 reloads that half first, so each half is reloaded once
        /// per lap.
        /// </summary>
        private short Read()
        {
            short ret = -1;
            if (m_nCurReadFilePointer == 0)
            {
                ReadDataFromFileToBuffer(1);
                ret = m_bufRead1[m_nCurReadFilePointer];
            }
            else if (m_nCurReadFilePointer > 0 && m_nCurReadFilePointer < BUFFER_SIZE)
            {
                ret = m_bufRead1[m_nCurReadFilePointer];
            }
            else if (m_nCurReadFilePointer == BUFFER_SIZE)
            {
                ReadDataFromFileToBuffer(2);
                ret = m_bufRead2[m_nCurReadFilePointer - BUFFER_SIZE];
            }
            else if (m_nCurReadFilePointer > BUFFER_SIZE
                && m_nCurReadFilePointer < 2 * BUFFER_SIZE)
            {
                ret = m_bufRead2[m_nCurReadFilePointer - BUFFER_SIZE];
            }
            else
            {
                Debug.Assert(false);
            }

            m_nCurReadFilePointer++;
            // After slot 131071 the pointer wraps to 0, so the next call reloads m_bufRead1 with
            // the following file block.
            if (m_nCurReadFilePointer == 2 * BUFFER_SIZE)
            {
                m_nCurReadFilePointer = 0;
            }
            return ret;
        }

        /// <summary>
        /// Copies bytes one at a time into m_bufWrite. Each time the buffer fills, all 65536 bytes
        /// are written and the pointer restarts at 0. A partly filled buffer waits for Close.
        /// </summary>
        private void WriteInner(byte[] bytes, int offset, int length)
        {
            for (int i = offset; i < length; i++)
            {
                m_bufWrite[m_nCurWriteFilePointer] = bytes[i];
                m_nCurWriteFilePointer++;
                if (m_nCurWriteFilePointer == BUFFER_SIZE)
                {
                    m_file.Write(m_bufWrite, 0, m_bufWrite.Length);
                    m_nCurWriteFilePointer = 0;
                    for (int j = 0; j < BUFFER_SIZE; j++)
                        m_bufWrite[j] = 0;
                }
            }

        }

    }
}
