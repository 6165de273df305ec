/*
 * Finds devices by sending a UDP broadcast from each local IPv4 address that starts with 192. or
 * 10., and keeps at most one TCP session per found device. Its listeners get each device's
 * connect, disconnect and failure events through one shared manager. Search fills DeviceMapList
 * and makes a folder per device ID under the application's startup folder. A caller then calls
 * Connect on a Device and queues file paths with Push. Connect does its handshake on the caller's
 * thread, then a background task loops every 500 ms, sending keep-alives and queued paths until
 * the link drops or Disconnect is called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ObroVel.Net
{
    public class DeviceMgr
    {
        /// <summary>
        /// These four events relay the same events of every device that Search adds, on whatever
        /// thread the device raises them; this code does not marshal them to the UI thread.
        /// </summary>
        public event Action<Device, string> OnConnecFailed;
        public event Action<Device> OnDeviceFound;
        public event Action<Device> OnDeviceConnected;
        public event Action<Device> OnDeviceDisconnected;

        /// <summary>
        /// Keyed by device ID; Search clears it and fills it from several tasks at once, hence the
        /// concurrent dictionary.
        /// </summary>
        public ConcurrentDictionary<string, Device> DeviceMapList = new ConcurrentDictionary<string, Device>();

        private DeviceMgr()
        {

        }

        AutoResetEvent m_search_event = new AutoResetEvent(false);

        List<AutoResetEvent> waitList = new List<AutoResetEvent>();

        public void Search()
        {
            // When no up interface has a matching address this is empty, and Search then returns
            // at once with an empty map.
            List<string> allips = AllNetIP();
            // Devices from an earlier search are dropped here, so a device found before is
            // reported again by this search.
            DeviceMapList.Clear();
            byte[] sendBuff = new byte[] { 0, 0, 170, 187, 0, 0, 1, 20 };
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 21600);
            List<Task> tasks = new List<Task>();
            foreach (var ip in allips)
            {
                // Each local address gets its own task, and its sockets are bound to that address
                // on a fixed port, so replies sent to that address and port are read by this task.
                IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Parse(ip), 3886);
                tasks.Add(Task.Run(() =>
                {
                    // Each round reads at most one reply, so one address finds at most ten
                    // distinct devices; with no answers each task takes about 10 × 1.5 s = 15 s,
                    // and the tasks run in parallel.
                    for (int i = 0; i < 10; i++)
                    {
                        IPEndPoint iPEndPoint1 = new IPEndPoint(IPAddress.Any, 0);
                        // A new socket for every round, closed in finally, so replies still
                        // waiting from one round are dropped with it.
                        UdpClient udpc = new UdpClient(iPEndPoint);
                        udpc.Client.ReceiveTimeout = 1500;
                        try
                        {
                            udpc.Send(sendBuff, sendBuff.Length, ipEndPoint);
                            byte[] recBuff = udpc.Receive(ref iPEndPoint1);
                            // A reply shorter than 20 bytes makes GetString throw, so it is logged
                            // and skipped like a timeout.
                            var deviceID = Encoding.Default.GetString(recBuff, 8, 12);
                            Program.Loger.Info($"设备号:{deviceID},IP地址:{iPEndPoint1.Address.ToString()}");
                            // The base folder always ends in one separator, so with base C:\App\ a
                            // resolved path such as C:\App2\x cannot pass the prefix test below.
                            var baseDir = Path.GetFullPath(Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            var deviceDir = Path.GetFullPath(Path.Combine(baseDir, deviceID));
                            // Rejects an ID that resolves outside the base folder or to the base
                            // folder itself; with base C:\App\, the ID ..\x resolves to C:\x and
                            // fails the prefix test.
                            if (!deviceDir.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || deviceDir.Length == baseDir.Length)
                            {
                                Program.Loger.Info($"设备号无效:{deviceID},IP地址:{iPEndPoint1.Address.ToString()}");
                                continue;
                            }
                            if (!Directory.Exists(deviceDir))
                            {
                                Directory.CreateDirectory(deviceDir);
                            }
                            Device device = new Device { DeviceId = deviceID, EndPoint = iPEndPoint1 };
                            // A device that answers again, in a later round or on another
                            // address, is reported once.
                            if (!DeviceMapList.TryAdd(deviceID, device))
                            {
                                continue;
                            }
                            // Subscribed before OnDeviceFound, so a Connect made inside that
                            // handler raises its events to the manager's listeners too.
                            device.OnDeviceConnected += D_OnDeviceConnected;
                            device.OnDeviceDisconnected += D_OnDeviceDisconnected;
                            device.OnConnecFailed += D_OnConnecFailed;
                            // Raised on this search task's thread while Search is still blocking
                            // its own caller.
                            OnDeviceFound?.Invoke(device);
                        }
                        catch (Exception ex)
                        {
                            // Timeouts, short replies and any other failure in the round end here,
                            // and the loop goes on to its next round.
                            Program.Loger.Error(ex);
                            continue;// 接收失败
                        }
                        finally
                        {
                            udpc.Close();
                        }
                    }
                }));
            }
            // Search returns only after every address has run all ten rounds, which takes about 15
            // s when no device answers.
            Task.WaitAll(tasks.ToArray());
        }

        /// <summary>
        /// These three handlers forward a device's event unchanged, on the thread where the device
        /// raised it.
        /// </summary>
        private void D_OnConnecFailed(Device device, string err)
        {
            OnConnecFailed?.Invoke(device, err);
        }

        private void D_OnDeviceDisconnected(Device device)
        {
            OnDeviceDisconnected?.Invoke(device);
        }

        private void D_OnDeviceConnected(Device device)
        {
            OnDeviceConnected?.Invoke(device);
        }

        List<string> AllNetIP()
        {
            NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
            List<string> IPs = new List<string>();
            foreach (NetworkInterface ni in nis)
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    IPInterfaceProperties ips = ni.GetIPProperties();
                    foreach (var ip in ips.UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            var ipstr = ip.Address.ToString();
                            // An address that starts with 127. or 172. is skipped, so loopback is
                            // never searched; the check above drops IPv6.
                            if (ipstr.StartsWith("192.") || ipstr.StartsWith("10."))
                            {
                                IPs.Add(ipstr);
                            }
                        }
                    }
                }
            }
            return IPs;
        }

        /// <summary>
        /// Built on first use; the runtime runs LazyHolder's static initializer once, even when
        /// threads race for it.
        /// </summary>
        public static DeviceMgr Instance
        {
            get { return LazyHolder.Instance; }
        }

        private static class LazyHolder
        {
            internal static readonly DeviceMgr Instance = new DeviceMgr();
        }

        public class Device
        {
            /// <summary>
            /// When true, a session that an exception ends calls Connect once more from its worker;
            /// Disconnect never triggers this.
            /// </summary>
            public bool AutoConn { get; set; } = true;

            private TcpClient m_tcpClient;

            public event Action<Device> OnDeviceConnected;

            public event Action<Device> OnDeviceDisconnected;

            public event Action<Device, string> OnConnecFailed;

            private volatile bool _isconnected;

            /// <summary>
            /// 连接标记
            /// </summary>
            private volatile bool IsConnectting;

            public bool IsConnected
            {
                get
                {
                    return _isconnected;
                }
                // Raises an event only when the value changes, and synchronously on the thread
                // doing the set.
                private set
                {
                    if (value != _isconnected)
                    {
                        _isconnected = value;
                        if (value)
                        {
                            OnDeviceConnected?.Invoke(this);
                        }
                        else
                        {
                            OnDeviceDisconnected?.Invoke(this);
                        }
                    }
                }
            }

            public IPEndPoint EndPoint { get; set; }

            public string DeviceId { get; set; }

            /// <summary>
            /// 临时文件队列
            /// </summary>
            private ConcurrentQueue<string> TempFilesQueueWattting = new ConcurrentQueue<string>();

            /// <summary>
            /// The path waits until a connected session's loop takes it, one per pass; the queue
            /// belongs to the device, so paths survive reconnections.
            /// </summary>
            public void Push(string filePathName)
            {
                TempFilesQueueWattting.Enqueue(filePathName);
            }

            /// <summary>
            /// Raises OnDeviceDisconnected at once; the worker loop stops at its next check and
            /// closes the socket, and no reconnect follows because no exception ended the loop.
            /// </summary>
            public void Disconnect()
            {
                IsConnected = false;
            }

            /// <summary>
            /// Whole seconds since the Unix epoch in UTC, truncated to 32 bits; 90.7 s past the
            /// epoch gives 90.
            /// </summary>
            public static uint GetTicks()
            {
                return (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            }

            public void Connect()
            {
                // A call while a session is already connected, or while a handshake is running,
                // does nothing.
                if (IsConnected || IsConnectting)
                {
                    return;
                }
                byte[] recBuff = new byte[8];

                try
                {
                    IsConnectting = true;
                    m_tcpClient = new TcpClient();
                    // A device that stops answering fails the handshake, or a keep-alive, after 5 s.
                    m_tcpClient.Client.ReceiveTimeout = 5000;
                    m_tcpClient.Connect(EndPoint.Address, 6666);
                    byte[] handshake = new byte[16] { 0, 0, 170, 187, 0, 0, 1, 16, 0, 0, 0, 80, 98, 172, 182, 250 };
                    var ticks = GetTicks();
                    var bytes = BitConverter.GetBytes(ticks);
                    // Stores the tick count in bytes 12 to 15 most significant byte first on a
                    // little-endian machine: 0x12345678 comes from GetBytes as 78 56 34 12 and is
                    // stored as 12 34 56 78.
                    handshake[12] = bytes[3];
                    handshake[13] = bytes[2];
                    handshake[14] = bytes[1];
                    handshake[15] = bytes[0];
                    m_tcpClient.Client.Send(handshake);
                    // The device's answer to the handshake; a closed connection gives none.
                    if (m_tcpClient.Client.Receive(recBuff) == 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                }
                catch (Exception ex)
                {
                    Program.Loger.Error(ex);
                    m_tcpClient?.Close();
                    OnConnecFailed?.Invoke(this, ex.Message);
                    return;
                }
                finally
                {
                    IsConnectting = false;
                }
                // Another call may have connected while this one was in its handshake; then no
                // second worker is started.
                if (IsConnected)
                {
                    return;
                }
                IsConnected = true;

                // The handshake reply is only logged as hex and not checked.
                var hex = BitConverter.ToString(recBuff);
                Program.Loger.Info(hex);
                byte[] keepAlive = new byte[8] { 0, 0, 170, 187, 0, 0, 1, 18 };
                byte[] pushDesktopHeader = new byte[8] { 0, 0, 170, 187, 0, 0, 1, 22 };

                // Starting at 1 sends the first keep-alive on the fourth pass, about 1.5 s in, and
                // then on every fourth pass, about every 2 s.
                int count = 1;
                bool isExceptBreak = false;
                Task.Run(() =>
                {
                    while (IsConnected)
                    {
                        try
                        {
                            if (count % 4 == 0)
                            {
                                m_tcpClient.Client.Send(keepAlive);
                                m_tcpClient.Client.Receive(recBuff);
                            }
                            // At most one path per pass, so a backlog of n paths takes about n ×
                            // 0.5 s.
                            if (TempFilesQueueWattting.TryDequeue(out string fileNamePath))
                            {
                                var namebyte = Encoding.UTF8.GetBytes(fileNamePath);
                                // Layout: the 8-byte header, then the path's UTF-8 bytes, then 8
                                // zero bytes that the buffer holds but nothing fills; a 10-byte
                                // path gives a 26-byte message.
                                var allBytes = new byte[pushDesktopHeader.Length + 8 + namebyte.Length];
                                Buffer.BlockCopy(pushDesktopHeader, 0, allBytes, 0, pushDesktopHeader.Length);
                                Buffer.BlockCopy(namebyte, 0, allBytes, pushDesktopHeader.Length, namebyte.Length);
                                m_tcpClient.Client.Send(allBytes);
                            }
                            Thread.Sleep(500);
                            count++;
                        }
                        catch (Exception ex)
                        {
                            IsConnected = false;
                            Program.Loger.Error(ex);
                            isExceptBreak = true;
                            break;
                        }
                    }
                    try
                    {
                        m_tcpClient.Client.Shutdown(SocketShutdown.Both);
                    }
                    catch (SocketException ex)
                    {
                        // The peer has reset the connection already; the socket is closed below.
                        Program.Loger.Error(ex);
                    }
                    m_tcpClient.Close();
                    if (isExceptBreak)
                    {
                        if (AutoConn)
                        {
                            // Reconnects once from this worker: if that fails it raises
                            // OnConnecFailed and no further try follows; if it succeeds, it starts
                            // a fresh worker and this one ends.
                            Connect();
                        }
                    }
                });
            }
        }
    }
}
