/*
 * Wraps System.Uri, built either from an absolute string or by resolving a string against another
 * URL. It exposes the host, scheme, path and port.
 */
using System;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class URL
    {
        public URL(string str)
        {
            m_uri= new System.Uri(str);
        }
        public URL(URL url,string str)
        {
            m_uri = new System.Uri(url.m_uri,str);
        }

        public CString getHost()
        {
            return new CString(m_uri.Host);
        }
        public bool isSSL()
        {
            bool bret = false;
            if(m_uri!=null)
            {
                 // The scheme is lowercased before comparing, so only https counts as SSL.
                 bret = m_uri.Scheme.ToLower().CompareTo("https")==0   ;
            }
            return bret;
        }

        public string getProtocol() { return m_uri.Scheme; }
        public string getPath() { return m_uri.AbsolutePath; }
        public string toString() { return m_uri.ToString(); }
        /// <summary>
        /// When no port is written, Uri.Port gives the scheme's default, such as 443 for https.
        /// </summary>
        public int getPort() { return m_uri.Port; }
        private System.Uri m_uri = null;
    }
}
