/*
 * Queues restore jobs and runs them one at a time on the thread that calls SyncItems.Execute.
 * AddItem appends a SyncItem while holding a lock on the list. Execute takes the head item, hands
 * its command and file to PackageData.RestoreDb, removes the item and pauses, and keeps polling
 * until Abort sets the stop flag. Before each restore, the list's OnProgress delegate is attached
 * to the shared PackageData.
 */
using System.Collections.Generic;
using VELLAVO.DAL;
using System.Threading;
using System.Windows.Forms;

namespace VELLAVO.Class
{
    public class SyncItem
    {
        public QuanotraLs2Dll.tcmdname Command
        {
            get
            {
                return command;
            }
        }

        public string Transactfile
        {
            get
            {
                return transactfile;
            }
        }
        private QuanotraLs2Dll.tcmdname command;
        private string transactfile = "";

        /// <summary>
        /// Stays -1 until the queue starts working on the item, then becomes 1.
        /// </summary>
        private int status = -1;
        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }



        public SyncItem(QuanotraLs2Dll.tcmdname cmd, string file)
        {
            this.command = cmd;
            this.transactfile = file;
            this.status = -1;
        }
    }

    public class SyncItems : System.Collections.Generic.List<SyncItem>
    {

        private PackageData packagedata1 = new PackageData();

        private bool terminate = false;

        /// <summary>
        /// Returns true only when RestoreDb reports success. Any exception is caught and gives
        /// false.
        /// </summary>
        private bool Synchronizationdata(SyncItem item)
        {
            try
            {
                item.Status = 1;
                // Removing the handler before adding it keeps it attached once, even though this
                // runs for every item.
                packagedata1.OnProgress -= this.OnProgress;
                packagedata1.OnProgress += this.OnProgress;
                if (packagedata1.RestoreDb(item.Command, item.Transactfile))
                {
                    return true;
                }

            }
            catch
            {
            }
            return false;
        }
        public void Abort()
        {
            terminate = true;
        }



        public void AddItem(QuanotraLs2Dll.tcmdname cmd, string file)
        {
            SyncItem item = new SyncItem(cmd, file);
            lock (this) this.Add(item);
        }

        public EventOnprogress OnProgress = null;
        public void Execute()
        {
            // Cleared on entry so Execute can run again after an earlier Abort.
            terminate = false;
            // Abort ends the loop after the item in progress. Items still queued stay in the list.
            while (!terminate)
            {
                while (this.Count > 0)
                {
                    if (terminate)
                    {
                        break;
                    }
                    Synchronizationdata(this[0]);
                    lock (this) this.Remove(this[0]);
                    Thread.Sleep(100);
                }
                if (this.Count == 0)
                {
                    Thread.Sleep(500);
                }
            }
        }
    }
}
