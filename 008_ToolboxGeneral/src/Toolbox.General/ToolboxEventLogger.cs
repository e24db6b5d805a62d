/*
 * Abstract EventSource that writes errors, warnings and information messages as events. It also
 * keeps them in a static in-memory list and raises a static event, both shared by all instances
 * and subclasses. Both Failure overloads drop MessageException and route everything else through
 * FailureTxt. New FailureLogged subscribers are first registered and then receive every entry
 * already in the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using Toolbox.General.System;

namespace Toolbox.General.Tools
{
    public abstract class ToolboxEventLogger: EventSource
    {                
        #region Keywords
        /// <summary>
        /// Values are distinct powers of two, so they can be combined as flags.
        /// </summary>
        private class Keywords
        {            
            public const EventKeywords                  Page = (EventKeywords)1;
            public const EventKeywords                  DataBase = (EventKeywords)2;
            public const EventKeywords                  Log = (EventKeywords)4;
            public const EventKeywords                  Diagnostic = (EventKeywords)8;
            public const EventKeywords                  Perf = (EventKeywords)16;
            public const EventKeywords                  ApiCall = (EventKeywords)32;
        }
        
        #endregion     

        /// <summary>
        /// Guarded by locking on the list itself. LockObject guards only handler registration.
        /// </summary>
        private static readonly List<LogInfo> ErrLog = new List<LogInfo>();

        private static readonly object LockObject = new object();

        public static IEnumerable<LogInfo> FailureLog
        {
            get
            {
                lock(ErrLog)
                {

                    // Returns a copy, so callers can enumerate it while logging continues.
                    return ErrLog.ToArray();
                }
            }
        }

        #region Events
        [Event(0, Message = "Application Failure: {0}", Level = EventLevel.Critical, Keywords = Keywords.Diagnostic)]
        public void Failure(Exception e)
        {
            // A MessageException produces no list entry, no handler call and no written event.
            if (e is MessageException) return;
            var msg = e.ToString();
            // The event is written by FailureTxt under id 3, not id 0.
            this.FailureTxt(msg);
        }


        [Event(1, Message = "Application Warning: {0}", Level = EventLevel.Warning, Keywords = Keywords.Diagnostic)]
        public void Warning(string warning)
        {
            var w = new LogInfo(warning,LogInfoType.Warning);
            lock (ErrLog) ErrLog.Add(w);
            FailureEvent?.Invoke(this, w);
            // The id passed to WriteEvent must match the id in this method's Event attribute.
            WriteEvent(1, warning);
        }

        [Event(2, Message = "Application Warning: {0}", Level = EventLevel.Informational, Keywords = Keywords.Diagnostic)]
        public void InfoMessage(string infoMessage)
        {
            var i = new LogInfo(infoMessage,LogInfoType.Information);
            lock (ErrLog) ErrLog.Add(i);
            FailureEvent?.Invoke(this, i);
            WriteEvent(2, infoMessage);
        }

        /// <summary>
        /// NonEvent keeps EventSource from treating this overload as an event.
        /// </summary>
        [NonEvent]
        public void Failure(string description, Exception e) {
            if (e is MessageException) return;
            // For example, description "Load" with an exception gives "Load:: " followed by the
            // exception's full ToString text.
            string msg = description + ":: " + e;
            FailureTxt(msg);
        }

        [Event(3, Message = "Application Failure: {0}", Level = EventLevel.Critical, Keywords = Keywords.Diagnostic)]
        public void FailureTxt(string error)
        {
            var f = new LogInfo(error, LogInfoType.Error);
            lock(ErrLog) ErrLog.Add(f);
            FailureEvent?.Invoke(this, f);
            WriteEvent(3, error);
        }
        #endregion


        /// <summary>
        /// Static, so a handler added through any instance receives entries from every instance.
        /// </summary>
        private static event EventHandler<LogInfo> FailureEvent;

        public event EventHandler<LogInfo> FailureLogged
        {
            add
            {
                lock (LockObject)
                {
                    ToolboxEventLogger.FailureEvent += value;
                }

                // Replays earlier entries to the new handler only, while holding the list lock.
                lock (ErrLog)
                {
                    foreach (var logInfo in ErrLog)
                        value(this, logInfo);
                }
            }
            remove
            {
                lock (LockObject)
                {
                    // Removing a handler only unsubscribes it, and the entries already logged stay
                    // in the list.
                    ToolboxEventLogger.FailureEvent -= value;
                }
            }
        }
    }

}
