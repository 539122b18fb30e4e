using System;
using System.Collections.Generic;
using System.Threading;

namespace VELLAVO.Class
{
    /// <summary>传送完成事件</summary>
    public delegate void EventOncomplete(object sender, bool flag);
    /// <summary>传送出错事件</summary>
    public delegate void EventOnerror(object sender, int Errid);
    /// <summary>进度事件</summary>
    public delegate void EventOnprogress(object sender, int Position, int Max);

    /// <summary>
    /// 通讯任务管理类：给定设备集中的每台设备各在一个工作线程中执行其命令；
    /// SDK 的回调经 devices 更新设备状态后以该设备为 sender 发出事件。
    /// 上传得到的事务文件排入同步队列写入数据库，其进度为 OnUpDateProgress
    /// </summary>
    public class DevicesTaskManager : IDisposable
    {
        /// <summary>任务列表</summary>
        private devices items = new devices();
        /// <summary>同步队列</summary>
        private SyncItems syncitems1 = new SyncItems();
        private Thread synctrd = null;
        private List<Thread> trds = new List<Thread>();
        /// <summary>交给 SDK 的回调，保存在字段中以免被回收</summary>
        private bkOnprogress bkprogress;
        private bkOnerror bkerror;
        private bkOncomplete bkcomplete;

        public event EventOncomplete Oncomplete = null;
        public event EventOnerror Onerror = null;
        public event EventOnprogress Onprogress = null;
        /// <summary>任务开始，sender 为该设备</summary>
        public event EventHandler OnRefresh = null;
        /// <summary>同步进度</summary>
        public event EventOnprogress OnUpDateProgress = null;

        public DevicesTaskManager()
        {
            bkprogress = new bkOnprogress(SetProgress);
            bkerror = new bkOnerror(SetError);
            bkcomplete = new bkOncomplete(Setstatus);
            syncitems1.OnProgress = new EventOnprogress(SyncProgress);
        }

        public devices Items
        {
            get { return items; }
        }

        /// <summary>仍在使用中的任务数</summary>
        public int UseCnt
        {
            get { lock (items) return items.UseCnt; }
        }

        /// <summary>没有任务在使用中、同步队列已空时可以关闭</summary>
        public bool IsCanClose
        {
            get { return UseCnt == 0 && syncitems1.Count == 0; }
        }

        /// <summary>
        /// 为设备集中的每台设备复制一个任务（有自己的 SDK 句柄，ID 即该句柄）并开始执行
        /// </summary>
        public void execute(devices e)
        {
            if (synctrd == null || !synctrd.IsAlive)
            {
                synctrd = new Thread(syncitems1.Execute);
                synctrd.IsBackground = true;
                synctrd.Start();
            }
            for (int i = 0; i < e.Count; i++)
            {
                devicesitem item = new devicesitem(e[i].MachineId);
                item.Assign(e[i]);
                item.ID = item.Handle;
                lock (items) items.Add(item);
                start(item);
            }
        }

        /// <summary>
        /// 以设备当前的命令和文件再执行一次
        /// </summary>
        public void ReDownload(devicesitem dev)
        {
            lock (items)
            {
                if (!items.Contains(dev)) items.Add(dev);
            }
            start(dev);
        }

        /// <summary>取消所有使用中的传送并停止同步</summary>
        public void Abort()
        {
            lock (items)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Status == devicestatusoption.dtoUseing) items[i].Cancel();
                }
            }
            syncitems1.Abort();
        }

        public void Dispose()
        {
            Abort();
            lock (trds)
            {
                for (int i = 0; i < trds.Count; i++)
                {
                    if (trds[i].IsAlive) trds[i].Abort();
                }
                trds.Clear();
            }
        }

        /// <summary>
        /// 任务从排入起即为使用中（open 把状态清空，所以在此之前）；重传时清除上一次的错误
        /// </summary>
        private void start(devicesitem item)
        {
            item.open(bkprogress, bkerror, bkcomplete);
            item.Status = devicestatusoption.dtoUseing;
            item.ErrorId = 0;
            Thread trd = new Thread(new ParameterizedThreadStart(run));
            trd.IsBackground = true;
            lock (trds)
            {
                trds.RemoveAll(t => !t.IsAlive);
                trds.Add(trd);
            }
            trd.Start(item);
        }

        /// <summary>
        /// 工作线程：按命令选择设备的调用
        /// </summary>
        private void run(object o)
        {
            devicesitem item = (devicesitem)o;
            if (OnRefresh != null) OnRefresh(item, EventArgs.Empty);
            bool rst = false;
            try
            {
                switch (item.Command)
                {
                    case QuanotraLs2Dll.tcmdname.COPRING:
                        rst = item.Connection();
                        break;
                    case QuanotraLs2Dll.tcmdname.D_DownCheckScale:
                        rst = item.DownloadLP1Config(item.Transactfile1, item.Command);
                        break;
                    case QuanotraLs2Dll.tcmdname.U_uploadLabelBakMapData:
                        rst = item.UploadLabelBakMapData(item.LabelIndex, item.Transactfile1);
                        break;
                    default:
                        rst = item.Download(item.Command, item.Transactfile1);
                        break;
                }
            }
            catch
            {
                rst = false;
            }
            // 连接是同步的；未能开始的传送也不会再有回调：仍在使用中时在此给出结果
            if (item.Status == devicestatusoption.dtoUseing && (!rst || item.Command == QuanotraLs2Dll.tcmdname.COPRING))
            {
                Setstatus(item.Handle, rst);
            }
        }

        #region SDK 回调
        private void SetProgress(uint handle, int position, int max)
        {
            devicesitem item;
            lock (items) item = items.SetProgress(handle, position, max);
            if (item != null && Onprogress != null) Onprogress(item, position, max);
        }

        private void SetError(uint handle, int errid)
        {
            devicesitem item;
            lock (items) item = items.SetError(handle, errid);
            if (item != null && Onerror != null) Onerror(item, errid);
        }

        /// <summary>
        /// 传送结束：成功的上传命令先把得到的文件排入同步队列，再改状态，
        /// 以免其间既无任务在使用中、队列又空，窗口就此关闭
        /// </summary>
        private void Setstatus(uint handle, bool ok)
        {
            devicesitem item;
            lock (items) item = items.IndexOf(handle);
            if (item == null) return;
            if (ok && item.Command.ToString().StartsWith("U_"))
            {
                syncitems1.AddItem(item.Command, item.Transactfile1);
            }
            lock (items) items.Setstatus(handle, ok);
            if (Oncomplete != null) Oncomplete(item, true);
        }
        #endregion

        private void SyncProgress(object sender, int Position, int Max)
        {
            if (OnUpDateProgress != null) OnUpDateProgress(sender, Position, Max);
        }
    }
}
