/*
 * Keeps one TCP client connection that reads text lines from a server on its own thread and passes
 * each non-empty line to every registered UserDefinedPage through its Receive method. The
 * constructor only builds the endpoint and socket; Connect opens the connection, puts a line
 * reader and writer over one NetworkStream and starts the listening thread. Send writes and
 * flushes one line, and CloseTelnet clears the flag, closes the socket and streams and aborts the
 * thread. Notify and Send both lock on the instance, so a send waits while observers handle a
 * line.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;
using NetAnalysis.Pages.UserDefined;
using System.Collections.Generic;



namespace NetAnalysis.Common
{
    public class IMSocket
    {
        /// <summary>
        /// Observers are called in the order they were added; AddObserver does not check for
        /// duplicates, so a page added twice gets each line twice.
        /// </summary>
        public List<UserDefinedPage> listW;

        public bool m_bConnected = false;
        public Thread threadRec = null;
        public IPEndPoint p = null;
        public Socket s = null;
        public NetworkStream ns = null;
        public StreamReader sr = null;
        public StreamWriter sw = null;

        public IMSocket(string strIP, int nPort)
        {
            listW = new List<UserDefinedPage>();
            // IPAddress.Parse throws on text that is not an IP address, so a bad address fails in
            // the constructor, not in Connect.
            p = new IPEndPoint(IPAddress.Parse(strIP), nPort);
            s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public bool Connect()
        {
            try
            {
                // Any connect failure is caught below, and Connect then returns false with no
                // streams or thread created.
                s.Connect(p);
                if (s.Connected)
                {
                    ns = new NetworkStream(s);
                    sr = new StreamReader(ns);
                    sw = new StreamWriter(ns);
                    m_bConnected = true;
                    threadRec = new Thread(new ThreadStart(this.ThreadListen));
                    threadRec.Start();
                }
            }
            catch
            {
            }
            return m_bConnected;
        }

        public void ThreadListen()
        {
            try
            {
                string strMsg;
                while (m_bConnected)
                {
                    try
                    {
                        // ReadLine blocks until a full line arrives; null means the server closed
                        // the stream, which ends the loop.
                        strMsg = sr.ReadLine();
                        if (strMsg == null) break;
                        if (strMsg.Length == 0) continue;
                        else
                        {
                            lock (this)
                            {
                                this.Notify(strMsg);
                            }
                        }
                    }
                    catch (IOException)
                    {
                        // An I/O error, such as the socket being closed by CloseTelnet, ends the
                        // loop, while any other exception is ignored and reading goes on.
                        break;
                    }
                    catch
                    {
                    }
                }       //end of while

                s.Shutdown(SocketShutdown.Both);
                s.Close();
            }
            catch
            {
            }
        }

        public void Notify(string strMsg) //参数是要显示的信息
        {
            foreach (UserDefinedPage var in listW)
            {
                var.Receive(strMsg);//调用observer的方法
            }
        }

        public void AddObserver(UserDefinedPage aw)
        {

            listW.Add(aw);
        }

        public void Send(string strMsg)
        {
            // When not connected the message is dropped without notice, and write errors inside
            // the lock are swallowed as well.
            if (m_bConnected)
            {
                lock (this)
                {
                    try
                    {
                        sw.WriteLine(strMsg);
                        sw.Flush();
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
            }
        }

        public void CloseTelnet()
        {
            m_bConnected = false;
            try
            {
                s.Shutdown(SocketShutdown.Both);
                s.Close();
            }
            catch
            {
            }
            // sr, sw and threadRec are only set by a successful Connect, so calling CloseTelnet
            // before that throws a NullReferenceException here.
            sr.Close();
            sw.Close();
            threadRec.Abort();
        }
    }
}
