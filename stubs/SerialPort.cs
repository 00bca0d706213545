// Stand-in for the serial line: it takes the place of System.IO.Ports.SerialPort, with only the
// members that the form calls. Mono's SerialPort cannot serve here: setting
// ReceivedBytesThreshold throws NotImplementedException, Open fails on a pseudo-terminal, and
// there is no serial hardware. A port named COMn is the Unix-domain stream socket file COMn in
// the working folder, where the meter stand-in (stubs/meter.py) listens. A socket has no line
// settings, so BaudRate, DataBits, Parity and StopBits are only kept as set.
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Mono.Unix;

namespace System.IO.Ports
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort : Component
    {
        private Socket Link;

        public SerialPort(IContainer container)
        {
            container.Add(this);
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public int ReceivedBytesThreshold { get; set; } = 1;

        public bool IsOpen
        {
            get { return Link != null; }
        }

        public int BytesToRead
        {
            get { return Link.Available; }
        }

        public static string[] GetPortNames()
        {
            return Directory.GetFileSystemEntries(".", "COM*").Select(Path.GetFileName).ToArray();
        }

        public void Open()
        {
            Socket NewLink = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            try
            {
                NewLink.Connect(new UnixEndPoint(PortName));
            }
            catch
            {
                NewLink.Close();
                throw;
            }
            Link = NewLink;
            Thread Watcher = new Thread(() => WatchLink(NewLink));
            Watcher.IsBackground = true;
            Watcher.Start();
        }

        /// <summary>
        /// Raises DataReceived on this thread while the given connection is the open one and the
        /// other side has not hung up.
        /// </summary>
        private void WatchLink(Socket OneLink)
        {
            try
            {
                while (Link == OneLink)
                {
                    if (!OneLink.Poll(100000, SelectMode.SelectRead))
                        continue;
                    if (OneLink.Available == 0)
                        return;
                    if ((OneLink.Available >= ReceivedBytesThreshold) && (DataReceived != null))
                        DataReceived(this, new SerialDataReceivedEventArgs());
                    else
                        Thread.Sleep(10);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
        }

        public void Close()
        {
            Socket OldLink = Link;
            Link = null;
            if (OldLink != null)
                OldLink.Close();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return Link.Receive(buffer, offset, count, SocketFlags.None);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            Link.Send(buffer, offset, count, SocketFlags.None);
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }
    }
}
