/*
 * Keeps one shared, ordered list of download items and announces changes through static events.
 * Callers get the shared instance from GetInstance. Add and Remove change the list and raise
 * OnDownloadAdded or OnDownloadRemoved, while ReportProgress only raises OnDownloadProgress and
 * leaves the list alone. The other members pass ICollection and enumeration calls straight to the
 * inner list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebTube.BLL
{
    public class DownloadQueue : ICollection<DownloadItem>
    {
        #region members
        /// <summary>
        /// Created on the first GetInstance call; the default constructor is public, so other
        /// instances can still be made with new, and they raise the same static events.
        /// </summary>
        static DownloadQueue instance = null;
        List<DownloadItem> queue = new List<DownloadItem>();
        #endregion

        #region events
        public delegate void DownloadAdded(object sender, DownloadItem e);
        public static event DownloadAdded OnDownloadAdded;
        public delegate void DownloadRemoved(object sender, DownloadItem e);
        public static event DownloadRemoved OnDownloadRemoved;
        public delegate void DownloadProgress(object sender, DownloadItem e, int percentProgress);
        public static event DownloadProgress OnDownloadProgress;
        
        #endregion

        #region properties
        /// <summary>
        /// Returns the live list, so changes made through it skip Add and Remove and raise no
        /// events.
        /// </summary>
        public List<DownloadItem> DLQueue { get { return this.queue; } }
        #endregion
        #region methods
        public static DownloadQueue GetInstance()
        {
            if (instance == null)
            {
                instance = new DownloadQueue();
            }

            return instance;
        }

        public void Add(DownloadItem item)
        {
            this.queue.Add(item);
            if (OnDownloadAdded != null)
            {
                OnDownloadAdded(this, item);
            }
        }

        /// <summary>
        /// Returns null only when the queue is empty; otherwise the index goes straight to the
        /// list, so an index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public DownloadItem GetItem(int index)
        {
            DownloadItem item = null;

            if (this.queue.Count > 0)
            {
                item = this.queue[index];
            }

            return item;
        }
        #endregion

        #region ICollection<DownloadItem> Members

        /// <summary>
        /// Raises no OnDownloadRemoved event for the items it drops.
        /// </summary>
        public void Clear()
        {
            this.queue.Clear();
        }

        public bool Contains(DownloadItem item)
        {
            return this.queue.Contains(item);
        }

        public void CopyTo(DownloadItem[] array, int arrayIndex)
        {
            this.queue.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.queue.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(DownloadItem item)
        {
            bool removed = this.queue.Remove(item);

            // With a handler, the event fires even if the item was not in the queue.
            if (OnDownloadRemoved != null)
            {
                OnDownloadRemoved(this, item);
            }
            return removed;
        }
        /// <summary>
        /// Raises the event for any item passed in, whether or not it is in the queue.
        /// </summary>
        public void ReportProgress(DownloadItem di, int percentProgress)
        {
            //somebody is listening? send off an event!
            if (OnDownloadProgress != null)
            {
                OnDownloadProgress(this, di, percentProgress);
            }
        }   
        #endregion

        #region IEnumerable<DownloadItem> Members

        public IEnumerator<DownloadItem> GetEnumerator()
        {
            return this.queue.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.queue.GetEnumerator();
        }

        #endregion


    }
}
