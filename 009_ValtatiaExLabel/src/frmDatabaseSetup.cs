/*
 * Configures a label's data source in a dialog. A left explorer bar lists the pages Database, SQL
 * Statement, Filter and Records. Clicking an item builds the matching child form and hosts it,
 * borderless and docked, inside panMain. Every page works on the LabelContainer passed to the
 * constructor, or on its LabelDatabase, so settings live there rather than in this form. On load,
 * the menu is trimmed by connection type and the connection page is shown. OK loads the data
 * source and, for Excel, text and SQL Server connections, rebuilds the field list from its columns
 * before closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valtatia.ExLabel.My.Resources;
using Valtatia.ExLabel.SDK;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
	[DesignerGenerated]
	public class frmDatabaseSetup : Form
	{
		private IContainer components;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("UltraExplorerBar1")]
		private UltraExplorerBar _UltraExplorerBar1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("btnOK")]
		private Button _btnOK;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("panMain")]
		private Panel _panMain;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("panTop")]
		private Panel _panTop;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("lblTitle")]
		private Label _lblTitle;

		/// <summary>
		/// Shared state for every hosted page and for the OK handler, which rewrites its
		/// LabelDatabase.Fields.
		/// </summary>
		private LabelContainer m_lcContainer;

		internal virtual UltraExplorerBar UltraExplorerBar1
		{
			get
			{
				return _UltraExplorerBar1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The old bar is unhooked before the new one is hooked, so reassigning the bar
				// neither leaves stale subscriptions nor fires each handler twice.
				ItemClickEventHandler itemClickHandler = UltraExplorerBar1_ItemClick;
				GroupClickEventHandler groupClickHandler = UltraExplorerBar1_GroupClick;
				UltraExplorerBar explorerBar = _UltraExplorerBar1;
				if ((object)explorerBar != null)
				{
					explorerBar.ItemClick -= itemClickHandler;
					explorerBar.GroupClick -= groupClickHandler;
				}
				_UltraExplorerBar1 = value;
				explorerBar = _UltraExplorerBar1;
				if ((object)explorerBar != null)
				{
					explorerBar.ItemClick += itemClickHandler;
					explorerBar.GroupClick += groupClickHandler;
				}
			}
		}

		internal virtual Button btnOK
		{
			get
			{
				return _btnOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same detach-then-attach pattern as the explorer bar, for the OK button's Click.
				EventHandler clickHandler = btnOK_Click;
				Button button = _btnOK;
				if (button != null)
				{
					button.Click -= clickHandler;
				}
				_btnOK = value;
				button = _btnOK;
				if (button != null)
				{
					button.Click += clickHandler;
				}
			}
		}

		internal virtual Panel panMain
		{
			get
			{
				return _panMain;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_panMain = value;
			}
		}

		internal virtual Panel panTop
		{
			get
			{
				return _panTop;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_panTop = value;
			}
		}

		internal virtual Label lblTitle
		{
			get
			{
				return _lblTitle;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblTitle = value;
			}
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// base.Dispose sits in finally so the base cleanup still runs if disposing
				// components throws.
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Item Keys set here are the exact strings that LoadLeftMenu and ItemClick look up, so
		/// renaming a Key breaks those lookups.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			UltraExplorerBar1 = new UltraExplorerBar();
			btnOK = new Button();
			panMain = new Panel();
			panTop = new Panel();
			lblTitle = new Label();
			((ISupportInitialize)UltraExplorerBar1).BeginInit();
			panTop.SuspendLayout();
			SuspendLayout();
			UltraExplorerBar1.Dock = DockStyle.Left;
			UltraExplorerBarItem itemDatabase = new UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			appearance.Image = Resources.database_filled32;
			itemDatabase.Settings.AppearancesSmall.Appearance = appearance;
			itemDatabase.Key = "Database";
			itemDatabase.Text = "Database";
			UltraExplorerBarItem itemSqlStatement = new UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			appearance2.Image = Resources.sql32;
			itemSqlStatement.Settings.AppearancesSmall.Appearance = appearance2;
			itemSqlStatement.Key = "SQL Statement";
			itemSqlStatement.Text = "SQL Statement";
			UltraExplorerBarItem itemFilter = new UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			appearance3.Image = Resources.filter16;
			itemFilter.Settings.AppearancesSmall.Appearance = appearance3;
			itemFilter.Key = "Filter";
			itemFilter.Text = "Filter";
			UltraExplorerBarItem itemRecords = new UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			appearance4.Image = Resources.table32;
			itemRecords.Settings.AppearancesSmall.Appearance = appearance4;
			itemRecords.Key = "Records";
			itemRecords.Text = "Records";
			itemRecords.Checked = true;
			UltraExplorerBarGroup groupConnection = new UltraExplorerBarGroup();
			groupConnection.Items.AddRange(new UltraExplorerBarItem[] { itemDatabase, itemSqlStatement, itemFilter, itemRecords });
			groupConnection.Key = "Database Connection";
			groupConnection.Text = "Database Connection";
			UltraExplorerBar1.Groups.AddRange(new UltraExplorerBarGroup[] { groupConnection });
			UltraExplorerBar1.GroupSettings.Style = (GroupStyle)2;
			UltraExplorerBar1.ItemSettings.HotTrackStyle = (ItemHotTrackStyle)3;
			UltraExplorerBar1.Location = new Point(0, 0);
			UltraExplorerBar1.Name = "UltraExplorerBar1";
			UltraExplorerBar1.Size = new Size(259, 546);
			UltraExplorerBar1.Style = (UltraExplorerBarStyle)3;
			UltraExplorerBar1.TabIndex = 0;
			UltraExplorerBar1.UseOsThemes = DefaultableBoolean.False;
			UltraExplorerBar1.ViewStyle = (UltraExplorerBarViewStyle)6;
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(836, 511);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			panMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panMain.Location = new Point(265, 23);
			panMain.Name = "panMain";
			panMain.Size = new Size(657, 482);
			panMain.TabIndex = 3;
			panTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			panTop.BackColor = SystemColors.Control;
			panTop.BorderStyle = BorderStyle.FixedSingle;
			panTop.Controls.Add(lblTitle);
			panTop.Location = new Point(258, 0);
			panTop.Name = "panTop";
			panTop.Size = new Size(664, 24);
			panTop.TabIndex = 4;
			lblTitle.AutoSize = true;
			lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			lblTitle.Location = new Point(12, 3);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(76, 16);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "Database";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(923, 546);
			Controls.Add(panTop);
			Controls.Add(panMain);
			Controls.Add(btnOK);
			Controls.Add(UltraExplorerBar1);
			Name = "frmDatabaseSetup";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Database Setup";
			((ISupportInitialize)UltraExplorerBar1).EndInit();
			panTop.ResumeLayout(false);
			panTop.PerformLayout();
			ResumeLayout(false);
		}

		public frmDatabaseSetup(LabelContainer lcContainer)
		{
			// The Load handler is wired before m_lcContainer is set. This works because Load only
			// fires when the form is shown, after the constructor has finished.
			Load += frmDatabaseSetupWizard_Load;
			InitializeComponent();
			m_lcContainer = lcContainer;
		}

		/// <summary>
		/// Hides every item, then re-shows Database and Records. Filter ends up hidden for every
		/// connection type. For example, ExcelSheet shows Database and Records, and MsSqlServer
		/// also shows SQL Statement.
		/// </summary>
		public void LoadLeftMenu()
		{
			foreach (UltraExplorerBarItem item in UltraExplorerBar1.Groups[0].Items)
			{
				item.Visible = false;
			}
			// The string indexer needs each key to exist; a failure propagates to the Load
			// handler's catch.
			UltraExplorerBar1.Groups[0].Items["Database"].Visible = true;
			UltraExplorerBar1.Groups[0].Items["Filter"].Visible = false;
			UltraExplorerBar1.Groups[0].Items["Records"].Visible = true;
			switch (m_lcContainer.LabelDatabase.ConnectionType)
			{
				case DatabaseConnectionType.Database:
					UltraExplorerBar1.Groups[0].Items["Filter"].Visible = false;
					break;
				case DatabaseConnectionType.MsSqlServer:
					UltraExplorerBar1.Groups[0].Items["SQL Statement"].Visible = true;
					break;
			}
		}

		private void frmDatabaseSetupWizard_Load(object sender, EventArgs e)
		{
			try
			{
				LoadLeftMenu();
				// Null arguments are fine because the group handler ignores both, so this simply
				// shows the connection page first.
				UltraExplorerBar1_GroupClick(null, null);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show(this, ex.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}

		private void UltraExplorerBar1_ItemClick(object sender, ItemEventArgs e)
		{
			try
			{
				Form page = null;
				panMain.Controls.Clear();
				// The panel is cleared and the title set before validation, so an early return
				// below leaves an empty page under the new title.
				lblTitle.Text = e.Item.Key;
				string key = e.Item.Key;
				// CompareString with false compares binary, so keys match case-sensitively; a key
				// that matches no branch leaves the panel empty.
				if (Operators.CompareString(key, "Database", false) == 0)
				{
					page = new frmDatabaseConnectionProperty(m_lcContainer);
				}
				else if (Operators.CompareString(key, "SQL Statement", false) == 0)
				{
					page = new frmDatabaseSQLStatement(m_lcContainer.LabelDatabase);
				}
				else if (Operators.CompareString(key, "Filter", false) == 0)
				{
					page = new frmDatabaseFilter(m_lcContainer);
				}
				else if (Operators.CompareString(key, "Records", false) == 0)
				{
					// A statement of only whitespace counts as missing, so Records cannot be
					// opened for SQL Server until SQL Statement has been filled in.
					if (m_lcContainer.LabelDatabase.ConnectionType == DatabaseConnectionType.MsSqlServer && Operators.CompareString(m_lcContainer.LabelDatabase.SQLStatement.Trim(), "", false) == 0)
					{
						MessageBox.Show(this, "Please specify SQL Statement", "Error");
						return;
					}
					page = new frmDatabaseRecords(m_lcContainer.LabelDatabase);
				}
				if (page != null)
				{
					// A Form must stop being top-level before it can be added to another control's
					// Controls collection, otherwise the add throws.
					page.TopLevel = false;
					panMain.Controls.Add(page);
					page.FormBorderStyle = FormBorderStyle.None;
					page.Dock = DockStyle.Fill;
					page.BringToFront();
					page.Show();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show(this, ex.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Ignores which group was clicked and always rebuilds the connection property page.
		/// </summary>
		private void UltraExplorerBar1_GroupClick(object sender, GroupEventArgs e)
		{
			try
			{
				panMain.Controls.Clear();
				frmDatabaseConnectionProperty page = new frmDatabaseConnectionProperty(m_lcContainer);
				page.TopLevel = false;
				panMain.Controls.Add(page);
				page.FormBorderStyle = FormBorderStyle.None;
				page.Dock = DockStyle.Fill;
				page.BringToFront();
				page.Show();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show(this, ex.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// The source is loaded for every connection type before branching. If this throws,
				// the error is shown and the dialog stays open.
				DataTable labelDataSource = LabelContainer.GetLabelDataSource(m_lcContainer.LabelDatabase);
				if (m_lcContainer.LabelDatabase.ConnectionType == DatabaseConnectionType.Database)
				{
					// Database connections close without touching Fields.
					DialogResult = DialogResult.OK;
				}
				else if (m_lcContainer.LabelDatabase.ConnectionType == DatabaseConnectionType.ExcelSheet)
				{
					// Fields is cleared first, so it ends up holding exactly the source's column
					// names in column order, with no leftovers from an earlier setup.
					m_lcContainer.LabelDatabase.Fields.Clear();
					// This manual enumerator with a dispose-if-possible finally is the expanded
					// form of a foreach over Columns.
					System.Collections.IEnumerator enumerator = null;
					try
					{
						enumerator = labelDataSource.Columns.GetEnumerator();
						while (enumerator.MoveNext())
						{
							DataColumn dataColumn = (DataColumn)enumerator.Current;
							string columnName = dataColumn.ColumnName;
							m_lcContainer.LabelDatabase.Fields.Add(columnName);
						}
					}
					finally
					{
						if (enumerator is IDisposable)
						{
							(enumerator as IDisposable).Dispose();
						}
					}
					DialogResult = DialogResult.OK;
				}
				else if (m_lcContainer.LabelDatabase.ConnectionType == DatabaseConnectionType.TextFile)
				{
					m_lcContainer.LabelDatabase.Fields.Clear();
					System.Collections.IEnumerator enumerator2 = null;
					try
					{
						enumerator2 = labelDataSource.Columns.GetEnumerator();
						while (enumerator2.MoveNext())
						{
							DataColumn dataColumn2 = (DataColumn)enumerator2.Current;
							string columnName2 = dataColumn2.ColumnName;
							m_lcContainer.LabelDatabase.Fields.Add(columnName2);
						}
					}
					finally
					{
						if (enumerator2 is IDisposable)
						{
							(enumerator2 as IDisposable).Dispose();
						}
					}
					DialogResult = DialogResult.OK;
				}
				else
				{
					// Any other connection type returns without setting DialogResult, so clicking
					// OK leaves the dialog open.
					if (m_lcContainer.LabelDatabase.ConnectionType != DatabaseConnectionType.MsSqlServer)
					{
						return;
					}
					// The empty-statement check runs after the data source has already been
					// loaded, so the load above happens even when this message then blocks
					// closing.
					if (Operators.CompareString(m_lcContainer.LabelDatabase.SQLStatement.Trim(), "", false) == 0)
					{
						MessageBox.Show(this, "Please specify SQL Statement", "Error");
						return;
					}
					m_lcContainer.LabelDatabase.Fields.Clear();
					System.Collections.IEnumerator enumerator3 = null;
					try
					{
						enumerator3 = labelDataSource.Columns.GetEnumerator();
						while (enumerator3.MoveNext())
						{
							DataColumn dataColumn3 = (DataColumn)enumerator3.Current;
							string columnName3 = dataColumn3.ColumnName;
							m_lcContainer.LabelDatabase.Fields.Add(columnName3);
						}
					}
					finally
					{
						if (enumerator3 is IDisposable)
						{
							(enumerator3 as IDisposable).Dispose();
						}
					}
					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show(this, ex.Message, "Error");
				ProjectData.ClearProjectError();
			}
		}
	}
}
