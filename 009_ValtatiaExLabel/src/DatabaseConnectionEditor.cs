/*
 * Backs a control that collects SQL Server connection settings and turns them into a connection
 * string and back. The first server drop-down sends one SqlServerDiscovery probe, and each server
 * reported afterwards is appended to the server list. The datastore list is read from the chosen
 * server's master database when its drop-down opens for a server name not already loaded. Both
 * radio buttons apply one rule: the username and password boxes are enabled only while SQL Server
 * authentication is checked. The discovery object is created in the constructor and released when
 * the control is disposed.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using Valtatia;

using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace Valtatia.ExLabel
{
    public partial class DatabaseConnectionEditor : UserControl
    {

        private SqlServerDiscovery _m_sdDiscovery;

        private SqlServerDiscovery m_sdDiscovery
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _m_sdDiscovery;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning through this property moves the ServerDiscovered subscription from the
                // old object to the new one, so setting it to null on dispose also detaches the
                // handler.
                SqlServerDiscovery.ServerDiscoveredEventHandler value1 = m_sdDiscovery_ServerDiscovered;
                SqlServerDiscovery temp = _m_sdDiscovery;
                if (temp != null)
                    temp.ServerDiscovered -= value1;
                _m_sdDiscovery = value;
                temp = _m_sdDiscovery;
                if (temp != null)
                    temp.ServerDiscovered += value1;
            }
        }

        /// <summary>
        /// Set on the first server drop-down so the probe is sent once per control instance; later
        /// drop-downs only show what has already arrived.
        /// </summary>
        private bool m_blnDiscoverySent;

        /// <summary>
        /// Server name whose databases are currently in the datastore list; null forces a reload on
        /// the next datastore drop-down.
        /// </summary>
        private string m_strLoadedServer;

        public string ConnectionString
        {
            get
            {
                // Any failure here is swallowed and the getter returns null, so callers must test
                // for null rather than catch.
                try
                {
                    var scsbBuilder = new SqlConnectionStringBuilder();
                    
                    // With Windows authentication neither username nor password is written, even
                    // if the boxes still hold text.
                    if (rbAuthSqlServer.Checked)
                    {
                        scsbBuilder.UserID = txtDatabaseUsername.Text;
                        scsbBuilder.Password = txtDatabasePassword.Text;
                        scsbBuilder.IntegratedSecurity = false;
                    }
                    else
                    {
                        scsbBuilder.IntegratedSecurity = true;
                    }
                    scsbBuilder.DataSource = cmbDatabaseServer.Text;
                    scsbBuilder.InitialCatalog = cmbDatabaseDatastore.Text;
                    // A fixed five-second timeout; for Windows authentication on server srv with
                    // datastore db the result holds data source, initial catalog, integrated
                    // security and this timeout, with no user id.
                    scsbBuilder.ConnectTimeout = 5;
                    return scsbBuilder.ConnectionString;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception = ex;
                    ProjectData.ClearProjectError();
                    return null;
                }
            }
            set
            {
                try
                {
                    var scsbBuilder = new SqlConnectionStringBuilder();
                    
                    // Parsing comes first, so a string the builder rejects throws here and leaves
                    // every control unchanged.
                    scsbBuilder.ConnectionString = value;
                    txtDatabaseUsername.Text = scsbBuilder.UserID;
                    txtDatabasePassword.Text = scsbBuilder.Password;
                    cmbDatabaseServer.Text = scsbBuilder.DataSource;
                    cmbDatabaseDatastore.Text = scsbBuilder.InitialCatalog;                  
                    // Both buttons are set explicitly, and each change raises CheckedChanged. Both
                    // handlers read rbAuthSqlServer, so the text boxes' Enabled states end up
                    // matching the parsed mode.
                    rbAuthWindows.Checked = scsbBuilder.IntegratedSecurity;
                    rbAuthSqlServer.Checked = !scsbBuilder.IntegratedSecurity;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception = ex;
                    ProjectData.ClearProjectError();
                }
            }
        }

        public bool IsValid
        {
            get
            {
                // Needs server and datastore text and, unless Windows authentication is checked,
                // both username and password; SQL Server authentication with user sa and an empty
                // password is not valid.
                return (cmbDatabaseServer.Text.Length > 0) && (rbAuthWindows.Checked || txtDatabaseUsername.Text.Length > 0 && txtDatabasePassword.Text.Length > 0) && cmbDatabaseDatastore.Text.Length > 0;
            }
        }

        public DatabaseConnectionEditor()
        {
            // Discovery exists before InitializeComponent runs, so the server drop-down handler
            // can use it as soon as the combo box is wired.
            Disposed += DatabaseConnectionEditor_Disposed;
            m_sdDiscovery = new SqlServerDiscovery();
            InitializeComponent();
        }

        private void DatabaseConnectionEditor_Disposed(object sender, EventArgs e)
        {
            if (m_sdDiscovery is object )
            {
                m_sdDiscovery.Dispose();
                m_sdDiscovery = null;
            }
        }

        private void cmbDatabaseServer_DropDown(object sender, EventArgs e)
        {
            if (!m_blnDiscoverySent)
            {
                m_blnDiscoverySent = true;
                m_sdDiscovery.SendProbe();
            }
        }

        private void m_sdDiscovery_ServerDiscovered(object sender, SqlServerDiscovery.ServerFoundEventArgs e)
        {
            // BeginInvoke posts the add to the control's UI thread, so the event may be raised on
            // another thread; each event appends one item as given.
            BeginInvoke(new Action(() => cmbDatabaseServer.Items.Add(e.DataSource)));
        }

        private void rbAuthWindows_CheckedChanged(object sender, EventArgs e)
        {
            txtDatabaseUsername.Enabled = rbAuthSqlServer.Checked;
            txtDatabasePassword.Enabled = rbAuthSqlServer.Checked;
        }

        private void rbAuthSqlServer_CheckedChanged(object sender, EventArgs e)
        {
            txtDatabaseUsername.Enabled = rbAuthSqlServer.Checked;
            txtDatabasePassword.Enabled = rbAuthSqlServer.Checked;
        }

        private void cmbDatabaseDatastore_DropDown(object sender, EventArgs e)
        {
            // Same credential check as IsValid, without the datastore. If it fails, or the server
            // name equals the loaded one, the existing list is shown, so changing only the
            // authentication fields does not reload it.
            if (cmbDatabaseServer.Text.Length > 0 && (rbAuthWindows.Checked || txtDatabaseUsername.Text.Length > 0 && txtDatabasePassword.Text.Length > 0))
                if (m_strLoadedServer == null || cmbDatabaseServer.Text != m_strLoadedServer)
                {
                    // Recorded before the query runs, and cleared again if the load fails so the
                    // same server name can be retried.
                    m_strLoadedServer = cmbDatabaseServer.Text;
                    // Cleared before connecting, so a failed load leaves the list empty instead of
                    // showing another server's databases.
                    cmbDatabaseDatastore.Items.Clear();
                    Cursor = Cursors.WaitCursor;
                    try
                    {
                        var scsbBuilder = new SqlConnectionStringBuilder();
                        
                        if (rbAuthSqlServer.Checked)
                        {
                            scsbBuilder.UserID = txtDatabaseUsername.Text;
                            scsbBuilder.Password = txtDatabasePassword.Text;
                            scsbBuilder.IntegratedSecurity = false;
                        }
                        else
                        {
                            scsbBuilder.IntegratedSecurity = true;
                        }
                        // No initial catalog or timeout is set here, so the builder's default
                        // timeout applies, not the five seconds used by ConnectionString; the
                        // query runs on the UI thread and the control waits for it.
                        scsbBuilder.DataSource = cmbDatabaseServer.Text;
                        using (var withBlock = new SqlConnection(scsbBuilder.ConnectionString))
                        {
                            withBlock.Open();
                            using (var queryCommand = new SqlCommand("SELECT name FROM master..sysdatabases", withBlock))
                            {
                                var reader = queryCommand.ExecuteReader();
                                while (reader.Read())
                                {
                                    cmbDatabaseDatastore.Items.Add(reader["name"]);
                                }
                                reader.Close();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_strLoadedServer = null;
                        ProjectData.SetProjectError(ex);
                        Exception exception = ex;
                        ProjectData.ClearProjectError();
                    }
                    // Reached after success and after the swallowed exception, so the wait cursor
                    // is restored on both paths.
                    Cursor = Cursors.Default;
                }
        }
    }
}
