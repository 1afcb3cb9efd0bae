using System;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CString
    {
        public CString()
        {
            m_objString = "";
        }

        public override int GetHashCode()
        {
            return m_objString.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CString))
                return false;
            else
                return CompareTo((CString)obj) == 0;
        }

        /// <summary>
        /// Only the case of two null references is settled here; otherwise CompareTo decides. As a
        /// result, new CString((string)null) == null is true, because CompareTo(null) finds both
        /// sides null.
        /// </summary>
        public static bool operator ==(CString str1, CString str2)
        {
            if (((object)str1) == null)
            {
                if (((object)str2) == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return str1.CompareTo(str2) == 0;
        }

        public static bool operator !=(CString str1, CString str2)
        {

            if (((object)str1) == null)
            {
                if (((object)str2) == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
                return !(str1.CompareTo(str2) == 0);
        }

        /// <summary>
        /// A null argument leaves m_objString null, and so do the char[] and byte[] constructors.
        /// Only the parameterless constructor sets an empty string.
        /// </summary>
        public CString(string str)
        {
            if (str != null)
                m_objString = str;
        }

        public CString(char[] obj)
        {
            if (obj != null)
                m_objString = new string(obj);
        }
        public CString(byte[] byary)
        {
            if (byary == null)
            {
                m_objString = null;
            }
            else
            {
                // Decodes with Encoding.Default, the same encoding GetBytes() uses, so a byte
                // round trip stays consistent on one machine.
                m_objString = System.Text.Encoding.Default.GetString(byary);
            }
        }

        public string GetValue()
        {
            return m_objString;
        }

        /// <summary>
        /// Boolean.Parse accepts only "true" or "false", ignoring case and surrounding whitespace.
        /// Any other text, a wrapped null or a null argument gives false.
        /// </summary>
        public static bool ToBoolean(CString str)
        {
            bool b = false;
            try
            {
                b = Boolean.Parse(str.GetValue());

            }
            catch (Exception e)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Any failure, including overflow, returns 0, so "0" and "abc" give the same result.
        /// </summary>
        public int ToInteger()
        {
            int result = 0;
            try
            {
                result = int.Parse(GetValue());
            }
            catch (Exception e)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Unlike ToLongDefault0, failures throw FormatException, OverflowException or
        /// ArgumentNullException.
        /// </summary>
        public Int64 ToLong()
        {
            return Int64.Parse(GetValue());
        }

        public Int64 ToLongDefault0()
        {
            Int64 result = 0;
            try
            {
                result = Int64.Parse(GetValue());
            }
            catch (Exception e)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// float.Parse and double.Parse use the current culture, so the accepted decimal separator
        /// depends on the machine.
        /// </summary>
        public float ToFloat()
        {
            return float.Parse(GetValue());
        }

        public double ToDouble()
        {
            return double.Parse(GetValue());
        }

        /// <summary>
        /// The CString is concatenated through its ToString, so a null argument or a wrapped null
        /// adds nothing.
        /// </summary>
        public CString Add(CString str)
        {
            return new CString(m_objString + str);
        }

        public CString Add(string str)
        {
            return new CString(m_objString + str);
        }

        public CString Addbefore(string str)
        {
            return new CString(str + m_objString);
        }

        public CString Addbefore(CString str)
        {
            return new CString(str.GetValue() + m_objString);
        }

        /// <summary>
        /// A wrapped null sorts before any value, so null against "a" gives -1. Two values compare
        /// with string.CompareTo, which is culture-sensitive.
        /// </summary>
        public int CompareTo(CString cstr)
        {
            if (m_objString == null && cstr == null)
                return 0;

            if (cstr == null)
                return 1;

            if (m_objString == null)
                return -1;

            return m_objString.CompareTo(cstr.GetValue());
        }

        public int CompareTo(string str)
        {
            return m_objString.CompareTo(str);
        }

        /// <summary>
        /// A null argument gives 1 through string.CompareTo(null). Otherwise the comparison is
        /// ordinal and ignores case.
        /// </summary>
        public int CompareToIgnoreCase(CString cstr)
        {
            if (cstr == null)
                return m_objString.CompareTo(null);
            return String.Compare(m_objString, cstr.GetValue(), StringComparison.OrdinalIgnoreCase);
        }

        public int CompareToIgnoreCase(string str)
        {
            return String.Compare(m_objString, str, StringComparison.OrdinalIgnoreCase);
        }

        public CString ToLower()
        {
            return new CString(m_objString.ToLower());
        }

        public CString Replace(CString old, CString replacement)
        {
            return new CString(m_objString.Replace(old.GetValue(), replacement.GetValue()));
        }

        public CString Replace(string old, string replacement)
        {
            return new CString(m_objString.Replace(old, replacement));
        }

        public int IndexOf(CString cstr)
        {
            return m_objString.IndexOf(cstr.GetValue());
        }

        public int IndexOf(string str)
        {
            return m_objString.IndexOf(str);
        }

        public int LastIndexOf(CString cstr)
        {
            return m_objString.LastIndexOf(cstr.GetValue());
        }

        public int LastIndexOf(string str)
        {
            return m_objString.LastIndexOf(str);
        }

        public CString Substring(int iStartIndex)
        {
            return new CString(m_objString.Substring(iStartIndex));
        }

        public CString Substring(int iStartIndex, int iCount)
        {
            return new CString(m_objString.Substring(iStartIndex, iCount));
        }

        public bool EndsWith(CString str)
        {
            return m_objString.EndsWith(str.m_objString);
        }
        public bool EndsWith(string str)
        {
            return m_objString.EndsWith(str);
        }
        public bool StartsWith(string str)
        {
            return m_objString.StartsWith(str);
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty pieces, so "a,,b" split on "," gives "a", "", "b".
        /// </summary>
        public CString[] Split(string separator)
        {
            CString[] sret = new CString[0];
            string[] ret = m_objString.Split(new string[] { separator }, StringSplitOptions.None);
            if (ret != null)
            {
                sret = new CString[ret.Length];
                for (int i = 0; i < ret.Length; i++)
                {
                    sret[i] = new CString(ret[i]);
                }
            }
            return sret;
        }


        public Int32 GetLength()
        {
            return m_objString.Length;
        }

        public CString Trim()
        {
            return new CString(m_objString.Trim());
        }

        public override String ToString()
        {
            return m_objString;
        }

        public Int32 IndexOf(char c)
        {
            return m_objString.IndexOf(c);
        }

        public Int32 LastIndexOf(char c)
        {
            return m_objString.LastIndexOf(c);
        }

        public bool StartsWith(CString str)
        {
            return m_objString.StartsWith(str.GetValue());
        }
        public bool StartsWithIgnoreCase(CString str)
        {
            return m_objString.StartsWith(str.GetValue(), StringComparison.OrdinalIgnoreCase);
        }

        public bool ToBoolean()
        {
            bool b = false;
            try
            {
                b = Boolean.Parse(GetValue());

            }
            catch (Exception e)
            {
                b = false;
            }
            return b;
        }

        public static CString ValueOf(Int32 value)
        {
            return new CString(value + "");
        }

        public static CString ValueOf(bool value)
        {
            return new CString(value + "");
        }

        public static CString ValueOf(Int64 value)
        {
            return new CString(value + "");
        }

        public byte[] GetBytes()
        {
            return System.Text.Encoding.Default.GetBytes(m_objString);
        }
        public byte[] GetBytes(String strCharset)
        {
            // Encoding.GetEncoding throws ArgumentException for an unknown charset name.
            return System.Text.Encoding.GetEncoding(strCharset).GetBytes(m_objString);
        }


        public char CharAt(int index)
        {
            return m_objString[index];
        }

        public int IndexOf(String str, int startPoint)
        {
            return m_objString.IndexOf(str, startPoint);
        }

        public static CString Format(CString format, params object[] args)
        {
            return new CString(String.Format(format.GetValue(), args));
        }

        /// <summary>
        /// A null object becomes an empty string, not a wrapped null.
        /// </summary>
        public static CString ValueOf(object obj)
        {
            return new CString(obj + "");
        }

        public bool Contains(CString str)
        {
            if (str == null)
                return m_objString.Contains(null);
            return m_objString.Contains(str.GetValue());
        }

        /// <summary>
        /// A wrapped null does not count as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return m_objString != null && m_objString.Length == 0;
        }

        public char[] ToCharArray()
        {
            return m_objString.ToCharArray();
        }

        /// <summary>
        /// Public, so callers can read or replace it directly. It is null when the instance was
        /// built from a null argument.
        /// </summary>
        public string m_objString;
    }
}
