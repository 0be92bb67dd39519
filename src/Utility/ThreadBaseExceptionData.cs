using System;
using log4net;

namespace BelriMex.Utility
{
    /// <summary>
    /// ThreadBaseExceptionData event class
    /// </summary>
    public class ThreadBaseExceptionData : System.EventArgs
    {
	    /// <summary>
	    /// The thrown exception
	    /// </summary>
	    public Exception ThreadException;

        /// <summary>
        /// The name of the thread
        /// </summary>
        public String ThreadName;

        /// <summary>
        /// The ID of the thread
        /// </summary>
        public Int32 ThreadID;
        
	    /// <summary>
	    /// ThreadBaseExceptionData event class constructor
	    /// </summary>
	    public ThreadBaseExceptionData()	{
		    // Fields not supplied stay null, "" or 0, so handlers can tell which were set.
		    ThreadException = null;
            ThreadName = "";
            ThreadID = 0;
	    }

	    /// <summary>
	    /// ThreadBaseExceptionData event class constructor
	    /// </summary>
	    /// <param name="ex">The exception</param>
	    public ThreadBaseExceptionData(Exception ex)	{
		    ThreadException = ex;
            ThreadName = "";
            ThreadID = 0;
	    }
        
        /// <summary>
        /// ThreadBaseExceptionData event class constructor
        /// </summary>
        /// <param name="threadName">The name of the thread</param>
        public ThreadBaseExceptionData(String threadName)    {
            ThreadException = null;
            // Trim throws NullReferenceException when threadName is null.
            ThreadName = threadName.Trim();
            ThreadID = 0;
        }
        
        /// <summary>
        /// ThreadBaseExceptionData event class constructor 
        /// </summary>
        /// <param name="threadid">The id of the thread</param>
        public ThreadBaseExceptionData(Int32 threadid)
        {
            ThreadException = null;
            ThreadName = "";
            ThreadID = threadid;
        }

        /// <summary>
        /// ThreadBaseExceptionData event class constructor
        /// </summary>
        /// <param name="ex">The exeption</param>
        /// <param name="threadName">The name of the thread (how we enum them in Comms)</param>
        public ThreadBaseExceptionData(Exception ex, String threadName)    {
            ThreadException = ex;
            ThreadName = threadName.Trim();
            ThreadID = 0;
        }
        
        /// <summary>
        /// ThreadBaseExceptionData event class constructor
        /// </summary>
        /// <param name="ex">the exception</param>
        /// <param name="threadName">the name of the thread</param>
        /// <param name="threadID">the id of the thread</param>
        public ThreadBaseExceptionData(Exception ex, String threadName, Int32 threadID)
        {
            // Unlike the other constructors, this one stores the name untrimmed and accepts null.
            ThreadName = threadName;
            ThreadID = threadID;
            ThreadException = ex; 
        }
    }
}
