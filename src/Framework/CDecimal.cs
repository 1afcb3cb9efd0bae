/*
 * Wraps a decimal parsed from a CString and adds fixed-point formatting and comparison.
 */
using System;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CDecimal
    {
        public decimal m_value;

        public CDecimal(CString val)
        {
            m_value = Decimal.Parse(val.GetValue());
        }

        public CDecimal(CDecimal  objDecimal)
        {
            m_value = Decimal.Parse(objDecimal.m_value.ToString());
        }
        
        /// <summary>
        /// "F" plus the digit count sets the number of decimals, so 2 turns 1.5 into "1.50".
        /// </summary>
        public CString ToString(int iDigitNum)
        {
            return new CString(m_value.ToString("F" + iDigitNum));
        }

        public int CompareTo(CDecimal objDecimal)
        {
            // decimal.CompareTo(null) returns 1, so any value sorts after a null argument.
            if (objDecimal == null)
                return m_value.CompareTo(null);
            return m_value.CompareTo(objDecimal.m_value);
        }

        public object GetValue()
        {
            return m_value;
        }
    }
}
