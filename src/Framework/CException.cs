/*
 * Wraps an exception as the inner exception, taking over its message, help link and source.
 */
using System;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CException : Exception
    {
        public CException(Error err) : base(err.Message, err)
        {
            this.HelpLink = err.HelpLink;
            this.Source = err.Source;
        }

        public CException(Exception exp) : base(exp.Message, exp)
        {
            this.HelpLink = exp.HelpLink;
            this.Source = exp.Source;
        }

        /// <summary>
        /// Reports the wrapped exception's stack trace instead of the wrapper's own throw site.
        /// </summary>
        public override string StackTrace
        {
            get
            {
                return this.InnerException.StackTrace;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so only references typed as CException see the
        /// inner TargetSite.
        /// </summary>
        public new System.Reflection.MethodBase TargetSite
        {
            get
            {
                return this.InnerException.TargetSite;
            }
        }

        public CString GetMessage()
        {
            return new CString(this.Message);
        }
    }
}
