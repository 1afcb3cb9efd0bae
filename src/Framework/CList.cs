/*
 * Wraps a List<T> made in the constructor; GetValue hands out that same list, so changes made
 * through it show in GetCount.
 */
using System.Collections.Generic;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CList<T> : ICList
    {
        private List<T> m_list = null;

        public CList()
        {
            m_list = new List<T>();
        }

        public List<T> GetValue()
        {
            return m_list;
        }

        public int GetCount()
        {
            return m_list.Count;
        }
    }
}
