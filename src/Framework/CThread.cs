/*
 * Runs the virtual run method on a new thread once start is called. Subclasses override run to
 * supply the work; the base run only writes a line to the console.
 */
using System;
using System.Threading;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CThread
    {
        private Thread m_objThread = null;

        public CThread()
        {
            m_objThread = new Thread(run);
        }

        public virtual void run()
        {
            Console.WriteLine("base thread run()");
        }

        public void start()
        {
            m_objThread.Start();
        }

        /// <summary>
        /// Sleep swallows any exception, such as an interrupt, while sleep lets it propagate.
        /// </summary>
        public static void Sleep(Int32 millisecondsTimeout)
        {
            try
            {
                Thread.Sleep(millisecondsTimeout);
            }
            catch (Exception exp)
            {
            }
        }

        public static void sleep(Int32 millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }

        /// <summary>
        /// Replaces the thread made by the constructor with the calling thread, so the returned
        /// object reports the caller's id and liveness.
        /// </summary>
        public static CThread GetCurrentThread()
        {
            CThread cthread = new CThread();
            cthread.m_objThread = Thread.CurrentThread;
            return cthread;
        }

        public Int64 GetManagedThreadId()
        {
            return m_objThread.ManagedThreadId;
        }

        public bool IsAlive()
        {
            return m_objThread.IsAlive;
        }
    }
}
