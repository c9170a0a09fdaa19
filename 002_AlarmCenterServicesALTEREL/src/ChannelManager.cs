/*
 * Keeps one process-wide list of duplex client callback channels and fans server data out to them.
 * Add and Remove change the list under the static sync lock, matching channels by reference. A
 * timer started in the constructor calls Heartbeat every interval milliseconds, and each Update
 * method pushes one kind of data. All of them copy the list under the lock, call every channel
 * outside it, and drop any channel whose call throws. A dropped client receives nothing more until
 * its channel is added again.
 */
using System;
using System.Collections.Generic;

using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.ALTEREL.Domain.DTO;
using AlarmCenter.Services.ALTEREL.Interfaces;
using AlarmCenter.Services.ALTEREL.Models;

namespace AlarmCenter.Services.ALTEREL
{
    /// <summary>
    /// 在线客户端管理集合
    /// </summary>
    internal class ChannelManager : DisposableObject
    {
        /// <summary>
        /// Created once in the constructor and stopped in Dispose; its callbacks run on thread-pool
        /// threads, so Heartbeat runs concurrently with Add, Remove and the Update methods.
        /// </summary>
        protected System.Threading.Timer timer;

        /// <summary>
        /// Lazy with its default thread-safety mode builds one ChannelManager, on the first read of
        /// Instance, and that first read is what starts the heartbeat timer.
        /// </summary>
        private static readonly Lazy<ChannelManager> instance = new Lazy<ChannelManager>(() => new ChannelManager());

        public static ChannelManager Instance
        {
            get
            {
                return instance.Value;
            }
        }

        /// <summary>
        /// One lock object guards callbackChannelList for every change and snapshot; it is held
        /// only while the list is copied or changed, never while a client is called, so a slow
        /// client cannot block Add or Remove.
        /// </summary>
        static object sync = new object();

        /// <summary>
        /// 在线客户端通道集合
        /// </summary>
        protected List<ICallBackBase> callbackChannelList = new List<ICallBackBase>();

        /// <summary>
        /// 心跳间隔设置，默认值：10000毫秒
        /// </summary>
        protected int interval = 10000;

        /// <summary>
        /// ChannelManager constructor。
        /// </summary>
        protected ChannelManager()
        {
            // Both the first delay and the period are 10000 ms here, so the first heartbeat fires
            // 10 s after construction; interval is read only at this point, so changing the field
            // later leaves the period unchanged.
            timer = new System.Threading.Timer(s => Heartbeat(), this, interval, interval);
        }

        /// <summary>
        /// 将客户端事务通道加入连接列表
        /// </summary>
        /// <param name="callback">客户端事务通道</param>
        public virtual void Add(ICallBackBase callback)
        {
            // Channels are compared by reference: under Mono a callback channel never equals
            // itself. The check runs inside the lock, so two concurrent Adds of the same channel
            // add it once.
            lock (sync)
            {
                if (!this.callbackChannelList.Exists(c => ReferenceEquals(c, callback)))
                {
                    // An added channel stays listed until Remove, a failed call or Dispose takes
                    // it out.
                    this.callbackChannelList.Add(callback);
                }
            }
        }

        /// <summary>
        /// 从连接列表删除客户端事务通道
        /// </summary>
        /// <param name="callback">客户端事务通道</param>
        public virtual void Remove(ICallBackBase callback)
        {
            lock (sync)
            {
                // Matching is by reference, so Remove only takes effect when given the same object
                // that was passed to Add; removing a channel that is not listed does nothing.
                if (this.callbackChannelList.Exists(c => ReferenceEquals(c, callback)))
                {
                    this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, callback));
                }
            }
        }

        /// <summary>
        /// 心跳监测，检测通道断线问题并删除
        /// </summary>
        protected virtual void Heartbeat()
        {
            // Heartbeat and the Update methods work on a snapshot copy, taken under the lock, so
            // removing a failed channel does not break the enumeration.
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        // Any exception, including one from a client that has gone away, is
                        // treated as a dead channel; there is no retry, and the remaining channels
                        // in the snapshot are still called.
                        item.Heartbeat();
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        public void UpdateTradeOfDays(List<TradingVolume> data)
        {
            // With no subscribers the method returns without locking or copying; otherwise the
            // same data list object is handed to every channel in turn.
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateTradeOfDays(data);
                    }
                    catch (Exception)
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        /// <summary>
        /// Monthly data travels the same path as UpdateTradeOfDays: one snapshot, one call per
        /// channel, removal on failure.
        /// </summary>
        public void UpdateTradeOfMonths(List<TradingVolume> data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateTradeOfMonths(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        /// <summary>
        /// The recommendation arrives as a single string and is passed to every client as it is,
        /// whether null or empty.
        /// </summary>
        public void UpdateTodayRecommend(string data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateTodayRecommend(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        public void UpdateRegStatistic(List<Registration> data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateRegStatistic(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        public void UpdateTradeTypes(List<TradeType> data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateTradeTypes(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the ranking to UpdateRecommendRank on each channel, with the same
        /// snapshot-and-drop handling as the other Update methods.
        /// </summary>
        public void UpadetRecommendRank(List<AccountManager> data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateRecommendRank(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        /// <summary>
        /// The map list is forwarded as given, without copying, so each client receives the same
        /// list instance.
        /// </summary>
        public void UpdateMapData(List<MapModel> data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateMapData(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        public void UpdateAllTrade(TradeOfTotalDTO data)
        {
            if (this.callbackChannelList.Count > 0)
            {
                ICallBackBase[] arr;
                lock (sync)
                    arr = callbackChannelList.ToArray();

                foreach (var item in arr)
                {
                    try
                    {
                        item.UpdateAllTrade(data);
                    }
                    catch
                    {
                        lock (sync)
                            this.callbackChannelList.RemoveAll(c => ReferenceEquals(c, item));
                    }
                }
            }
        }

        /// <summary>
        /// The list is cleared only on explicit disposal, while the timer is disposed on both
        /// paths; Instance keeps returning this same object afterwards, with no heartbeat running.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (sync)
                    this.callbackChannelList.Clear();
            }

            timer.Dispose();
        }
    }
}
