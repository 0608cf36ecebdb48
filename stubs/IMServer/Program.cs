// Stands in for the IM message server that 005's App.m_tnClient (NetAnalysis.Common.IMSocket)
// connects to: a TCP line server on the imserverip/imserverport of its App.config that sends every
// line it receives, from a client or from its own standard input, to every connected client.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IMServer
{
    internal static class Program
    {
        private static readonly List<StreamWriter> clients = new List<StreamWriter>();

        private static void Main()
        {
            IPAddress ip = IPAddress.Parse(ConfigurationManager.AppSettings["imserverip"]);
            int port = int.Parse(ConfigurationManager.AppSettings["imserverport"]);
            TcpListener listener = new TcpListener(ip, port);
            listener.Start();
            Console.WriteLine("IM server on " + ip + ":" + port);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) Broadcast(line);
            }) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Passes on each line the client sends until it closes the connection.</summary>
        private static void Serve(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            StreamWriter writer = new StreamWriter(ns, new UTF8Encoding(false)) { AutoFlush = true };
            lock (clients) clients.Add(writer);
            try
            {
                StreamReader reader = new StreamReader(ns, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null) Broadcast(line);
            }
            catch (IOException) { }
            finally
            {
                lock (clients) clients.Remove(writer);
                client.Close();
            }
        }

        private static void Broadcast(string line)
        {
            Console.WriteLine(line);
            lock (clients)
            {
                foreach (StreamWriter w in clients.ToArray())
                {
                    try { w.WriteLine(line); }
                    catch (IOException) { clients.Remove(w); }
                    catch (ObjectDisposedException) { clients.Remove(w); }
                }
            }
        }
    }
}
