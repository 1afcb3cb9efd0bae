/*
 * Counts how often each distinct line occurs in the file named by the first argument and prints
 * every such line with its count. With no argument it prints a usage message and returns 1.
 */
using System;
using System.IO;
using com.dynamsoft.CSharpJavaMerger.Framework;
using com.dynamsoft.scm.client.CSharpJavaMerger.Framework;

namespace com.dynamsoft.CSharpJavaMerger.Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: example FILE (prints each distinct line of FILE with its count)");
                return 1;
            }

            CMap<CString, Int32> counts = new CMap<CString, Int32>();
            CBufferedFileStream file = new CBufferedFileStream(args[0], FileMode.Open, FileAccess.Read);
            for (CString line = file.ReadLine(); line != null; line = file.ReadLine())
            {
                // A line not seen before reads as 0 from Get, as the map tests expect, so its
                // first Put stores 1.
                counts.Put(line, counts.Get(line) + 1);
            }
            file.Close();

            foreach (CString line in counts.GetKeys().GetValue())
            {
                Console.WriteLine(line + " " + counts.Get(line));
            }
            return 0;
        }
    }
}
