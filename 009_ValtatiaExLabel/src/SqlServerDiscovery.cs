using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Implements an SQL Server discovery mechanism.
    /// </summary>
    public class SqlServerDiscovery : IDisposable
    {
        //member variables
        private bool m_blnDisposed;
        /// <summary>
        /// Touched by the caller's thread and by the timer thread on timeout, so every access locks
        /// the list itself.
        /// </summary>
        private int m_intProbeTimeout;
        private List<ProbeClient> m_lstProbeClients;
        /// <summary>
        /// Non-null while a probe is running; SendProbe, AbortProbe and the timeout callback test
        /// it as the busy flag.
        /// </summary>
        private Timer m_tProbeTimeoutTimer;

        /// <summary>
        /// Arguments of the Server discovered event which fires when a SQL Server is found.
        /// </summary>
        public class ServerFoundEventArgs : EventArgs
        {
            private string m_strDataSource;
            private Dictionary<string, string> m_dicProperties;

            /// <summary>
            /// The Data Source of the discovered server, where <code>[ServerName]\[InstanceName]</code> identifies a named
            /// instance, while <code>[ServerName]</code> identifies a default instance (or a Microsoft SQL Server 2000 Desktop Engine instance).
            /// </summary>
            public string DataSource
            {
                get
                {
                    return m_strDataSource;
                }
            }

            /// <summary>
            /// Additional properties of the discovered server.
            /// </summary>
            /// <remarks>
            /// These properties are comprised of the following data:
            /// Version: The SQL Server version (xx.xx.xxxx)
            /// TCP/IP: The TCP/IP port the instance is listening on, if enabled
            /// rpc: 0 or 1, with 1 indicating that Remote Procedure Calls (RPC) have been enabled
            /// rpc_out: 0 or 1, with 1 indicating that this instance of SQL Server has RPC enabled to access other servers
            /// Via: The server network address and port, if the Virtual Interface Adapter (VIA) protocol has been enabled
            /// NP: The named pipe the instance is listening on, if the named pipe protocol has been enabled
            /// ServerName: The server hosting the named instance
            /// InstanceName: The name of the instance
            /// IsClustered: 0 or 1, with 1 indicating that the instance is configured on a Microsoft cluster.
            /// </remarks>
            public Dictionary<string, string> Properties
            {
                get
                {
                    return m_dicProperties;
                }
            }

            /// <summary>
            /// Internal constructor; this object is created internally.
            /// </summary>
            /// <param name="strDataSource"></param>
            /// <param name="dicProperties"></param>
            internal ServerFoundEventArgs(string strDataSource, Dictionary<string, string> dicProperties)
            {
                m_strDataSource = strDataSource;
                // The dictionary is stored as given, not copied; ProcessEntry builds a new one for
                // each server entry, so no two events share it.
                m_dicProperties = dicProperties;
            }
        }

        //events
        /// <summary>
        /// This event is fired each time a SQL Server is found.
        /// </summary>
        public event ServerDiscoveredEventHandler ServerDiscovered;
        /// <summary>
        /// This event is fire when the probe has completed, either normally or because it was aborted.
        /// </summary>
        public event ProbeCompleteEventHandler ProbeComplete;
        /// <summary>
        /// The respresentation of the event as a delegate.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ServerDiscoveredEventHandler(object sender, ServerFoundEventArgs e);
        /// <summary>
        /// The representation of the event as a delegate.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ProbeCompleteEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Represents an individual probe client used by the SQLServerDiscovery class to probe the network.
        /// Each client monitors a single SOCKET.
        /// </summary>
        /// <remarks>The ProbeClient class is an internal implementation class; it is therefore declared private.</remarks>
        private class ProbeClient : IDisposable
        {
            //member variables
            private UdpClient m_ucClient;
            private bool m_blnDisposed;

            /// <summary>
            /// Delegate to represent the PacketRecieved event.
            /// </summary>
            /// <param name="strData"></param>
            public delegate void PacketReceivedEventHandler(string strData);
            //events
            /// <summary>
            /// The event generated when a packet is received.
            /// </summary>
            public event PacketReceivedEventHandler PacketReceived;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="iaLocalAddress"></param>
            /// <remarks>Note that the "Local Address" property refers to the address within the subnet that the class wishes to monitor.</remarks>
            public ProbeClient(IPAddress iaLocalAddress)
            {
                // Port 0 lets the system pick a free port. Binding to one local address keeps each
                // socket's broadcast and its replies on that address's network.
                m_ucClient = new UdpClient(new IPEndPoint(iaLocalAddress, 0));
                m_ucClient.EnableBroadcast = true;

                //mask the SOCKET client to ensure that it only recieves on the correct subnet
                m_ucClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                // DontRoute sends straight onto the attached network without consulting the
                // routing table, so the broadcast stays on this address's subnet.
                m_ucClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);

                //assign an IASyncResult object to the client to accept incoming connections
                m_ucClient.BeginReceive(new AsyncCallback(ReceiveCallback), m_ucClient);
            }

            /// <summary>
            /// Sends a CLNT_UCAST_EX packet to UDP port 1434 to solicit a response from an instance of SQL Server and to determine if there are additional instances of SQL Server.
            /// </summary>
            public void SendProbe()
            {
                // A failed send is swallowed so one bad address cannot stop the other clients from
                // probing; that client then simply never receives a reply.
                try
                {
                    //send the actual packet
                    m_ucClient.Send(new byte[] { 0x02 }, 1, new IPEndPoint(IPAddress.Broadcast, 1434));
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Handles incoming transmissions from instances of SQL Server.
            /// </summary>
            /// <param name="ar"></param>
            /// <remarks>A SVR_RESP message is recieved in response to this probe request; further instances of SQL Server will op to send their own SVR_RESP responses while the UDP socket remains open.
            /// This method handles the proper receipt of these messages and allows for the recipt of additional messages.
            /// the SVR_RESP packets contain information formatted in a slightly different way, as described in the MSDN information for the SVR_RESP packet format. The basic format is as follows:
            /// 
            /// [ServerName];;[ServerNameEntryFields];;[ServerName];;[ServerNameEntryFields];;...
            /// 
            /// Each SQL Server instance present returns a server name, then any additional information based on the following format:
            /// tcp;[TCP port];rpc;[RPC enabled];np;[named pipe];via;[network address]:[port];
            /// 
            /// Each ';'-delimited token represents a separate entry in a name-value pair (e.g. TCP;1433).</remarks>
            private void ReceiveCallback(IAsyncResult ar)
            {
                try
                {
                    // The initial endpoint is only a placeholder; EndReceive overwrites it with
                    // the sender's address.
                    IPEndPoint ep = new IPEndPoint(IPAddress.Any, 1434);
                    //get the data that arrived
                    byte[] aBuf = m_ucClient.EndReceive(ar, ref ep);

                    //ensure that the packet arrived intact based on the info here: http://msdn.microsoft.com/library/en-us/bsqlref/ht_8_odbc_data_9clf.asp
                    if (aBuf.Length > 3 && aBuf[0] == 0x05)
                    {
                        // Byte 0 is the response type, bytes 1 and 2 hold the text length in
                        // machine byte order, and the text starts at byte 3. For example, on a
                        // little-endian machine a header of 05 2A 00 yields 42 characters read
                        // from offset 3. A length larger than the packet makes GetString throw,
                        // and the general catch below absorbs it before listening resumes.
                        string Response = Encoding.ASCII.GetString(aBuf, 3, BitConverter.ToUInt16(aBuf, 1));
                        // Copying the delegate first means a handler removed by
                        // StopAllProbeClients on another thread cannot leave a null to invoke.
                        var tempPacketReceivedEvent = PacketReceived;
                        // This runs on a thread-pool thread, so ServerDiscovered also fires there
                        // and form code must marshal to the UI thread itself.
                        if (tempPacketReceivedEvent != null)
                            tempPacketReceivedEvent(Response);
                    }
                }
                catch (ObjectDisposedException ex)
                {
                    //the underlying UDP SOCKET has been closed
                    return;
                }
                catch (NullReferenceException ex)
                {
                    // Dispose closes the socket and then clears m_ucClient, so a callback running
                    // during or after disposal ends here without re-arming the receive.
                    return;
                }
                catch (Exception ex)
                {
                }
                // Also reached after any other failure, such as a malformed packet or a handler
                // exception, so one bad reply does not end listening for the rest.
                try
                {
                    //start listening for the next incoming packet
                    m_ucClient.BeginReceive(new AsyncCallback(ReceiveCallback), m_ucClient);
                }
                catch (Exception ex)
                {
                    //careful with connection errors at this stage; we can only suppress the crash if the listener cannot be created.
                }
            }

            //IDISPOSABLE
            protected virtual void Dispose(bool disposing)
            {
                // Repeat calls do nothing, so the socket is closed only once.
                if (!m_blnDisposed)
                {
                    if (disposing)
                    {
                        //callee wishes to close all resources.
                        m_ucClient.Close();
                        // Closing the socket completes the pending BeginReceive. Its callback then
                        // exits through the ObjectDisposedException or NullReferenceException
                        // handler.
                        m_ucClient = null;
                    }
                }
                m_blnDisposed = true;
            }

            public void Dispose()
            {
                //This code added by Visual Basic to correctly implement the disposable pattern.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }


        /// <summary>
        /// Basic constructor.
        /// </summary>
        public SqlServerDiscovery()
        {
            //initial values where required
            m_intProbeTimeout = 5000;
            //create the ProbeClient object
            m_lstProbeClients = new List<ProbeClient>();
        }

        /// <summary>
        /// The timeout of a single probe, in milliseconds.
        /// </summary>
        /// <value></value>
        public int ProbeTimeout
        {
            get
            {
                return m_intProbeTimeout;
            }
            set
            {
                // Only read when SendProbe creates the timer, so a change during an active probe
                // applies to the next one. The value becomes the timer's due time: -1
                // (Timeout.Infinite) means the probe ends only through AbortProbe, and any other
                // negative value makes the Timer constructor throw ArgumentOutOfRangeException.
                m_intProbeTimeout = value;
            }
        }

        /// <summary>
        /// Searches for SQL server instances to discover on the network.  As discovered, instances are
        /// posted to the subscribers.
        /// </summary>
        /// <remarks>
        /// This search uses the Microsoft SQL Server UDP port 1434 to listen for broadcasts
        /// of SQL Server instances.  The SqlServerDiscovery on a given subnet will attempt to discover
        /// instances available on all subnets that were attached to the computer at the time SendProbe()
        /// was called.  Instances that begin broadcasting after the probe was called will not be detected.
        /// The SqlserverDiscovery component will time out after the timeout period specified by ProbeTimeout
        /// or after AbortProbe is called.  At that time,the callee may call SengProbe() again to restart
        /// the search.
        /// </remarks>
        /// <exceptions>
        /// <exception cref="InvalidOperationException">A call was made to SendProbe() and SendProbe has not yet timed out or been canceled.</exception>
        /// </exceptions>
        public void SendProbe()
        {
            // AbortProbe and the timeout callback clear the timer before ProbeComplete fires, so a
            // ProbeComplete handler may start a new probe.
            if ((m_tProbeTimeoutTimer != null))
                throw new InvalidOperationException("Probe is already active.");

            //send the probe from each probe client
            //create a new ProbeClient object for each valid network interface with broadcast capabilities
            NetworkInterface[] aNICs = NetworkInterface.GetAllNetworkInterfaces();
            //check available interfaces
            foreach (NetworkInterface nic in aNICs)
            {
                // Each unicast address of an interface that is up and reports multicast support
                // gets its own client. If no interface qualifies, no probe is sent, but the timer
                // still runs and ProbeComplete still fires after the timeout.
                if ((nic.SupportsMulticast) && (nic.OperationalStatus == OperationalStatus.Up))
                {
                    //this is a valid NIC for sending multicasts; create a probe
                    //iterate through the IP addresses available
                    foreach (IPAddressInformation ip in nic.GetIPProperties().UnicastAddresses)
                        StartProbeClient(ip.Address);
                }
            }

            //create a time-out timer
            m_tProbeTimeoutTimer = new Timer(new TimerCallback(ProbeTimeoutCallback), null, m_intProbeTimeout, Timeout.Infinite);
        }

        /// <summary>
        /// Stops the current probe, whether timed out or not.
        /// </summary>
        public void AbortProbe()
        {
            // Does nothing when no probe is active, so a call after the timeout has fired raises
            // no second ProbeComplete. Called directly, it raises ProbeComplete on the caller's
            // thread.
            Timer tTimer = Interlocked.Exchange(ref m_tProbeTimeoutTimer, null);
            if ((tTimer != null))
            {
                //timer still running
                tTimer.Dispose();
                //stop all probe clients
                StopAllProbeClients();
                //fire the time-out complete event
                var tempProbeComplete = ProbeComplete;
                if (tempProbeComplete != null)
                    tempProbeComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates a new ProbeClient instance and sends a probe on the next subnet available.
        /// </summary>
        /// <param name="iaLocalAddress">The address of the local interface to listen on.</param>
        private void StartProbeClient(IPAddress iaLocalAddress)
        {
            // The constructor binds the socket and starts receiving outside the lock; the lock
            // guards only the list.
            ProbeClient pcNewClient = new ProbeClient(iaLocalAddress);
            //synclock the ProbeClient list
            lock (m_lstProbeClients)
            {
                // The handler is attached before the probe is sent, so no reply to this client can
                // arrive unheard.
                m_lstProbeClients.Add(pcNewClient);
                //listen for when the packet is received
                pcNewClient.PacketReceived += PacketReceived;
                //send the probe
                pcNewClient.SendProbe();
            }
        }

        /// <summary>
        /// Stops all running probe clients on every interface.
        /// </summary>
        private void StopAllProbeClients()
        {
            lock (m_lstProbeClients)
            {
                // Removing from the end avoids shifting the list on each pass. The handler is
                // detached before Dispose so later packets are no longer forwarded.
                while (m_lstProbeClients.Count > 0)
                {
                    var withBlock = m_lstProbeClients[m_lstProbeClients.Count - 1];
                    withBlock.PacketReceived -= PacketReceived;
                    withBlock.Dispose();
                    m_lstProbeClients.Remove(withBlock);
                }
            }
        }

        /// <summary>
        /// Callback used to handle the timing out of the probe.
        /// </summary>
        /// <param name="state"></param>
        private void ProbeTimeoutCallback(object state)
        {
            // This runs on a thread-pool thread, so ProbeComplete raised on timeout does not fire
            // on the UI thread.
            Timer tTimer = Interlocked.Exchange(ref m_tProbeTimeoutTimer, null);
            if ((tTimer != null))
            {
                //stop the timer
                tTimer.Dispose();
                //stop all probe clients
                StopAllProbeClients();
                //fire the probe complete event
                var tempProbeComplete = ProbeComplete;
                if (tempProbeComplete != null)
                    tempProbeComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns a packet of datafrom one of the SOCKET listeners.
        /// </summary>
        /// <param name="strData"></param>
        /// <remarks>The packet will typically contain more than one entry (again, please refer to the ProbeClient.ReceiveCallback handler for more info).</remarks>
        private void PacketReceived(string strData)
        {
            // A response usually ends in ";;", which leaves an empty last piece.
            string[] aServers = strData.Split(new string[] { ";;" }, StringSplitOptions.None);
            foreach (string strServer in aServers)
            {
                //split off the values
                string[] aValues = strServer.Split(';');
                //this will be a queue as the first parameter is the [ServerName] element.
                //For operational ease, the parameters are names as per the string response templates from MSDN.
                Queue<string> qProperties = new Queue<string>();
                foreach (string strValue in aValues)
                {
                    qProperties.Enqueue(strValue);
                }
                //process this entry
                ProcessEntry(qProperties);
            }

        }

        /// <summary>
        /// Processes an individual response from a single instance.
        /// </summary>
        /// <param name="qProperties"></param>
        private void ProcessEntry(Queue<string> qProperties)
        {
            //process the name-value pairs contained within the queue (the 'Queue' approach allows for the
            //dynamic detection of unknown elements)
            //check for the [ServerName] and [Instance Name] after the loop
            string strServerName = null;
            string strInstanceName = null;
            Dictionary<string, string> dicProperties = new Dictionary<string, string>();
            // Tokens are consumed as key/value pairs. A lone token, such as the empty piece after
            // a trailing ";;", makes the value Dequeue throw InvalidOperationException, and a
            // repeated key makes Add throw ArgumentException. Either exception escapes to
            // ReceiveCallback's general catch, so entries after it in that packet are not
            // reported.
            while (qProperties.Count > 0)
            {
                string key = qProperties.Dequeue();
                switch (key)
                {
                    // Key matching is case-sensitive; only exactly "ServerName" and "InstanceName"
                    // feed the data source.
                    case "ServerName":
                        string strValue = qProperties.Dequeue();
                        //store the ServerName the instance is running on
                        strServerName = strValue;
                        dicProperties.Add(key, strValue);
                        break;
                    case "InstanceName":
                        //record the instance name
                        strInstanceName = qProperties.Dequeue();
                        dicProperties.Add(key, strInstanceName);
                        break;
                    default:
                        //add the Name-Value pair to the dictionary
                        dicProperties.Add(key, qProperties.Dequeue());
                        break;
                }
            }
            //process the retrieved values
            if ((strServerName != null))
            {
                //server and instance names are vital
                string strDataSource;
                // Example: ServerName "HOST" with InstanceName "SQLEXPRESS" gives
                // "HOST\SQLEXPRESS"; with no InstanceName the result is "HOST". An entry without
                // ServerName raises no event.
                if ((strInstanceName != null))
                {
                    //named instance
                    strDataSource = strServerName + "\\" + strInstanceName;
                }
                else
                {
                    //default instance
                    strDataSource = strServerName;
                }
                //create an instance of ServerFoundEventArgs to pass to the clients
                var tempServerDiscovered = ServerDiscovered;
                if (tempServerDiscovered != null)
                    tempServerDiscovered(this, new ServerFoundEventArgs(strDataSource, dicProperties));
            }

        }

        //IDISPOSABLE
        protected virtual void Dispose(bool disposing)
        {
            // Disposing during a probe stops it through AbortProbe, which raises ProbeComplete
            // before Dispose returns.
            if (!m_blnDisposed)
            {
                if (disposing)
                {
                    //callee wishes to release resources immediately
                    AbortProbe();
                }
            }
            m_blnDisposed = true;
        }

        public void Dispose()
        {
            //This code added by Visual Basic to correctly implement the disposable pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //destructor is not required as we never maintain ownership of unmanaged resources across calls
        //(always happy to wait for AppDomain discharge)
    }
}
