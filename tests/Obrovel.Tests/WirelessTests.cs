/*
 * Exercises the program's wireless parts: the picture server on port 80 that cameras upload to,
 * the device link that talks to a camera over TCP, and the forms and list control of the network
 * mode. Request writes raw HTTP to the server, sends any body as chunks, and returns whatever
 * comes back until the server closes or five seconds pass. Jpeg builds a small real image to
 * upload. The device test plays the camera's side with a TcpListener on port 6666 and records the
 * link's events in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ObroVel;
using ObroVel.AppForm;
using ObroVel.Net;
using ObroVel.UserControls;
using Xunit;
using static Obrovel.Tests.Fixture;

namespace Obrovel.Tests
{
    [Collection("app")]
    public class WirelessTests
    {
        /// <summary>One request to the program's picture server on this machine; the answer as text.</summary>
        static string Request(string head, byte[] body = null, int size = 16372)
        {
            // A new connection for each call, to port 80 on this machine.
            using (var client = new TcpClient("127.0.0.1", 80))
            {
                var stream = client.GetStream();
                var bytes = Encoding.ASCII.GetBytes(head);
                stream.Write(bytes, 0, bytes.Length);
                if (body != null)
                {
                    // Chunks of the given size (a camera sends 16372 bytes), each length in four hex digits.
                    for (int at = 0; at <= body.Length; at += size)
                    {
                        // Each pass sends at most size bytes: with size 16372 and a 30000-byte
                        // body, the first chunk is 3ff4 (16372) and the second is 353c (13628),
                        // which is shorter than size and ends the loop.
                        int n = Math.Min(size, body.Length - at);
                        var chunk = Encoding.ASCII.GetBytes(n.ToString("x4") + "\r\n");
                        stream.Write(chunk, 0, chunk.Length);
                        stream.Write(body, at, n);
                        stream.Write(new byte[] { 13, 10 }, 0, 2);
                        if (n < size) break;
                    }
                    // The zero-length chunk and blank line end the body.
                    stream.Write(Encoding.ASCII.GetBytes("0\r\n\r\n"), 0, 5);
                }
                // Set only after the request is written, so it bounds the wait for the answer:
                // reading stops when the server closes the connection, or after five seconds of
                // silence with an IOException that is swallowed.
                client.ReceiveTimeout = 5000;
                var ms = new MemoryStream();
                try { stream.CopyTo(ms); } catch (IOException) { }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static byte[] Jpeg()
        {
            // A 200 by 150 bitmap filled with green and encoded as JPEG in memory.
            using (var bmp = new Bitmap(200, 150))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Green);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        [Fact]
        public void ACameraUploadsListsFetchesAndDeletesPictures()
        {
            var main = Fixture.StartMainForm(prepare: () =>
            {
                // CAM1 and CAM2 are each tied to one patient, Gus and Hal, and the Device table is
                // reloaded into SysDatabase so that the program sees both.
                SQLiteHelper.ExecuteNonQuery("insert into Device(DeviceId, DeviceName) values('CAM1', 'Cam 1'); insert into Device(DeviceId, DeviceName) values('CAM2', 'Cam 2')");
                SQLiteHelper.ExecuteNonQuery("insert into Patient(Id, Name, DeviceId) values(1, 'Gus', 'CAM1'); insert into Patient(Id, Name, DeviceId) values(2, 'Hal', 'CAM2')");
                SysDatabase.Device = SQLiteHelper.LoadDataTable("Device");
            });
            foreach (var cam in new[] { "CAM1", "CAM2" })
            {
                // Each camera's uploads are stored in a folder named after it under the program
                // folder; both folders start empty.
                var dir = Path.Combine(Application.StartupPath, cam);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
            }
            var folder = Path.Combine(Application.StartupPath, "CAM1");
            try
            {
                Assert.Equal("Gus", Fixture.Find<Label>(main, "uiTextBoxName").Text);
                var jpeg = Jpeg();
                // 20000 zero bytes appended make the body longer than one 16372-byte chunk, so the
                // server has to join at least two chunks, and the stored file must equal the whole
                // body, padding included.
                var body = jpeg.Concat(new byte[20000]).ToArray();
                Assert.StartsWith("HTTP/1.1 200 OK", Request("PUT /CAM1/x.jpg?uploads HTTP/1.1\r\nContent-Length: " + body.Length + "\r\nExpect: 100-continue\r\n\r\n", body));
                var stored = Directory.GetFiles(folder).Single();
                // The upload is stored under a new name of 14 digits plus .jpg, not as x.jpg.
                Assert.Matches(@"\d{14}\.jpg$", stored);
                Assert.Equal(body, File.ReadAllBytes(stored));
                var pictures = Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(main, "uiFlowLayoutPanelPicture").FlowLayoutPanel.Controls;
                Assert.True(Fixture.WaitFor(() => pictures.Count == 1));
                // The upload appears in the picture list and as a file row on one of Gus's
                // treatments.
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles f join Treatment t on t.Id = f.TreatmentId where t.PId = 1") >= 1));

                Thread.Sleep(1000);
                Request("PUT /CAM2/y.jpg?uploads HTTP/1.1\r\nContent-Length: " + jpeg.Length + "\r\n\r\n", jpeg);
                // CAM2's picture goes to a treatment of Hal dated today, while the visible list,
                // which shows Gus's pictures, stays at one entry.
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles f join Treatment t on t.Id = f.TreatmentId where t.PId = 2 and date(t.CheckTime) = date('now')") >= 1));
                Assert.Single(pictures);
                // Small chunks, and an absolute URL in the request line, as the camera's own documentation shows.
                Request("PUT http://127.0.0.1/CAM2/z.jpg?uploads HTTP/1.1\r\nContent-Length: " + body.Length + "\r\n\r\n", body, 1000);
                Assert.Contains(Directory.GetFiles(Path.Combine(Application.StartupPath, "CAM2")), f => File.ReadAllBytes(f).SequenceEqual(body));

                var name = Path.GetFileName(stored);
                // A listing of CAM1 names the stored file in a Key element.
                Assert.Contains("<Key>" + name + "</Key>", Request("GET /CAM1/?prefix=&max-keys=100 HTTP/1.1\r\nHost: x\r\n\r\n"));
                // A file queued in WaitPushFiles leaves the queue once it is fetched, and a
                // MessageForm dialog appears.
                main.WaitPushFiles.Add("/CAM1/" + name);
                using (var answerer = new DialogAnswerer())
                {
                    var got = Request("GET /CAM1/" + name + " HTTP/1.1\r\nHost: x\r\n\r\n");
                    Assert.Contains("Content-type: image/jpeg", got);
                        Assert.True(Fixture.WaitFor(() => answerer.Seen.Any(s => s.StartsWith("MessageForm"))), "pushed");
                }
                Assert.Empty(main.WaitPushFiles);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                // A request whose path climbs out of the camera folder must not get 200 OK, and
                // its connection must close well before Request's five-second read timeout.
                Assert.DoesNotContain("200 OK", Request("GET /CAM1/../../../../etc/hostname HTTP/1.1\r\nHost: x\r\n\r\n"));
                Assert.True(watch.ElapsedMilliseconds < 3000, "a failed request's connection is closed");
                // A client that leaves in the middle of its request line leaves no thread spinning behind.
                using (var client = new TcpClient("127.0.0.1", 80)) client.GetStream().Write(Encoding.ASCII.GetBytes("GET /CAM1/"), 0, 10);
                Thread.Sleep(300);
                // CPU time is sampled around a one-second sleep, and less than 700 ms used in that
                // second is the pass mark.
                var cpu = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
                Thread.Sleep(1000);
                Assert.True((System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime - cpu).TotalMilliseconds < 700, "a dropped request does not spin");
                // DELETE removes the stored file from the CAM1 folder.
                Request("DELETE /CAM1/" + name + " HTTP/1.1\r\nHost: x\r\n\r\n");
                Assert.False(File.Exists(stored));
            }
            finally { Fixture.Stop(main); }
        }

        [Fact]
        public void TheDeviceLinkShakesHandsKeepsAlivePushesAndDisconnects()
        {
            Fixture.LoadLanguages();
            // Plays the camera: the device link is expected to connect to port 6666 on loopback,
            // even though the device's own end point names port 0.
            var listener = new TcpListener(IPAddress.Loopback, 6666);
            listener.Start();
            var received = new List<byte[]>();
            // AutoConn is off for the first part, so a dropped link is not dialled again.
            var device = new DeviceMgr.Device { DeviceId = "CAM9", EndPoint = new IPEndPoint(IPAddress.Loopback, 0), AutoConn = false };
            var events = new List<string>();
            device.OnDeviceConnected += d => events.Add("connected");
            device.OnDeviceDisconnected += d => events.Add("disconnected");
            device.OnConnecFailed += (d, e) => events.Add("failed");
            try
            {
                var accept = listener.AcceptSocketAsync();
                // Connect blocks until the handshake ends, so it runs on its own thread while this
                // one answers as the camera.
                var connect = new Thread(device.Connect);
                connect.Start();
                using (var peer = accept.Result)
                {
                    peer.ReceiveTimeout = 5000;
                    var buffer = new byte[64];
                    // The handshake is 16 bytes: a fixed 8-byte start ending in 16, and in bytes
                    // 12 to 15 a big-endian count of seconds that must be within five of GetTicks
                    // now.
                    int n = peer.Receive(buffer);
                    Assert.Equal(16, n);
                    Assert.Equal(new byte[] { 0, 0, 170, 187, 0, 0, 1, 16 }, buffer.Take(8).ToArray());
                    uint seconds = (uint)(buffer[12] << 24 | buffer[13] << 16 | buffer[14] << 8 | buffer[15]);
                    Assert.InRange(DeviceMgr.Device.GetTicks() - seconds, 0u, 5u);
                    // Eight zero bytes are the answer that completes Connect and raises connected.
                    peer.Send(new byte[8]);
                    connect.Join(5000);
                    Assert.Equal(new[] { "connected" }, events);

                    // A push arrives as 26 bytes, an 8-byte start ending in 22 followed by the
                    // path's 10 UTF-8 bytes; the next receive gets an 8-byte message ending in 18,
                    // which the peer answers before the disconnect.
                    device.Push("Temp/1.jpg");
                    n = peer.Receive(buffer);
                    Assert.Equal(new byte[] { 0, 0, 170, 187, 0, 0, 1, 22 }, buffer.Take(8).ToArray());
                    Assert.Equal("Temp/1.jpg", Encoding.UTF8.GetString(buffer, 8, 10));
                    Assert.Equal(26, n);
                    n = peer.Receive(buffer);
                    Assert.Equal(new byte[] { 0, 0, 170, 187, 0, 0, 1, 18 }, buffer.Take(n).ToArray());
                    peer.Send(new byte[8]);
                    // Disconnect raises disconnected before it returns, so the event is already in
                    // the list.
                    device.Disconnect();
                    Assert.Equal(new[] { "connected", "disconnected" }, events);
                }
                Thread.Sleep(700);
                // A device that closes the connection without answering: the connect fails, and the next one goes through.
                device.AutoConn = true;
                var closing = listener.AcceptSocketAsync();
                var connect1 = new Thread(device.Connect);
                connect1.Start();
                // The camera side closes at once without answering, so Connect ends with failed
                // and IsConnected false.
                closing.Result.Close();
                connect1.Join(5000);
                Assert.Equal("failed", events.Last());
                Assert.False(device.IsConnected);
                // The next connect goes through as usual.
                var accept2 = listener.AcceptSocketAsync();
                var connect2 = new Thread(device.Connect);
                connect2.Start();
                using (var peer = accept2.Result)
                {
                    peer.Receive(new byte[64]);
                    peer.Send(new byte[8]);
                    connect2.Join(5000);
                    Assert.Equal("connected", events.Last());
                    // A device that resets the link: the socket is closed and the device connects again.
                    var again = listener.AcceptSocketAsync();
                    // A zero linger time makes Close send a reset rather than a normal close.
                    peer.LingerState = new LingerOption(true, 0);
                    peer.Close();
                    Assert.True(again.Wait(10000));
                    // AutoConn goes off before the new socket is closed, so the link stops
                    // dialling.
                    device.AutoConn = false;
                    again.Result.Close();
                }
                Thread.Sleep(700);
                listener.Stop();
                // With the listener stopped, Connect on this thread cannot reach anything and must
                // end with failed.
                device.Connect();
                Assert.Equal("failed", events.Last());
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void TheNetworkModePartsWork()
        {
            Fixture.LoadLanguages();
            Fixture.FreshDatabase();
            // Builds the columns that Bind takes here, ten in order, so DoIt, Look, Dir and
            // PushImg are columns 4 to 7 and IsDefaultDevice is column 9.
            var table = new DataTable("Device");
            foreach (var c in new[] { "DeviceId", "DeviceName" }) table.Columns.Add(c);
            table.Columns.Add("Status", typeof(Bitmap));
            table.Columns.Add("AutoConn", typeof(bool));
            foreach (var c in new[] { "DoIt", "Look", "Dir" }) table.Columns.Add(c);
            table.Columns.Add("PushImg", typeof(Bitmap));
            table.Columns.Add("ConnInfo");
            table.Columns.Add("IsDefaultDevice", typeof(bool));
            var icon = new Bitmap(16, 16);
            // CAM1 has AutoConn on, and CAM2 is the default device.
            table.Rows.Add("CAM1", "Cam 1", icon, true, "connect", "look", "folder", icon, "", false);
            table.Rows.Add("CAM2", "Cam 2", icon, false, "connect", "look", "folder", icon, "", true);
            var form = new Form();
            var list = new DeviceListControl { Dock = DockStyle.Fill };
            form.Controls.Add(list);
            var clicks = new List<int>();
            list.OnButtonClick += (s, e) => clicks.Add(e.ColumnIndex);
            form.Show();
            try
            {
                list.Bind(table);
                Fixture.Pump(200);
                var grid = list.Controls.OfType<DataGridView>().Single();
                Assert.Equal(2, grid.Rows.Count);
                // Nothing is selected right after binding; a click on row 1 selects it.
                Assert.Equal(-1, list.SelectedIndex);
                Fixture.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(1, list.SelectedIndex);
                // The default-device column stays hidden until IsDisplayDefaultDevice is set.
                Assert.False(grid.Columns["IsDefaultDevice"].Visible);
                list.IsDisplayDefaultDevice = true;
                Assert.True(grid.Columns["IsDefaultDevice"].Visible);
                // Clicks on the name column and on columns 4 to 7 of row 0: only the last four
                // reach OnButtonClick, each with its own column index.
                foreach (var column in new[] { 1, 4, 5, 6, 7 }) Fixture.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(column, 0));
                Assert.Equal(new[] { 4, 5, 6, 7 }, clicks);
                // Rows keep the table's order.
                Assert.Equal("Cam 2", grid.Rows[1].Cells[1].Value);
            }
            finally { form.Dispose(); }

            using (var config = new FormConfig())
            {
                config.Show();
                // radioSize1 saves PushType 1 and the checkbox saves IsDisplayDefaultDevice;
                // SysDatabase.Init then reloads them from the database, showing they were stored
                // and not only set in memory.
                Fixture.Find<RadioButton>(config, "radioSize1").Checked = true;
                Fixture.Find<CheckBox>(config, "checkDefaultDevice").Checked = true;
                Fixture.Find<Button>(config, "buttonSave").PerformClick();
            }
            Assert.Equal(1, AppConfig.PushType);
            Assert.True(AppConfig.IsDisplayDefaultDevice);
            SysDatabase.Init();
            Assert.Equal(1, AppConfig.PushType);
            Assert.True(Convert.ToBoolean(SysDatabase.SysParam.Rows[0]["IsDisplayDefaultDevice"]));
            // Set back so that later tests see the defaults.
            AppConfig.PushType = 0;
            AppConfig.IsDisplayDefaultDevice = false;

            // The search's wait form stops moving its picture once it is closed.
            var wait = new FormWait();
            wait.Show();
            var picture = Fixture.Field<PictureBox>(wait, "pictureBox1");
            wait.Close();
            // Moves are counted only after Close, over 1.2 s of pumped messages.
            int moves = 0;
            picture.LocationChanged += (s, e) => moves++;
            Fixture.Pump(1200);
            Assert.Equal(0, moves);

            using (var capture = new CaptureForm())
            {
                capture.Show();
                // Selecting a 100 by 50 area at (10, 20) gives an image of exactly that size.
                capture.SelectArea(new Rectangle(10, 20, 100, 50));
                Assert.Equal(new Size(100, 50), capture.Image.Size);
            }
            using (var capture = new CaptureForm())
            {
                capture.Show();
                // Escape leaves without a picture, so Image stays null.
                Fixture.Call(capture, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.Null(capture.Image);
            }
        }
    }
}
