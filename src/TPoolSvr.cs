/*
 * Runs a POP3 listener on a background thread, bound to the configured IPv4 address and port, and
 * hands each accepted socket to a Connection handled on the thread pool. Start builds the listener
 * and launches ListingForClients, which begins listening and then polls every 250 ms. While
 * IdleCheckInProgress is true, pending clients are left waiting. Stop aborts that thread and
 * clears the listener, which IsStopped reports. Status text goes to label 2 through the SetStatus
 * event, which also receives each Connection's reports.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;

namespace Phalanx
{
    // class TPoolSvr
    // POP3-Server Class.
    //

    class TPoolSvr
    {
        // SetStatusDelegate (btLabelId, sText, iicon)
        // Delegate for reporting status changes
        //

        public delegate void SetStatusDelegate(byte btLabelId, string sText, int iIcon);

        // SetStatus
        // Event for reporting status changes
        //

        public event SetStatusDelegate SetStatus;

        // Local Variables
        //

        TcpListener    privListener = null;
        Thread         privListenerThread = null;
        bool           privIdleCheck = false;


        // Constructor
        //

        public TPoolSvr()
           :base()
        {
        }


        // Member functions
        //


        // Starts the server
        //

        public void Start()
        {
            // Returns only when both exist; after a failed start privListener is null, so a retry
            // proceeds.
            if (this.privListenerThread != null && this.privListener != null)
                return;

            try
            {
                Byte[] address = new Byte[4];
                var arP3ListenIP = HlpMain.Settings.Pop3Server.IPAddress.Split(new Char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < 4; i++)
                    address[i] = Convert.ToByte(arP3ListenIP[i]);

                // Create the IPAddress object using the above value
                IPAddress IP = new IPAddress(address);

                this.privListener = new TcpListener(IP, HlpMain.Settings.Pop3Server.Port);

                // The listener is only created here; binding happens in ListingForClients on the
                // new thread, so port errors are reported from there.
                this.privListenerThread = new Thread(new ThreadStart(this.ListingForClients));
                this.privListenerThread.Start();
            }
            catch 
            {
                this.privListener = null;
                HlpMain.SvrLog.WriteLine("ERROR: Phalanx POP3 server can't started (port " + HlpMain.Settings.Pop3Server.Port.ToString() + ").");
                this.SetStatus(2, Lang.GetStr("Main.slStatus.SvrStartErr", "Der POP3-Server kann nicht gestartet werden."), HlpMain.StateIcon.Error);
            }
        }


        // Stops the server
        //

        public void Stop()
        {
            try
            {
                if (this.privListenerThread == null) return;
                if (this.privListenerThread.IsAlive == false) return;

                // Aborting ends the endless polling loop before the listener is closed.
                this.privListenerThread.Abort();
                this.privListener.Stop();
            }
            catch { }

            // A null listener makes IsStopped return true and lets Start run again.
            this.privListener = null;

            // Open connections are only counted for the log message.
            int iConnectionCnt = Connection.GetConnectionCount();
            if (iConnectionCnt > 0)
            {
                HlpMain.SvrLog.WriteLine("Phalanx POP3 server stopped (" + iConnectionCnt.ToString() + " open connections).");
            }
            else
            {
                HlpMain.SvrLog.WriteLine("Phalanx POP3 server stopped.");
            }

            this.SetStatus(2, Lang.GetStr("Main.slStatus.SvrStopped", "Der POP3-Server wurde gestoppt."), HlpMain.StateIcon.Stop);
        }


        // IsStopped
        // Returns whether the server is stopped
        //

        public bool IsStopped()
        {
            return (this.privListener == null ? true : false);
        }


        // IdleCheckInProgress
        // Sets/Gets the state is the server in Idle mode
        //

        public bool IdleCheckInProgress
        {
            set
            {
                this.privIdleCheck = value;
            }
            get
            { 
                return this.privIdleCheck;
            }
        }


        // Starts the listing for clients
        //

        public void ListingForClients()
        {
            try
            {
                this.privListener.Start();
            }
            catch
            {
                this.privListener = null;
                HlpMain.SvrLog.WriteLine("ERROR: Phalanx POP3 server can't started (port " + HlpMain.Settings.Pop3Server.Port.ToString() + ").");
                this.SetStatus(2, Lang.GetStr("Main.slStatus.SvrStartErr", "Der POP3-Server kann nicht gestartet werden."), HlpMain.StateIcon.Error);
                return;
            }

            HlpMain.SvrLog.WriteLine("Phalanx POP3 server started and listen on port " + HlpMain.Settings.Pop3Server.Port.ToString() + ".");
            this.SetStatus(2, Lang.GetStr("Main.slStatus.Ready", "Bereit."), HlpMain.StateIcon.OK);

            while (true)
            {
                // Polling Pending keeps AcceptSocket from blocking; an idle check holds new
                // clients back even when some are waiting.
                while (this.privListener.Pending() == false || this.privIdleCheck == true)
                {
                    Thread.Sleep(250);
                    Application.DoEvents();
                }

                try
                {
                    Connection connection = new Connection();
                    // The Connection's status reports are passed on to this server's SetStatus
                    // handlers.
                    connection.SetStatus += new Connection.SetStatusDelegate(this.SetStatus);
                    connection.privListener = this.privListener;
                    // Does not block, since Pending was true.
                    connection.privSocket = connection.privListener.AcceptSocket();

                    // HandleConnection runs on a pool thread, so the loop can return to waiting
                    // for the next client.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(connection.HandleConnection));
                    Thread.Sleep(250);
                }
                catch
                {
                    // Only this request is dropped; the loop keeps accepting further clients.
                    HlpMain.SvrLog.WriteLine("ERROR: Error while processing a connection request.");
                }
            }
        }

    }
}
