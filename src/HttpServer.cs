/*
 * Runs a minimal HTTP server that takes chunked JPEG uploads from devices and serves them back
 * from folders under the application's startup folder. HttpServer.Start blocks in an accept loop
 * and hands each connection to its own HttpProcessor on the thread pool, passing the processor's
 * events on to its own events. HttpProcessor.process reads the request line byte by byte, then
 * branches on the method. PUT parses the headers and a chunked body into a timestamped .jpg in a
 * folder named by the first path segment. DELETE removes a file, and GET either returns today's
 * images as bucket-listing XML when the URL has max-keys= or sends one file. In each of the three
 * branches the path goes through EnsureUnderStartupPath, and the socket is closed after the single
 * response.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ObroVel
{
    /// <summary>
    /// Handles one accepted connection: process() runs once, and method, url and hashTable hold the
    /// parsed request between its steps.
    /// </summary>
    class HttpProcessor
    {
        private Socket s;
        BufferedStream bs;
        StreamReader sr;
        StreamWriter sw;
        private string method;
        private string url;
        private string protocol;
        /// <summary>
        /// Header values by name, filled by ProcessHeader and readHeaders; a repeated header keeps
        /// its last value.
        /// </summary>
        private System.Collections.Hashtable hashTable;

        /// <summary>
        /// Raised with the raw request URL after a file has been written to a GET client, before
        /// the socket is closed.
        /// </summary>
        public event Action<string> OnGetFile;

        public HttpProcessor(Socket s)
        {
            this.s = s;
            hashTable = new System.Collections.Hashtable();
        }
        /// <summary>
        /// Reads one byte per call so that the read stops right after the request line's CRLF,
        /// leaving headers and body on the stream. The line must fit in 1024 bytes. The CRLF stays
        /// in msg, so protocol ends with it, and url is the second space-separated token, e.g.
        /// "/CAM1/a.jpg?uploads" from "PUT /CAM1/a.jpg?uploads HTTP/1.1".
        /// </summary>
        void ProcessCommandLine(NetworkStream ns)
        {
            byte[] readbuffer = new byte[1024];
            int count = 0;
            while (true)
            {
                if (count >= 2 && readbuffer[count - 2] == '\r' && readbuffer[count - 1] == '\n')
                {
                    break;
                }
                count += ReadSome(ns, readbuffer, count, 1);
            }

            string msg = System.Text.Encoding.Default.GetString(readbuffer, 0, count);
            Program.Loger.Info(msg);
            string[] arr = msg.Split(new char[] { ' ', ' ' });

            method = arr[0];
            url = arr[1];
            protocol = arr[2];
        }
        /// <summary>
        /// Reads byte by byte up to the blank line (CRLF CRLF), so the chunked body starts at the
        /// next byte; the end test only begins after more than 10 bytes. Each non-empty line is
        /// split on spaces. The key is the first token minus its last character (the colon), and
        /// the value is the remaining tokens joined with nothing between, so "Content-Length:
        /// 100617" stores "100617" under "Content-Length".
        /// </summary>
        private void ProcessHeader(NetworkStream ns)
        {
            byte[] readbuffer = new byte[1024];
            int count = 0;
            while (true)
            {
                if (count > 10 && readbuffer[count - 4] == '\r' && readbuffer[count - 3] == '\n' &&
                    readbuffer[count - 2] == '\r' && readbuffer[count - 1] == '\n')
                {
                    break;
                }
                count += ReadSome(ns, readbuffer, count, 1);
            }

            string header = System.Text.Encoding.Default.GetString(readbuffer, 0, count);
            Program.Loger.Info(header);

            string[] headerLines = header.Split(new char[] { '\r', '\n' });
            foreach (var h in headerLines)
            {
                if (h.Length > 0)
                {
                    Program.Loger.Info(h);
                    string[] kv = h.Split(new char[] { ' ', ' ' });
                    string k = kv[0].Substring(0, kv[0].Length - 1);
                    string v = "";
                    for (int j = 1; j < kv.Length; j++)
                    {
                        v += kv[j];
                        if (j < kv.Length - 1)
                            kv[j] += ":";
                    }

                    hashTable[k] = v;
                }
            }

        }
        /// <summary>
        ///  PUT http://127.0.0.1/SSH4681X2022020301/xxxxx.jpg?uploads HTTP/1.1
        ///  Content-Length: 100617
        ///  Connection: Keep-Alive
        ///  Expect: 100-continue
        ///  Accept: */ */
        ///  Date: Fri, 11 Feb 2022 06:33:58 GMT
        /// </summary>
        public void process()
        {
            NetworkStream ns = new NetworkStream(s, FileAccess.ReadWrite);
            bs = new BufferedStream(ns);

            // Only PUT goes on to read headers; GET and DELETE answer after the request line
            // alone.
            ProcessCommandLine(ns);
            if (method == "PUT")
            {
                ProcessHeader(ns);

                ReceiveFile(ns);
                // Sent after ReceiveFile has written the file and raised OnDeviceReceivedJpg;
                // Send200OK also closes the socket.
                Send200OK(ns);
            }
            else if (method == "DELETE")
            {
                // The URL holds no spaces after ProcessCommandLine's split, so str[0] is the whole
                // URL and is appended as-is, e.g. "/CAM1/a.jpg" gives StartupPath + "/CAM1/a.jpg".
                var str = url.Split(new char[] { ' ' });
                var fullpath = Application.StartupPath + str[0];
                try
                {
                    EnsureUnderStartupPath(fullpath);
                    File.Delete(fullpath);
                    Send200OK(ns);
                }
                catch (Exception err)
                {
                    // Failures, including a path that EnsureUnderStartupPath rejects, still get a
                    // 200 reply and are only logged.
                    Send200OK(ns);
                    Program.Loger.Error(err);
                }
            }
            else if (method == "GET")
            {
                if (url.Contains("max-keys="))
                {
                    // For "/CAM1?max-keys=100", splitting on '/' and '?' gives "", "CAM1",
                    // "max-keys=100", so dirStrs[1] is the folder to list.
                    var dirStrs = url.Split(new char[] { '/', '?' });
                    string listData = @"<?xml version =""1.0"" encoding=""utf-8""?><ListBucketResult><Name>/{0}</Name><Prefix>Prefix</Prefix><Marker>Marker</Marker><MaxKeys>100</MaxKeys><Delimiter>Delimiter</Delimiter><IsTruncated>false</IsTruncated>{1}</ListBucketResult>";
                    var dt = DateTime.Now;
                    // Matches the files ReceiveFile saved today, whose names begin with the
                    // yyyyMMdd part of its timestamp.
                    var todayStr = dt.ToString("yyyyMMdd") + "*.jpg";
                    var sb = new StringBuilder();
                    var count = 0;
                    foreach (var item in Directory.GetFiles(EnsureUnderStartupPath(Application.StartupPath + "\\" + dirStrs[1]), todayStr))
                    {
                        sb.Append("<Contents><Key>");
                        var basename = Path.GetFileName(item);
                        sb.Append(basename);
                        sb.Append("</Key></Contents>");
                        count++;
                        // The break comes after the 501st entry has been appended, so at most 501
                        // keys are returned.
                        if (count > 500) break;
                    }

                    listData = string.Format(listData, dirStrs[1], sb.ToString());

                    // Content-length is taken from listData.Length; {0} is the Date slot filled on
                    // the next line.
                    string data = "HTTP/1.1 200 OK\r\nServer: MS-MFC-HttpSvr/1.1\r\nDate: {0}\r\nContent-type: application/octet-stream\r\nContent-length: " + listData.Length + "\r\n\r\n" + listData;

                    string str = string.Format(data, DateTime.Now.ToString("r"));
                    byte[] bsendData = System.Text.Encoding.UTF8.GetBytes(str);

                    ns.Write(bsendData, 0, bsendData.Length);
                    // Turns linger off, overriding the 5-second setting from listen, so Close
                    // returns at once.
                    s.LingerState = new LingerOption(false, 2);

                    s.Shutdown(SocketShutdown.Both);
                    ns.Close();
                    s.Close();
                }
                else
                {
                    var strValue = url.Split(new char[] { ' ' });

                    // The path is built as in DELETE; if the file does not exist, FileMode.Open
                    // throws and listen logs the error.
                    using (FileStream fs = new FileStream(EnsureUnderStartupPath(Application.StartupPath + strValue[0]),
                        FileMode.Open, FileAccess.Read))
                    {
                        var head = "HTTP/1.1 200 OK\r\nServer: MS-MFC-HttpSvr/1.1\r\nDate: {0}\r\nContent-type: image/jpeg\r\nLast-Modified:{1}\r\nContent-length: {2}\r\n\r\n";

                        // Both Date and Last-Modified carry the current time, not the file's own
                        // time.
                        var str = string.Format(head, DateTime.Now.ToString("r"), DateTime.Now.ToString("r"), fs.Length);
                        byte[] responseHead = System.Text.Encoding.UTF8.GetBytes(str);

                        ns.Write(responseHead, 0, responseHead.Length);

                        byte[] responseBody = new byte[fs.Length];

                        // The whole file is read into one array of fs.Length bytes and sent after
                        // the header.
                        fs.Read(responseBody, 0, responseBody.Length);
                        fs.Close();
                        ns.Write(responseBody, 0, responseBody.Length);
                        OnGetFile?.Invoke(url);

                        s.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the device folder name and the saved file's path once the upload is fully
        /// written and closed.
        /// </summary>
        public event Action<string, string> OnDeviceReceivedJpg;
        /// <summary>
        /// Expects a chunked body: a hex size line, that many bytes and a CRLF for each chunk,
        /// ending with a zero-size chunk.
        /// </summary>
        private void ReceiveFile(NetworkStream ns)
        {
            byte[] readbuffer = new byte[1024];
            int count = 0;

            #region 保存到时间戳命名的jpg
            var dt = DateTime.Now;
            // 17 digits of local time down to the millisecond, so uploads in different
            // milliseconds get different names.
            var strfilename = dt.ToString("yyyyMMddHHmmssfff") + ".jpg";
            // A path ("/ID/x.jpg") or an absolute URL ("http://host/ID/x.jpg") names the device first.
            var deviceId = new Uri(new Uri("http://localhost"), url).AbsolutePath.Split(new char[] { '/' })[1];
            // The device folder must already exist, because FileMode.Create does not create
            // folders.
            var fullname = Application.StartupPath + "/" + deviceId + "/" + strfilename;
            EnsureUnderStartupPath(fullname);
            using var outFile = new FileStream(fullname, FileMode.Create, FileAccess.Write);
            #endregion

            int thisBlockContentLength;
            do
            {
                count = 0;
                // Six bytes hold the size line with its CRLF, so a size has at most four hex
                // digits. A fresh zeroed buffer for each chunk keeps old digits out of the parse.
                // After "1000\r\n", a reused buffer would hold "a\r\n0\r\n" for "a\r\n" and parse
                // as 0xa0 = 160 instead of 10.
                readbuffer = new byte[6];
                //read length of each block
                while (true)
                {
                    if (count >= 2 && readbuffer[count - 2] == '\r' && readbuffer[count - 1] == '\n')
                    {
                        break;
                    }
                    count += ReadSome(ns, readbuffer, count, 1);
                }

                // For example, "1000\r\n" gives 0x1000 = 4096 bytes to read.
                thisBlockContentLength = int.Parse(System.Text.Encoding.Default.GetString(readbuffer).Replace
                    ("\r", "").Replace("\n", ""), System.Globalization.NumberStyles.AllowHexSpecifier);

                byte[] content = new byte[thisBlockContentLength];
                count = 0;
                // Read may return fewer bytes than asked for, so this loops until the whole chunk
                // has arrived.
                while (count < thisBlockContentLength)
                {
                    count += ReadSome(ns, content, count, content.Length - count);
                }

                outFile.Write(content, 0, content.Length);

                count = 0;
                // Consumes the CRLF that follows each chunk's data.
                while (count < 2)
                {
                    count += ReadSome(ns, readbuffer, count, 2 - count);
                }
                // The zero-length chunk ends the body, whatever the size of the chunks before
                // it; the line end read above is then the blank line that closes the body.
            } while (thisBlockContentLength > 0);

            outFile.Close();

            OnDeviceReceivedJpg?.Invoke(deviceId, fullname);
        }
        /// <summary>
        /// NetworkStream.Read that throws where the client has closed the connection and Read gives 0.
        /// </summary>
        private static int ReadSome(NetworkStream ns, byte[] buffer, int offset, int size)
        {
            int read = ns.Read(buffer, offset, size);
            if (read == 0)
            {
                // Ends the byte-by-byte loops above, which would otherwise spin without end; the
                // exception reaches the handler in listen.
                throw new EndOfStreamException();
            }
            return read;
        }
        /// <summary>
        /// Resolves path, including any ".." parts, and requires it to lie inside the startup
        /// folder, compared without regard to case. The separator added to the base keeps a sibling
        /// folder such as "C:\app2" from matching "C:\app". Returns the unresolved argument for the
        /// caller to use.
        /// </summary>
        private static string EnsureUnderStartupPath(string path)
        {
            string basePath = Path.GetFullPath(Application.StartupPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException(path);
            return path;
        }
        /// <summary>
        /// AppendLine ends each line with Environment.NewLine. No Content-Length is sent, so
        /// closing the socket marks the end of the response.
        /// </summary>
        private void Send200OK(NetworkStream ns)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("HTTP/1.1 200 OK");
            str.AppendLine("Server: MS-MFC-HttpSvr/1.1");
            str.AppendLine(string.Format("Date: {0}", DateTime.Now.ToString("r")));
            str.AppendLine();

            byte[] response = System.Text.Encoding.UTF8.GetBytes(str.ToString());
            ns.Write(response, 0, response.Length);
            s.Close();
        }

        /// <summary>
        /// Character-based counterpart of ProcessCommandLine that reads through sr; it drops the
        /// CRLF (count - 2) before splitting, so protocol has no line end.
        /// </summary>
        public void parseRequest()
        {
            char[] newArray = new char[1024];
            int count = 0;
            while (true)
            {
                if (count >= 2 && newArray[count - 2] == '\r' && newArray[count - 1] == '\n')
                {
                    break;
                }
                count += sr.ReadBlock(newArray, count, 1);
            }

            string request = new string(newArray, 0, count - 2);
            Program.Loger.Info(request);
            string[] tokens = request.Split(new char[] { ' ', ' ' });

            method = tokens[0];
            url = tokens[1];
            protocol = tokens[2];
        }
        /// <summary>
        /// Like ProcessHeader, but reads characters from sr and drops the closing CRLF CRLF before
        /// splitting; each header is stored in hashTable the same way.
        /// </summary>
        public void readHeaders()
        {
            char[] newArray = new char[1024]; //ReadBuffer
            int count = 0;
            while (true)
            {
                if (count >= 4 && newArray[count - 4] == '\r' && newArray[count - 3] == '\n'
                    && newArray[count - 2] == '\r' && newArray[count - 1] == '\n')
                {
                    break;
                }
                count += sr.ReadBlock(newArray, count, 1);
            }
            string total = new string(newArray, 0, count - 4);
            string[] headers = total.Split(new char[] { '\r', '\n' }); //split using \r\n
            foreach (var item in headers)
            {
                if (item.Length > 0)
                {
                    Program.Loger.Info(item);
                    string[] header = item.Split(new char[] { ' ', ' ' });
                    string k = header[0].Substring(0, header[0].Length - 1);
                    string v = "";
                    for (int i = 1; i < header.Length; i++)
                    {
                        v += header[i];
                        if (i < header.Length - 1)
                            header[i] += ":";
                    }
                    hashTable[k] = v;
                }
            }
        }
        /// <summary>
        /// HTTP/1.0 replies written through sw that announce the connection will be closed.
        /// </summary>
        public void writeSuccess()
        {
            sw.WriteLine("HTTP/1.0 200 OK");
            sw.WriteLine("Server: MS-MFC-HttpSvr/1.1");
            sw.WriteLine(string.Format("Date: {0}", DateTime.Now.ToString("r")));
            sw.WriteLine("Connection: close");
            sw.WriteLine();
        }
        public void writeFailure()
        {
            sw.WriteLine("HTTP/1.0 404 File not found");
            sw.WriteLine("Connection: close");
            sw.WriteLine();
        }
    }

    /// <summary>
    /// Singleton reached through Instance; the constructor is private.
    /// </summary>
    public class HttpServer
    {
        protected string host;
        protected int port = 80;

        public event Action<string, string> OnDeviceReceivedJpg;
        public event Action<string> OnGetJpg;

        HttpServer()
        {
        }
        /// <summary>
        /// Never returns normally, because listen blocks in its accept loop.
        /// </summary>
        public void Start(string ip, int port)
        {
            this.port = port;
            host = ip;
            listen();
        }
        private void listen()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);


            // Binds on every IPv4 interface at the given port.
            IPEndPoint point = new IPEndPoint(IPAddress.Any, port);

            socket.Bind(point);
            socket.Blocking = true;
            socket.Listen(-1);
            while (true)
            {
                Socket customerSocket = socket.Accept();
                // Each connection lingers up to 5 seconds on close so queued response bytes can
                // still be sent.
                customerSocket.LingerState = new LingerOption(true, 5);
                HttpProcessor processor = new HttpProcessor(customerSocket);
                // Each connection runs on the thread pool while the loop goes back to Accept.
                // Exceptions, such as EndOfStreamException from ReadSome, are logged here, and the
                // socket is closed in finally.
                Task.Run(() =>
                {
                    try
                    {
                        processor.OnDeviceReceivedJpg += Processor_OnDeviceReceivedJpg;
                        processor.OnGetFile += Processor_OnGetFile;
                        processor.process();
                    }
                    catch (Exception err)
                    {
                        Program.Loger.Error(err);
                    }
                    finally
                    {
                        customerSocket.Close();
                        processor.OnGetFile -= Processor_OnGetFile;
                        processor.OnDeviceReceivedJpg -= Processor_OnDeviceReceivedJpg;
                    }
                });
            }
        }

        /// <summary>
        /// Called synchronously inside process, before the GET branch closes the socket.
        /// </summary>
        private void Processor_OnGetFile(string url)
        {
            OnGetJpg?.Invoke(url);
        }

        private void Processor_OnDeviceReceivedJpg(string deviceId, string fullPathName)
        {
            // ReceiveFile raises this before process sends the 200 reply, so running subscribers
            // on another task keeps slow handlers from delaying it.
            Task.Run(() => OnDeviceReceivedJpg?.Invoke(deviceId, fullPathName));
        }

        public static HttpServer Instance
        {
            get { return LazyHolder.Instance; }
        }

        /// <summary>
        /// The empty static constructor makes the runtime create Instance on first access to
        /// LazyHolder, and the type initializer runs only once across threads.
        /// </summary>
        private static class LazyHolder
        {
            static LazyHolder()
            {
            }

            internal static readonly HttpServer Instance = new HttpServer();
        }
    }
}
