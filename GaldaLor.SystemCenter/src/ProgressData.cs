using System;
using System.Collections.Generic;
using GaldaLor.SystemCenter;
using GaldaLor.Utilities;
using System.Management.Automation;
using GaldaLor.SystemCenter.ServiceProxy;
using GaldaLor.SystemCenter.ServiceLayer;
using System.Management;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Event message stored in ProcessProgressData class
    /// </summary>
    public class EntryData
    {
        /// <summary>
        /// The event message read flag
        /// </summary>
        public bool bRead { get; set; }  
        /// <summary>
        /// The event message
        /// </summary>
        public string StrMesage {get; set;}

        public ScStatus Status { get; set; }

        /// <summary>
        /// New entries start unread. ReadNewEntryies sets the flag when it hands an entry out.
        /// </summary>
        public EntryData(string msg,ScStatus status)
        {
            StrMesage = msg;
            this.bRead = false;
            Status = status;
        }
    }


    /// <summary>
    /// A class to hold the progress details of a an operation, this is passed to the calling powershell cmdlet to display the progress of an operation
    /// </summary>
    public class ProgressData
    {

        /// <summary>
        /// the completed flag
        /// </summary>
        private bool bDone;

        /// <summary>
        /// A datastructure to hold the various records of this operaion or progress
        /// </summary>
        private List<EntryData> datalist;


        /// <summary>
        /// A flag indicating if the provisiong operation is completed
        /// </summary>
        private bool bCompleted;

        /// <summary>
        /// A flags indicating if the provisiong operation was successful or not
        /// </summary>
        private bool bStatusOK;

        /// <summary>
        /// An object to use for locking purposes while updating the object
        /// </summary>
        private Object locker = new Object();

        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressData()
        {
            datalist = new List<EntryData>();
            // Starts as "not completed" and "OK". SetOperationStatus changes both when the
            // operation ends.
            bStatusOK = true;
            bCompleted = false;
        }


        /// <summary>
        /// Add a new Entry to the structure, This is called by the provisiong engine to update the progress summary
        /// </summary>
        /// <param name="msg"> the string grem=presenting the message to oput</param>
        public void AddAnEntry(String msg, ScStatus status)
        {
            lock (locker)
            {
                // The engine callback and the progress reader run on different threads, so every
                // access to datalist holds the lock. Entries keep their arrival order and are
                // never removed.
                datalist.Add(new EntryData(msg, status));
            }
        }

        /// <summary>
        /// mark this as completed
        /// </summary>
        public bool Completed
        {
            get
            {
                bool bRet;
                // Read under the same lock as the writer, so a value is never seen while it is
                // being changed.
                lock (locker)
                {
                    bRet = bCompleted;
                }
                return bRet;
            }
            set
            {
                lock (locker)
                {
                    bCompleted = value;
                }
            }
        }

        /// <summary>
        /// is the provisiong operation OK?
        /// </summary>
        public bool StatusOK
        {
            get
            {
                bool bRet;
                lock (locker)
                {
                    bRet = bStatusOK;
                }
                return bRet;
            }
            set
            {
                lock (locker)
                {
                    bStatusOK = value;
                }
            }
        }

        /// <summary>
        /// Get the list of all new entries that are yet to be read since this call
        /// </summary>
        /// <returns></returns>
        public List<EntryData> ReadNewEntryies()
        {
            // Each entry is returned at most once, because its flag is set while the lock is held.
            // The result is an empty list, never null, when nothing is new. It holds the same
            // EntryData objects, not copies.
            List<EntryData> newlist = new List<EntryData>();
            lock (locker)
            {
                foreach (EntryData data in datalist)
                {
                    if (!data.bRead)
                    {
                        data.bRead = true;
                        newlist.Add(data);
                    }

                }
            }
            return newlist;
        }
    }
}
