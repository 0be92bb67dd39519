using System;
using System.Linq;
using System.Threading;

namespace BelriMex.Utility
{
    public abstract class ThreadBase
    {
        private ThreadPriority _myThreadPriority = ThreadPriority.Normal;
        private bool _execOnce; // Is set true if the worker thread should only execute ones.
        private bool _resetRequired;
        private Thread _thread;
        private bool _threadIsRunning;
        private ManualResetEvent stopEvent = new ManualResetEvent(false); // is signaled if thread should stop
        protected abstract void WorkerThread(object sender);

        /// <summary>
        /// This event will be fired if an exception is thrown inside a thread. You should 
        /// connect a method to this event to receive exceptions. Either way the thread ends,
        /// ResetRequired turns true and the application goes on; an exception thrown by a
        /// handler is dropped.
        /// </summary>
        public virtual event ThreadBaseException ExceptionInThread;
        public delegate void ThreadBaseException(ThreadBaseExceptionData ExceptionData);
        protected delegate void ThreadEntryMethod();
        private ThreadEntryMethod _myThreadEntry;

        private void ThreadEntry()
        {
            // select all member variables before starting the loop 
            bool ExecOnce = _execOnce;
            string tName = _thread.Name;
            int tID = _thread.ManagedThreadId;

            try
            {
                while (!HasStopRequest())
                {
                    _threadIsRunning = true;
                    WorkerThread(this);

                    if (ExecOnce)
                        break;
                }
            }
            catch (Exception ex)
            { // Exception: stop thread and call all exceptionhandler with exception information
                _threadIsRunning = false;
                _resetRequired = true;
                try
                {
                    if (ExceptionInThread != null)
                        ExceptionInThread(new ThreadBaseExceptionData(ex, tName, tID));
                }
                catch { }
            }
            _threadIsRunning = false;
            _thread = null;
            stopEvent.Reset();
        }

        protected ThreadEntryMethod SetThreadEntryMethod(ThreadBase.ThreadEntryMethod tMethod)
        {
            _myThreadEntry = tMethod;
            return new ThreadBase.ThreadEntryMethod(ThreadEntry); // if the user implements an own entry, he should call this function with his entry
        }

        protected bool ThreadIsRunning
        {
            get { return _threadIsRunning; }
        }

        public bool ResetRequired
        {
            get { return _resetRequired; }
        }

        protected int ThreadID
        {
            get
            {
                if (_thread != null)
                    return _thread.ManagedThreadId;
                else
                    return 0;
            }
        }

        protected string ThreadName
        {
            get
            {
                if (_thread != null)
                    return _thread.Name;
                else
                    return "";
            }
        }


        protected bool HasStopRequest()
        {
            return stopEvent.WaitOne(0, true);
        }

        /// <summary>
        /// Call this method to start the thread.
        /// </summary>
        protected void Start()
        {
            this.Start(false);
        }

        /// <summary>
        /// Call this method to start the thread.
        /// </summary>
        /// <param name="BackgroundThread">Set to false if you want an foreground thread. If you have started the thread as background thread, you can change this later.</param>
        protected void Start(bool BackgroundThread)
        {
            Start("", BackgroundThread);
        }

        /// <summary>
        /// Call this method to start the thread. Name the thread could help you to find problems while debugging the program.
        /// </summary>
        /// <param name="threadName">The name of the thread. This is useful for debugging reasons</param>
        protected void Start(string threadName)
        {
            Start(threadName, false);
        }

        /// <summary>
        /// Call this method to terminate the thread. 
        /// </summary>
        protected void ResetThread()
        {
            Thread t = _thread;
            if (t != null)
            {
                stopEvent.Set();
                t.Join();
                _thread = null;
            }
            stopEvent.Reset();
        }

        /// <summary>
        /// Call this method to start the thread. Name the thread could help you to find problems while debugging the program.
        /// </summary>
        /// <param name="threadName">The name of the thread. This is useful for debugging reasons</param>
        /// <param name="BackgroundThread">Set to false if you want an foreground thread. If you have started the thread as background thread, you can change this later.</param>
        protected void Start(string threadName, bool BackgroundThread)
        {
            // reset thread before starting it, if thread was terminated by an exception
            if (ResetRequired)
            {
                ResetThread();
                _resetRequired = false;
            }
            if (_thread == null)
            {
                if (_myThreadEntry == null)
                    _thread = new Thread(ThreadEntry);
                else
                    _thread = new Thread(_myThreadEntry.Invoke);

                // copy member variables
                _thread.Priority = _myThreadPriority;
            }
            _thread.IsBackground = BackgroundThread;
            if (threadName.Trim() != "")
                _thread.Name = threadName.Trim();
            _thread.Start();
        }

        /// <summary>
        /// Sets the stop signal to the thread. Does not wait for the termination of the thread.
        /// </summary>
        protected void Stop()
        {
            if (_thread != null)
            {
                stopEvent.Set();
            }
        }

        /// <summary>
        /// Sets the stop signal to the thread. Wait for the termination of the thread.
        /// </summary>
        protected void StopAndWait()
        {
            Thread t = _thread;
            if (t != null)
            {
                stopEvent.Set();
                t.Join();
            }
        }

        /// <summary>
        /// Determines whether the thread is a background or foreground thread. By default all threads are foreground threads. This property could also be changed while the thread is running.
        /// </summary>
        protected bool IsBackground
        {
            get
            {
                return _thread.IsBackground;
            }
            set
            {
                _thread.IsBackground = value;
            }
        }

        /// <summary>
        /// Specify the priority of the thread while it is running. By default the thread is running with normal priority. This property could also be changed while the thread is running.
        /// </summary>
        protected ThreadPriority Priority
        {
            get
            {
                if (_thread == null)
                    return _myThreadPriority;
                else
                    return _thread.Priority;
            }
            set
            {
                _myThreadPriority = value;
                if (_thread != null)
                    _thread.Priority = value;
            }
        }


        /// <summary>
        /// If this is set true, then the thread will be terminated after the worker thread has been run ones. By default it is set to false.
        /// </summary>
        protected bool ExecuteThreadOnce
        {
            get { return _execOnce; }
            set { _execOnce = value; }
        }
    }
}
