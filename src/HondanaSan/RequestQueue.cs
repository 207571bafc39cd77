/*
 * Runs queued delegates one at a time on thread-pool threads, highest priority first, and reports
 * each step through events. EnqueueRequest wraps the caller's delegate in a ThreadStart that
 * raises BeginRequest, runs the delegate, and raises RequestException or EndRequest. It then takes
 * the next entry under the lock and starts it, so each finishing request starts its successor. The
 * waiting list and _currentThread are shared by callers and worker threads and guarded by
 * lock(this). Events are raised outside that lock, through the SynchronizationContext when one is
 * set. CancelRequest drops waiting entries but only flags the running one.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace HondanaSan
{
    public class RequestQueue : IDisposable
    {
        /// <summary>
        /// One queue entry: the wrapped callback, its key and optional data, whether CancelRequest
        /// may drop it, and its priority; _result holds the pending asynchronous call once Start
        /// has run.
        /// </summary>
        public class RequestThread
        {
            /// <summary>
            /// Every lookup in this class compares keys with == on object, which is reference
            /// identity, so two equal strings built separately count as different keys.
            /// </summary>
            public object Key;
            public object Data;
            /// <summary>
            /// Set by CancelRequest on the running entry; nothing stops the call, and the running
            /// code can read the flag through IsCurrentRequestNextCancel.
            /// </summary>
            public bool NextCancel;
            public bool CanCancel = true;
            public int Priority;
            private ThreadStart _callBack;
            private IAsyncResult _result;

            /// <summary>
            /// Makes an entry with no callback; such an entry is IsDummy, never starts, and
            /// GetNextRequest throws it away.
            /// </summary>
            public RequestThread(object key)
            {
                Key = key;
            }

            public RequestThread(ThreadStart threadStart, object key, bool canCancel, int priority)
            {
                _callBack = threadStart;
                Key = key;
                CanCancel = canCancel;
                Priority = priority;
            }

            public RequestThread(ThreadStart threadStart, object key, object data, bool canCancel, int priority)
            {
                _callBack = threadStart;
                Key = key;
                Data = data;
                CanCancel = canCancel;
                Priority = priority;
            }

            public bool IsDummy
            {
                get
                {
                    return _callBack == null;
                }
            }

            /// <summary>
            /// False before Start and again once the asynchronous call has completed, which is what
            /// lets EnqueueRequest start a new entry after the last one finished.
            /// </summary>
            public bool IsAlive
            {
                get
                {
                    if (IsDummy)
                    {
                        return false;
                    }
                    if (_result == null)
                    {
                        return false;
                    }
                    return !_result.IsCompleted;
                }
            }

            /// <summary>
            /// Runs the callback through the delegate's BeginInvoke on a thread-pool thread; a
            /// second call does nothing because _result is already set.
            /// </summary>
            public void Start()
            {
                if (IsDummy)
                {
                    return;
                }
                if (_result != null)
                {
                    return;
                }
                _result = _callBack.BeginInvoke(null, null);
            }

            /// <summary>
            /// Waits up to time milliseconds for the callback to finish: true when it finished or
            /// never started, false on timeout. A dummy or unstarted entry returns true at once.
            /// </summary>
            public bool Join(int time)
            {
                if (!IsAlive)
                {
                    return true;
                }
                if (_result == null)
                {
                    return true;
                }
                return _result.AsyncWaitHandle.WaitOne(time, false);
            }
        }

        /// <summary>
        /// Orders entries by ascending priority and never returns zero, so an equal priority counts
        /// as greater. List.BinarySearch compares each element to the new entry, always misses, and
        /// its complement is the first index whose priority is not below the new one. The new entry
        /// goes in front of its equals; since GetNextRequest takes from the end, equal priorities
        /// run in arrival order. Example: priorities [1,3,3] and a new 3 give index 1, so the list
        /// becomes [1,new,3,3].
        /// </summary>
        public class PrimaryComparer : IComparer<RequestThread>
        {
            public int Compare(RequestThread x, RequestThread y)
            {
                if (x.Priority > y.Priority)
                {
                    return 1;
                }
                if (x.Priority < y.Priority)
                {
                    return -1;
                }
                return 1;
            }
        }

        /// <summary>
        /// When set, every event and each SearchManager handler is sent to this context and run
        /// there while the worker waits; when null they run on whichever thread raises them.
        /// </summary>
        private System.Threading.SynchronizationContext _synchronizationContext;
        /// <summary>
        /// Waiting entries sorted by ascending priority, the next one to run at the end; read and
        /// changed only under lock(this).
        /// </summary>
        private List<RequestThread>
            _requestThreadQueue = new List<RequestThread>();
        /// <summary>
        /// The entry started last, or null once a finishing wrapper found nothing left to run.
        /// </summary>
        private RequestThread _currentThread = null;

        public System.Threading.SynchronizationContext SynchronizingObject
        {
            set
            {
                _synchronizationContext = value;
            }
            get
            {
                return _synchronizationContext;
            }
        }

        /// <summary>
        /// Each event's handler list is changed under lock(this), the same lock InvokeDelegate
        /// takes when it copies the list before raising it.
        /// </summary>
        private RequestHandler AddRequestDelegate;
        public event RequestHandler AddRequest
        {
            add
            {
                lock (this)
                {
                    AddRequestDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    AddRequestDelegate -= value;
                }
            }
        }

        private RequestHandler RemoveRequestDelegate;
        public event RequestHandler RemoveRequest
        {
            add
            {
                lock (this)
                {
                    RemoveRequestDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    RemoveRequestDelegate -= value;
                }
            }
        }

        private RequestHandler BeginRequestDelegate;
        public event RequestHandler BeginRequest
        {
            add
            {
                lock (this)
                {
                    BeginRequestDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    BeginRequestDelegate -= value;
                }
            }
        }

        private EndRequestHandler EndRequestDelegate;
        public event EndRequestHandler EndRequest
        {
            add
            {
                lock (this)
                {
                    EndRequestDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    EndRequestDelegate -= value;
                }
            }
        }

        private AllEndRequestHandler AllEndRequestDelegate;
        public event AllEndRequestHandler AllEndRequest
        {
            add
            {
                lock (this)
                {
                    AllEndRequestDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    AllEndRequestDelegate -= value;
                }
            }
        }

        private RequestExceptionHandler RequestExceptionDelegate;
        /// <summary>
        /// RequestExceptionイベント 
        /// </summary>
        public event RequestExceptionHandler RequestException
        {
            add
            {
                lock (this)
                {
                    RequestExceptionDelegate += value;
                }
            }
            remove
            {
                lock (this)
                {
                    RequestExceptionDelegate -= value;
                }
            }
        }

        public RequestQueue()
        {
        }

        public void Dispose()
        {
            CancelRequest();
        }

        /// <summary>
        /// Removes and returns the last entry, which has the highest priority, skipping dummies;
        /// returns null when the list runs empty. Callers already hold the lock, and lock(this) is
        /// re-entrant.
        /// </summary>
        protected RequestThread GetNextRequest()
        {
            lock (this)
            {
                while (_requestThreadQueue.Count != 0)
                {
                    int index = _requestThreadQueue.Count - 1;
                    RequestThread result = _requestThreadQueue[index];
                    _requestThreadQueue.RemoveAt(index);
                    if (!result.IsDummy)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// DynamicInvoke wraps the invoked method's exception in TargetInvocationException; this
        /// gives the original one.
        /// </summary>
        protected static Exception GetInvokedException(Exception exce)
        {
            while (exce is System.Reflection.TargetInvocationException && exce.InnerException != null)
            {
                exce = exce.InnerException;
            }
            return exce;
        }

        /// <summary>
        /// With isClone the handler list is copied under the lock before the call. Send blocks the
        /// worker until the context has run the handlers, so events keep their order. Without a
        /// context a handler's exception reaches the caller wrapped in TargetInvocationException;
        /// with one, only InvalidOperationException from Send is swallowed.
        /// </summary>
        protected void InvokeDelegate(Delegate callBack, object[] args, bool isClone)
        {
            if (callBack == null)
            {
                return;
            }
            if (isClone)
            {
                lock (this)
                {
                    callBack = (System.Delegate)callBack.Clone();
                }
            }
            if (_synchronizationContext == null)
            {
                callBack.DynamicInvoke(args);
            }
            else
            {
                try
                {
                    _synchronizationContext.Send(delegate(object o)
                    {
                        callBack.DynamicInvoke(args);
                    }, null);
                }
                catch (InvalidOperationException)
                {
                    // Dispose中
                }
            }
        }

        /// <summary>
        /// True only while the current entry's callback is still running.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                lock (this)
                {
                    if (_currentThread != null)
                    {
                        return _currentThread.IsAlive;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Waits only for the entry running now, not for those queued behind it; true when none
        /// runs or it finished within time milliseconds.
        /// </summary>
        public bool Join(int time)
        {
            // The entry is read once, because the running wrapper may clear _currentThread.
            RequestThread current = _currentThread;
            return current == null || current.Join(time);
        }

        /// <summary>
        /// Counts waiting entries only; the running one is not included.
        /// </summary>
        public int RequestCount
        {
            get
            {
                int size;
                lock (this)
                {
                    size = _requestThreadQueue.Count;
                }
                return size;
            }
        }

        public void CancelRequest()
        {
            CancelRequest(null);
        }

        /// <summary>
        /// Drops every waiting entry whose CanCancel is true and whose key matches, or every such
        /// entry when key is null; entries with CanCancel false stay. The running entry is not
        /// stopped, only flagged through NextCancel. RemoveRequest is raised once per dropped entry
        /// after the lock is released, so the lock is not held while Send waits on the context's
        /// thread.
        /// </summary>
        public void CancelRequest(object key)
        {
            List<object> keyList = new List<object>();

            lock (this)
            {
                _requestThreadQueue.RemoveAll(delegate(RequestThread v)
                {
                    if (!v.CanCancel)
                    {
                        return false;
                    }
                    if (key != null && v.Key != key)
                    {
                        return false;
                    }
                    keyList.Add(v.Key);
                    return true;
                });

                if (_currentThread != null && _currentThread.IsAlive)
                {
                    if (key == null || key == _currentThread.Key)
                    {
                        _currentThread.NextCancel = true;
                    }
                }
            }

            if (RemoveRequestDelegate != null)
            {
                foreach (object loopkey in keyList)
                {
                    InvokeDelegate(RemoveRequestDelegate,
                        new object[]
                        {
                        this, new RequestQueueEventArgs(loopkey)},
                        true);
                }
            }
        }

        /// <summary>
        /// False when nothing runs; SearchManager reads it after a handler to decide whether to
        /// cancel follow-up requests.
        /// </summary>
        public bool IsCurrentRequestNextCancel()
        {
            lock (this)
            {
                if (_currentThread != null && _currentThread.IsAlive)
                {
                    return _currentThread.NextCancel;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the running entry first and then the waiting ones.
        /// </summary>
        public bool ContainsRequest(object key)
        {
            lock (this)
            {
                if (_currentThread != null)
                {
                    if (_currentThread.Key == key)
                    {
                        return true;
                    }
                }

                return ContainsRequestQueue(key);
            }
        }
        /// <summary>
        /// Looks at waiting entries only, not the running one.
        /// </summary>
        public bool ContainsRequestQueue(object key)
        {
            lock (this)
            {
                int result = _requestThreadQueue.FindIndex(delegate(RequestThread v)
                {
                    return v.Key == key;
                });
                return result >= 0;
            }
        }

        public bool EnqueueRequest(System.Delegate threadDelegate, object[] args, object key, bool canCancel, int priority)
        {
            return EnqueueRequest(threadDelegate, args, key, null, canCancel, priority);
        }

        /// <summary>
        /// Returns false without queuing when a waiting entry has the same key; a running entry
        /// with that key does not block it. If threadDelegate throws, RequestException gets the
        /// unwrapped exception, and EndRequest still follows with a null endMessage.
        /// </summary>
        public bool EnqueueRequest(System.Delegate threadDelegate, object[] args, object key, object data, bool canCancel, int priority)
        {
            ThreadStart threadStart = delegate()
            {
                Thread.CurrentThread.IsBackground = true;
                object endMessage = null;

                try
                {
                    InvokeDelegate(BeginRequestDelegate, new object[]
                        {
                        this,
                        new RequestQueueEventArgs(key)}, true);

                    // The delegate's return value becomes the EndRequest message; it stays null
                    // when the call threw.
                    endMessage = threadDelegate.DynamicInvoke(args);
                }
                catch (Exception exce)
                {
                    InvokeDelegate(RequestExceptionDelegate, new object[]
                        {
                        this,
                        new RequestQueueExceptionEventArgs(GetInvokedException(exce), key)},
                        true);
                }

                try
                {
                    InvokeDelegate(EndRequestDelegate, new object[]
                        {
                        this,
                        new RequestQueueEndEventArgs(endMessage, key)}, true);
                }
                catch (Exception exce)
                {
                    // A failing EndRequest handler is reported, and the next entry still starts.
                    InvokeDelegate(RequestExceptionDelegate, new object[]
                        {
                        this,
                        new RequestQueueExceptionEventArgs(exce, key)},
                        true);
                }

                RequestThread nextRequest = null;
                // The successor is picked and started under the same lock EnqueueRequest uses.
                // Until here _currentThread is still this live entry, so a racing enqueue cannot
                // start a second one at the same time.
                lock (this)
                {
                    nextRequest = GetNextRequest();

                    _currentThread = nextRequest;
                    if (nextRequest != null)
                    {
                        _currentThread.Start();
                    }
                }

                // RemoveRequest for this key fires only after the successor has already started.
                if (RemoveRequestDelegate != null)
                {
                    InvokeDelegate(RemoveRequestDelegate, new object[]
                        {
                        this, new RequestQueueEventArgs(key)}, true);
                }

                // AllEndRequest fires only when the list was empty at the moment of the pick; an
                // entry enqueued right afterwards still starts by itself in EnqueueRequest.
                if (nextRequest == null)
                {
                    InvokeDelegate(AllEndRequestDelegate, new object[]
                        {
                        this}, true);
                }
            };

            lock (this)
            {
                for (int loopi = 0; loopi != _requestThreadQueue.Count; loopi++)
                {
                    if (_requestThreadQueue[loopi].Key == key)
                    {
                        return false;
                    }
                }

                int index = 0;

                RequestThread req = new RequestThread(threadStart, key, data, canCancel, priority);
                // Priority 0 goes to index 0 without a search, the slot taken last; newer
                // priority-0 entries land in front of older ones, so they too run in arrival
                // order. Any other priority uses the search described on PrimaryComparer.
                if (priority != 0)
                {
                    index = _requestThreadQueue.BinarySearch(req, new PrimaryComparer());

                    // The comparer never returns zero, so index is always negative here and its
                    // complement is the insertion point.
                    if (index < 0)
                    {
                        index = ~index;
                    }
                }

                _requestThreadQueue.Insert(index, req);

                // Starts work only when nothing is running; otherwise the running wrapper picks
                // the next entry when it ends.
                if (_currentThread == null || !_currentThread.IsAlive)
                {
                    RequestThread nextRequest = GetNextRequest();
                    _currentThread = nextRequest;
                    if (nextRequest != null)
                    {
                        _currentThread.Start();
                    }
                }
            }

            // AddRequest is raised after the lock is released, possibly after this entry has
            // already started or even finished.
            if (AddRequestDelegate != null)
            {
                InvokeDelegate(AddRequestDelegate, new object[]
                    {
                    this,
                    new RequestQueueEventArgs(key)}, true);
            }

            return true;
        }
    }
}
