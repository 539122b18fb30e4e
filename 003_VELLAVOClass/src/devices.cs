/*
 * Keeps the list of configured devices and finds them by library handle, machine id, host or
 * serial port name. loadDevice rebuilds the list from the first table of a DataSet. Each item
 * added through Adddevice starts its own background thread that polls the device, and StopThread
 * ends those threads. SetError, SetProgress and Setstatus write results into the item that matches
 * a handle and return it, or null when nothing matches. Ping tests a connection with one shared
 * item that is never added to the list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELLAVO.Class
{
    public class devices : System.Collections.Generic.List<devicesitem>
    {

        /// <summary>
        /// Shared by every Ping call. Its library handle is created once, for machine id "1234",
        /// when the list is constructed.
        /// </summary>
        private devicesitem pingitem = new devicesitem("1234");

        /// <summary>
        /// Counts items whose status is dtoUseing. Each device operation sets that status;
        /// Setstatus and open replace it.
        /// </summary>
        public int UseCnt
        {
            get
            {
                int rst = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Status == devicestatusoption.dtoUseing)
                    {
                        rst++;
                    }
                }
                return rst;
            }
        }
        /// <summary>
        /// Starts a poll thread for each item that has none running. Items added through Adddevice
        /// already have one.
        /// </summary>
        public void Execute()
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].DevTrd == null || !this[i].DevTrd.IsAlive) this[i].ExecThread();
            }
        }



        /// <summary>
        /// Sets the flag first so a thread between polls exits on its own; Abort then interrupts a
        /// thread that is sleeping. Items whose thread was never started (DevTrd null) are skipped.
        /// </summary>
        public void StopThread()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].Terminate = true;
                if (this[i].DevTrd != null) this[i].DevTrd.Abort();
            }
        }

        /// <summary>
        /// Returns the matched item, or null when no item has the handle, so callers can tell
        /// whether anything was updated.
        /// </summary>
        public devicesitem SetError(uint handle, int errid)
        {
            devicesitem item = IndexOf(handle);
            if (item != null)
            {
                item.ErrorId = errid;
            }
            return item;
        }

        public devicesitem SetProgress(uint handle, int position, int max)
        {
            devicesitem item = IndexOf(handle);
            if (item != null)
            {
                item.Position = position;
                item.Max = max;
            }
            return item;
        }
        /// <summary>
        /// true sets dtoOK and false sets dtoFail, replacing the dtoUseing state the device
        /// operation set.
        /// </summary>
        public devicesitem Setstatus(uint handle, bool b)
        {
            devicesitem item = IndexOf(handle);
            if (item != null)
            {
                if (b == true)
                {
                    item.Status = devicestatusoption.dtoOK;
                }
                else
                {
                    item.Status = devicestatusoption.dtoFail;
                }

            }
            return item;
        }

        /// <summary>
        /// The machine id goes to the constructor, which registers it with the library to get the
        /// handle, and is also stored through MachineId. The poll thread starts before the item is
        /// added to the list.
        /// </summary>
        public void Adddevice(string machineid, string host, int port, int baudrate, string commname, deviceoption mode, string nickname, string deviceID, int state, int protocoltype)
        {
            devicesitem item = new devicesitem(machineid);
            item.MachineId = machineid;
            item.Host = host;
            item.Port = port;
            item.Nickname = nickname;
            item.DeviceID = deviceID;
            item.BaudRate = baudrate;
            item.CommName = commname;
            item.Mode = mode;
            item.Terminate = false;
            item.ExecThread();
            this.Add(item);
        }



        /// <summary>
        /// Linear search: the first item with the handle wins, and null comes back when none has
        /// it.
        /// </summary>
        public devicesitem IndexOf(uint handle)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Handle == handle)
                {
                    return this[i];
                }
            }
            return null;
        }


        /// <summary>
        /// 判断指定机子的串口名是否已经使用
        /// </summary>
        /// <param name="portname"></param>
        /// <returns></returns>
        public bool IndexOfPortName(string portname)
        {
            // Only items currently in use count. The port name must match exactly, including case.
            for (int i = 0; i < this.Count; i++)
            {
                if ((this[i].Status == devicestatusoption.dtoUseing) && (this[i].CommName == portname))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断指定机子是否已经使用“机器识别码- machineid”
        /// </summary>
        /// <param name="mc"></param>
        /// <returns></returns>
        public devicesitem IndexOf(string mc)
        {
            // Both sides are trimmed, so " 12" matches "12". The first match wins.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].MachineId.Trim() == mc.Trim())
                {
                    return this[i];
                }
            }
            return null;
        }


        /// <summary>
        /// 判断指定机子的ip是否已经使用
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public devicesitem IndexOfHost(string host)
        {
            // Trimmed comparison, as in IndexOf(string); the first match wins, otherwise null.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Host.Trim() == host.Trim())
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 测试指定的打印机是否已连接在线 －返回值： ”devicesitem - 对象“
        /// </summary>
        /// <param name="host"></param>
        /// <param name="portname"></param>
        /// <param name="baudrate"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public devicesitem Ping(string host, string portname, int baudrate, deviceoption mode)
        {
            // Every call overwrites the shared item's settings. The port is always 5002, whatever
            // the caller's device uses.
            pingitem.MachineId = "1234";
            pingitem.Host = host;
            pingitem.Port = 5002;
            pingitem.BaudRate = baudrate;
            pingitem.CommName = portname;
            pingitem.Status = devicestatusoption.dtoNULL;
            pingitem.Mode = mode;
            pingitem.Command = QuanotraLs2Dll.tcmdname.COPRING;
            pingitem.Transactfile1 = "";
            pingitem.Transactfile2 = "";
            pingitem.Transactfile3 = "";
            pingitem.LabelIndex = 0;
            pingitem.Caption = Pub.systemstringdefine1.IndexOf("Ping...");
            // Pushes these settings to the library handle, with no callbacks, before connecting.
            pingitem.open(null, null, null);
            // On success the shared item itself is returned, so a later Ping changes the object an
            // earlier caller holds.
            if (pingitem.Connection())
                return pingitem;
            else
                return null;


        }
        /// <summary>
        /// 从数据表中加载打印机列表
        /// </summary>
        /// <param name="ds"></param>
        public void loadDevice(DataSet ds)
        {
            // Replaces the whole list. The poll threads of the items removed here are stopped first.
            this.StopThread();
            this.Clear();
            // Only the first table is read, and each row becomes one device.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = ds.Tables[0].Rows[i];
                string MachineId = dr["machineid"].ToString();
                string host = dr["host"].ToString();
                // A null port, baud rate or state becomes 0.
                int port = 0;
                // A non-numeric value throws FormatException and ends the load partway, leaving
                // the rows already added in the list.
                if (dr["port"] != DBNull.Value)
                {
                    port = Convert.ToInt32(dr["port"].ToString(), 10);
                }
                int baudrate = 0;
                if (dr["baudrate"] != DBNull.Value)
                {
                    baudrate = Convert.ToInt32(dr["baudrate"].ToString(), 10);
                }
                string comname = dr["comname"].ToString();
                deviceoption mode = deviceoption.doUDP;

                // Case-insensitive, so "com" gives doCOM. Any other value, including an empty one,
                // keeps the doUDP default.
                switch (dr["Mode"].ToString().ToUpper())
                {
                    case "COM": mode = deviceoption.doCOM; break;
                    case "UDP": mode = deviceoption.doUDP; break;
                }

                string nickname = dr["nickname"].ToString();

                string deviceID = dr["deviceID"].ToString();

                int state = 0;
                if (dr["state"] != DBNull.Value)
                {
                    state = Convert.ToInt32(dr["state"].ToString(), 10);
                }

                int protocoltype = 0;

                if (dr["ProtocolType"] != DBNull.Value)
                {
                    protocoltype = Convert.ToInt32(dr["ProtocolType"].ToString());
                }
                this.Adddevice(MachineId, host, port, baudrate, comname, mode, nickname, deviceID, state, protocoltype);
            }

        }

    }
}
