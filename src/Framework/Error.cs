/*
 * Exception carrying only a message, which the base Exception keeps.
 */
using System;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class Error : Exception
    {
        public Error(string message) : base(message)
        {
        }
    }
}
