/*
 * Lets the user pick an import setting and pull voucher types, accounts, currencies or accounting
 * items from an external finance system into local ORG tables. The setting's FTYPE code chooses
 * which importer runs. Load must run first: it fills voucherSet, binds cmbJKFA to it, and sets
 * blLocal from the service's DataAccessMode answer. Changing the selection refreshes DBUser and
 * the button layout. Button handlers then dispatch on FTYPE to per-system methods or helper
 * objects (InspurPS, KINGDEE_CLOUD_IN, SAP), which get the same blLocal, DBUser and shared
 * LocalVoucher. Writes go to the "RCP" service as SQL statement lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheckTable
{
	public partial class frmDataImport : FormBase
	{
		private System.Windows.Forms.Button btnPZZ;

		private System.Windows.Forms.Button btnKM;

		private System.Windows.Forms.Label lblJKFA;

		private System.Windows.Forms.ComboBox cmbJKFA;

		private System.Windows.Forms.Button btnExit;

		private System.Windows.Forms.GroupBox grpSeparator;

		private System.Windows.Forms.Button btnHSXM;

		private System.Windows.Forms.Button btnCurrenty;

		/// <summary>
		/// Schema prefix for external finance tables: the selected setting's DBUSER with a trailing
		/// dot, or empty when DBUSER is blank. It is prepended directly to table names, as in
		/// ImportLCPZZ.
		/// </summary>
		public string DBUser
		{
			get;
			set;
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// True only when the service reported DataAccessMode "1". Importers then query the finance
		/// database through the local facade instead of the "Voucher" service.
		/// </summary>
		private bool blLocal = false;

		/// <summary>
		/// Last settings table returned by GetVoucherSet; it is also the combo's data source, and
		/// its columns decide whether DBUser can be read.
		/// </summary>
		private DataTable voucherSet = new DataTable();

		/// <summary>
		/// One LocalVoucher instance shared by this form's own queries and handed to every helper
		/// importer, so they all use the same local access path.
		/// </summary>
		private ERP.Facade.VoucherFacade.LocalVoucher local = new ERP.Facade.VoucherFacade.LocalVoucher();

		public frmDataImport()
		{
			this.InitializeComponent();
			this.btnKM.Click += new System.EventHandler(this.btnKM_Click);
			this.btnPZZ.Click += new System.EventHandler(this.btnPZZ_Click);
			this.Load += new System.EventHandler(this.frmDataImport_Load);
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			this.btnHSXM.Click += new System.EventHandler(this.btnHSXM_Click);
			this.btnCurrenty.Click += new System.EventHandler(this.btnCurrenty_Click);
			this.cmbJKFA.SelectedIndexChanged += new System.EventHandler(this.cmbJKFA_SelectedIndexChanged);
		}

		/// <summary>
		/// Runs on every selection change, including the ones triggered by rebinding the data
		/// source. A null SelectedValue, as with an empty list, leaves DBUser and the buttons
		/// unchanged. Example: DBUSER "FIN" gives DBUser "FIN.", and an empty DBUSER gives "".
		/// </summary>
		private void cmbJKFA_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.cmbJKFA.SelectedValue != null)
			{
				DataRowView dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				if (this.voucherSet != null && this.voucherSet.Columns.Contains("DBUSER"))
				{
					this.DBUser = (string.IsNullOrEmpty(dataRowView["DBUSER"].ToString()) ? string.Empty : (dataRowView["DBUSER"].ToString() + "."));
				}
				this.ControlButtonDisplay();
			}
		}

		/// <summary>
		/// Currency import acts only for FTYPE "2". Every other listed or unknown type falls
		/// through with no action and no message.
		/// </summary>
		private void btnCurrenty_Click(object sender, System.EventArgs e)
		{
			string fType = "";
			DataRowView dataRowView;
			if (this.cmbJKFA.SelectedValue != null)
			{
				dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				fType = dataRowView["FTYPE"].ToString();
			}
			else
			{
				return;
			}
			if (fType != null)
			{
				switch (fType)
				{
				case "1":
				case "3":
				case "4":
					break;
				case "2":
					this.ImportK3Currency(dataRowView);
					break;
				case "5":
				case "7":
				case "8":
				case "9":
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Gets the accounting-item list for the selected system by FTYPE and shows it in FrmHSXM
		/// for mapping. Afterwards it reloads the settings.
		/// </summary>
		private void btnHSXM_Click(object sender, System.EventArgs e)
		{
			DataTable dataTable = new DataTable();
			string fType = "";
			DataRowView dataRowView;
			if (this.cmbJKFA.SelectedValue != null)
			{
				dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				fType = dataRowView["FTYPE"].ToString();
			}
			else
			{
				return;
			}
			switch (fType)
			{
			case "10":
				dataTable = this.TTHSXMList(dataRowView);
				break;
			case "3":
				dataTable = this.UFHSXMList(dataRowView);
				break;
			case "1":
				dataTable = this.EASHSXMList(dataRowView);
				break;
			case "2":
				dataTable = this.K3HSXMList(dataRowView);
				break;
			case "4":
				dataTable = this.NCHSXMList(dataRowView);
				break;
			case "5":
				dataTable = this.JSPHSXMList(dataRowView);
				break;
			case "7":
				dataTable = this.BKHSXMList(dataRowView);
				break;
			case "8":
				dataTable = this.InspurGSHSXMList(dataRowView);
				break;
			case "9":
				dataTable = this.KISHSXMList(dataRowView);
				break;
			case "11":
				dataTable = this.InspurPSHSXMList(dataRowView);
				break;
			case "12":
			{
				// The Kingdee cloud helper is built per click with the form's service address and
				// link type. Unlike the import buttons, it gets no BlLocal, DBUser or LocalFacade
				// here.
				KINGDEE_CLOUD_IN kingdeeCloud = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
				dataTable = kingdeeCloud.HSXMList(dataRowView);
				break;
			}
			case "13":
				dataTable = this.HSXMList(dataRowView);
				break;
			case "14":
				dataTable = this.UFT3HSXMList(dataRowView);
				break;
			case "15":
				dataTable = this.UFT6HSXMList(dataRowView);
				break;
			case "16":
			{
				// Connection strings are uppercased before the test, so key names match in any
				// case. A string naming all five keys APPKEY, APPSECRET, FROMACCOUNT, TOACCOUNT
				// and URL takes the API path. Any other string, such as a plain database
				// connection, takes the database path.
				string connStr = dataRowView["ConnString"].ToString().ToUpper();
				if (connStr.ToUpper().Contains("APPKEY") && connStr.ToUpper().Contains("APPSECRET") && connStr.ToUpper().Contains("FROMACCOUNT") && connStr.ToUpper().Contains("TOACCOUNT") && connStr.ToUpper().Contains("URL"))
				{
					dataTable = this.U8PlusHSXMList(dataRowView);
				}
				else
				{
					dataTable = this.U8PlusDBHSXMList(dataRowView);
				}
				break;
			}
			// Unlisted types, such as "6", return before the dialog opens and before the settings
			// are reloaded.
			default:
				this.ShowMessage("此核算项目设置目前不支持此财务类型!");
				return;
			}
			// When the system-specific list is null or empty, the generic HSXMList result is shown
			// instead. The dialog therefore always gets a table from one of the two sources.
			if (dataTable == null || dataTable.Rows.Count == 0)
			{
				dataTable = this.HSXMList(dataRowView);
			}
			FrmHSXM frmHSXM = new FrmHSXM();
			frmHSXM.FacadeURL = this.facadeURL;
			frmHSXM.LinkType = this.linkType;
			frmHSXM.kdHsxm = dataTable;
			frmHSXM.kdSetting = dataRowView;
			frmHSXM.ShowDialog();
			frmHSXM.Dispose();
			// Reloading rebinds the combo, which resets its selection. Setting SelectedValue back
			// to the row's GUID reselects the same setting, and its SelectedIndexChanged refreshes
			// DBUser and the buttons.
			this.voucherSet = this.GetVoucherSet();
			this.cmbJKFA.SelectedValue = dataRowView["GUID"];
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmDataImport_Load(object sender, System.EventArgs e)
		{
			// A separate accessor from the one GetVoucherSet creates; this one is used only for
			// the access-mode query below.
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			this.voucherSet = this.GetVoucherSet();
			if (this.cmbJKFA.Items.Count > 0)
			{
				// Setting the index raises SelectedIndexChanged. Row 0 read below is the row this
				// index selects.
				this.cmbJKFA.SelectedIndex = 0;
				if (this.voucherSet != null && this.voucherSet.Columns.Contains("DBUSER"))
				{
					this.DBUser = (string.IsNullOrEmpty(this.voucherSet.Rows[0]["DBUSER"].ToString()) ? string.Empty : (this.voucherSet.Rows[0]["DBUSER"].ToString() + "."));
				}
			}
			// Any answer other than the string "1", including null or a non-string result, leaves
			// blLocal false.
			string accessMode = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
			if (accessMode == "1")
			{
				this.blLocal = true;
			}
			else
			{
				this.blLocal = false;
			}
			this.ControlButtonDisplay();
		}

		/// <summary>
		/// Fetches the import settings from the "Voucher" service and binds them to cmbJKFA, with
		/// NAME shown and GUID as the value. A service error is shown, but the method still goes on
		/// to inspect the result. A null or DBNull result returns an empty table and leaves the
		/// combo's existing binding as it was.
		/// </summary>
		public DataTable GetVoucherSet()
		{
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			DataTable result = new DataTable();
			object obj = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherSetting", "");
			if (netAccesser.HasError)
			{
				this.ShowMessage(netAccesser.Error.Message);
			}
			if (obj == null || obj == DBNull.Value)
			{
				return result;
			}
			result = (obj as DataTable);
			this.cmbJKFA.DisplayMember = "NAME";
			this.cmbJKFA.ValueMember = "GUID";
			this.cmbJKFA.DataSource = result;
			return result;
		}

		/// <summary>
		/// Adjusts the buttons to the selected FTYPE. For "12", both buttons show and btnKM is
		/// relabelled as basic-data import. For "13", btnPZZ is hidden and btnKM is relabelled the
		/// same way. Every other type restores the defaults, so switching away from 12 or 13 undoes
		/// their changes. With no selection, nothing changes.
		/// </summary>
		private void ControlButtonDisplay()
		{
			string fType = "";
			if (this.cmbJKFA.SelectedValue != null)
			{
				DataRowView dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				fType = dataRowView["FTYPE"].ToString();
			}
			else
			{
				return;
			}
			switch (fType)
			{
			case "12":
				this.btnPZZ.Visible = true;
				this.btnKM.Text = "基础数据导入";
				return;
			case "13":
				this.btnPZZ.Visible = false;
				this.btnKM.Text = "基础数据导入";
				return;
			}
			this.btnPZZ.Visible = true;
			this.btnKM.Text = "科目导入";
		}

		/// <summary>
		/// Imports voucher types for the selected system. FTYPE "6", "13" and unknown codes do
		/// nothing. Exceptions from any importer end up in the catch below.
		/// </summary>
		private void btnPZZ_Click(object sender, System.EventArgs e)
		{
			try
			{
				string fType = "";
				DataRowView dataRowView;
				if (this.cmbJKFA.SelectedValue != null)
				{
					dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
					fType = dataRowView["FTYPE"].ToString();
				}
				else
				{
					return;
				}
				if (fType != null)
				{
					switch (fType)
					{
					case "1":
						this.ImportEASPZZ(dataRowView);
						break;
					case "3":
						this.ImportUFPZZ(dataRowView);
						break;
					case "4":
						this.ImportNCPZZ(dataRowView);
						break;
					case "2":
						this.ImportK3PZZ(dataRowView);
						break;
					case "5":
						this.ImportJSPPZZ(dataRowView);
						break;
					case "7":
						this.ImportBKPZZ(dataRowView);
						break;
					case "8":
						this.ImportLCPZZ(dataRowView);
						break;
					case "9":
						this.ImportKISPZZ(dataRowView);
						break;
					case "10":
						this.ImportTTPZZ(dataRowView);
						break;
					case "11":
					{
						// Each helper is given the form's access mode, schema prefix and shared
						// facade before its import call, so it reads from the same source as the
						// built-in importers.
						InspurPS inspurPS = new InspurPS(this.facadeURL, this.linkType);
						inspurPS.BlLocal = this.blLocal;
						inspurPS.DBUser = this.DBUser;
						inspurPS.LocalFacade = this.local;
						inspurPS.ImportPZZ(dataRowView);
						break;
					}
					case "12":
					{
						KINGDEE_CLOUD_IN kingdeeCloud = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
						kingdeeCloud.BlLocal = this.blLocal;
						kingdeeCloud.DBUser = this.DBUser;
						kingdeeCloud.LocalFacade = this.local;
						kingdeeCloud.ImportPZZ(dataRowView);
						break;
					}
					case "14":
						this.ImportUFT3PZZ(dataRowView);
						break;
					case "15":
						this.ImportUFT6PZZ(dataRowView);
						break;
					case "16":
					{
						string connStr = dataRowView["ConnString"].ToString().ToUpper();
						if (connStr.ToUpper().Contains("APPKEY") && connStr.ToUpper().Contains("APPSECRET") && connStr.ToUpper().Contains("FROMACCOUNT") && connStr.ToUpper().Contains("TOACCOUNT") && connStr.ToUpper().Contains("URL"))
						{
							this.ImportU8PlusPZZ(dataRowView);
						}
						else
						{
							this.ImportU8PlusDBPZZ(dataRowView);
						}
						break;
					}
					}
				}
			}
			catch (System.Exception ex)
			{
				this.ShowMessage(ex.Message);
				// Resets the cursor because importers such as ImportLCPZZ set a wait cursor and
				// skip their own reset when they throw.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Imports accounts or, for FTYPE "13", SAP basic data. Most types first ask the user to
		/// confirm that accounting-item mapping is done. Types "1", "8", "11", "12" and "13" skip
		/// that question. The class-code rebuild below runs after any branch, even when the user
		/// cancels or the type is unknown.
		/// </summary>
		private void btnKM_Click(object sender, System.EventArgs e)
		{
			try
			{
				string fType = "";
				this.Cursor = Cursors.WaitCursor;
				DataRowView dataRowView;
				if (this.cmbJKFA.SelectedValue != null)
				{
					dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
					fType = dataRowView["FTYPE"].ToString();
				}
				else
				{
					this.Cursor = Cursors.Default;
					return;
				}
				if (fType != null)
				{
					switch (fType)
					{
					case "10":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportTTAccount(dataRowView);
						}
						break;
					case "3":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportUFAccount(dataRowView);
						}
						break;
					case "4":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportNCAccount(dataRowView);
						}
						break;
					case "1":
						this.ImportEASAccount(dataRowView);
						break;
					case "2":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportK3Account(dataRowView);
						}
						break;
					case "5":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportJSPAccount(dataRowView);
						}
						break;
					case "7":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportBKAccount(dataRowView);
						}
						break;
					case "8":
						this.ImportLCAccount(dataRowView);
						break;
					case "9":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportKISAccount(dataRowView);
						}
						break;
					case "11":
					{
						InspurPS inspurPS = new InspurPS(this.facadeURL, this.linkType);
						inspurPS.BlLocal = this.blLocal;
						inspurPS.DBUser = this.DBUser;
						inspurPS.LocalFacade = this.local;
						inspurPS.ImportAccount(dataRowView);
						break;
					}
					case "12":
					{
						KINGDEE_CLOUD_IN kingdeeCloud = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
						kingdeeCloud.BlLocal = this.blLocal;
						kingdeeCloud.DBUser = this.DBUser;
						kingdeeCloud.LocalFacade = this.local;
						kingdeeCloud.ImportAccount(dataRowView);
						break;
					}
					case "13":
					{
						SAP sap = new SAP(this.facadeURL, this.linkType);
						sap.BlLocal = this.blLocal;
						sap.DBUser = this.DBUser;
						sap.LocalFacade = this.local;
						sap.ImportBasicData(dataRowView);
						break;
					}
					case "14":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportT3Account(dataRowView);
						}
						break;
					case "15":
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportT6Account(dataRowView);
						}
						break;
					case "16":
					{
						string connStr = dataRowView["ConnString"].ToString().ToUpper();
						if (this.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							if (connStr.ToUpper().Contains("APPKEY") && connStr.ToUpper().Contains("APPSECRET") && connStr.ToUpper().Contains("FROMACCOUNT") && connStr.ToUpper().Contains("TOACCOUNT") && connStr.ToUpper().Contains("URL"))
							{
								this.ImportU8PlusAccount(dataRowView);
							}
							else
							{
								this.ImportU8PlusDBAccount(dataRowView);
							}
						}
						break;
					}
					}
				}
				// Failures of this follow-up update are discarded without a message, so they
				// cannot hide the import result already shown.
				try
				{
					// Rebuilds CLASSCODE and CLASSNAME for this org's accounts by joining the
					// non-empty slots 1–10 with commas. An empty first slot becomes a '*'
					// placeholder, which the REPLACE calls strip. Example: slots empty,'A','B'
					// give '*,A,B', then 'A,B'. Slots 'X',empty,'B' give 'X,B'. All-empty slots
					// give '*', then ''. The org GUID is quote-doubled before it is embedded in
					// the SQL.
					string sqlstr = "UPDATE dbo.Account_ORG\r\n                                    SET CLASSCODE = REPLACE(REPLACE(CASE WHEN ISNULL(CLASSCODE1, '') <> '' THEN CLASSCODE1 ELSE '*'\r\n                                    END + CASE WHEN ISNULL(CLASSCODE2, '') <> '' THEN ',' + CLASSCODE2 ELSE '' END + CASE WHEN ISNULL(CLASSCODE3, '') <> '' THEN ',' + CLASSCODE3 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE4, '') <> '' THEN ',' + CLASSCODE4 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE5, '') <> '' THEN ',' + CLASSCODE5 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE6, '') <> '' THEN ',' + CLASSCODE6 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE7, '') <> '' THEN ',' + CLASSCODE7 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE8, '') <> '' THEN ',' + CLASSCODE8 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE9, '') <> '' THEN ',' + CLASSCODE9 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSCODE10, '') <> '' THEN ',' + CLASSCODE10 ELSE ''\r\n                                    END, '*,', ''), '*', ''), CLASSNAME = REPLACE(REPLACE(CASE WHEN ISNULL(CLASSNAME1, '') <> '' THEN CLASSNAME1 ELSE '*'\r\n                                    END + CASE WHEN ISNULL(CLASSNAME2, '') <> '' THEN ',' + CLASSNAME2 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME3, '') <> '' THEN ',' + CLASSNAME3 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME4, '') <> '' THEN ',' + CLASSNAME4 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME5, '') <> '' THEN ',' + CLASSNAME5 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME6, '') <> '' THEN ',' + CLASSNAME6 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME7, '') <> '' THEN ',' + CLASSNAME7 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME8, '') <> '' THEN ',' + CLASSNAME8 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME9, '') <> '' THEN ',' + CLASSNAME9 ELSE ''\r\n                                    END + CASE WHEN ISNULL(CLASSNAME10, '') <> '' THEN ',' + CLASSNAME10 ELSE ''\r\n                                    END, '*,', ''), '*', '')\r\n                                    WHERE ORGGuid = '" + dataRowView["GUID"].ToString().Replace("'", "''") + "'";
					Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
					netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQL", sqlstr);
				}
				catch
				{
				}
			}
			catch (System.Exception ex)
			{
				this.ShowMessage(ex.Message);
			}
			// Reached on success, cancel and handled error alike, so the wait cursor set above is
			// always cleared here. The early return above clears it itself.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Reads the org's current voucher-type codes from VOUCHERTYPE_ORG and passes them to
		/// frmEASPZZ as PZZList. When the dialog returns OK, it replaces the org's rows with one
		/// row per code in arrayList. A null query result throws inside the try and is shown as a
		/// message.
		/// </summary>
		private void ImportEASPZZ(DataRowView drv)
		{
			try
			{
				Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
				string orgGuid = drv["Guid"].ToString();
				string connStr = drv["ConnString"].ToString();
				string sql = "SELECT CODE,NAME FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + orgGuid.Replace("'", "''") + "'";
				DataTable dataTable = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataTable", sql) as DataTable;
				ArrayList arrayList = new ArrayList();
				foreach (DataRow dataRow in dataTable.Rows)
				{
					arrayList.Add(dataRow["CODE"].ToString());
				}
				frmEASPZZ frmEASPZZ = new frmEASPZZ();
				frmEASPZZ.PZZList = arrayList;
				if (frmEASPZZ.ShowDialog() == DialogResult.OK)
				{
					ArrayList arrayList2 = new ArrayList();
					// The DELETE is first in the list, so the org's old rows are cleared before
					// the inserts in the same ExecSQLList call.
					arrayList2.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
					sql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
					sql += " values (";
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 0; i < arrayList.Count; i++)
					{
						// The code is quote-doubled once and used for all three of GUID, CODE and
						// NAME. For example, code "01" inserts ('org','01','01','01').
						string code = arrayList[i].ToString().Replace("'", "''");
						stringBuilder = new StringBuilder();
						stringBuilder.Append("'" + code + "'");
						stringBuilder.Append(",'" + code + "'");
						stringBuilder.Append(",'" + code + "'");
						arrayList2.Add(sql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + stringBuilder.ToString() + ")");
					}
					// The service's result is converted to text. An empty string counts as
					// success; any other text is shown to the user as the error.
					string result = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arrayList2).ToString();
					if (result.Length == 0)
					{
						this.ShowMessage("导入成功!");
					}
					else
					{
						this.ShowMessage(result);
					}
				}
				// Disposed whether or not the user confirmed. It is skipped only when an exception
				// jumps to the catch.
				frmEASPZZ.Dispose();
			}
			catch (System.Exception ex)
			{
				this.ShowMessage(ex.Message);
			}
		}

		/// <summary>
		/// Imports voucher types from a yearly table whose name depends on the finance system's
		/// current year. It queries that table through the local facade or the "Voucher" service,
		/// per blLocal, then replaces the org's VOUCHERTYPE_org rows with the result. The wait
		/// cursor it sets is cleared at the end only on the normal path; an exception propagates to
		/// btnPZZ_Click, which resets it.
		/// </summary>
		private void ImportLCPZZ(DataRowView drv)
		{
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			this.Cursor = Cursors.WaitCursor;
			string orgCode = drv["OrgCode"].ToString();
			string connStr = drv["ConnString"].ToString();
			string sql = "";
			// The null-default function is chosen by the operator's database type: NVL for Oracle,
			// ISNULL for anything else.
			if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
			{
				sql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
			}
			else
			{
				sql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
			}
			object objYear = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", sql);
			// A missing year becomes "0", so the table name still forms and the query targets
			// ZWPZLX0 under the prefix.
			if (objYear == null || objYear == DBNull.Value)
			{
				objYear = "0";
			}
			// The table name is DBUser + "ZWPZLX" + year. For example, prefix "FIN." and year "0"
			// give FIN.ZWPZLX0. Rows are filtered by the setting's OrgCode and ordered by type
			// number. Only OrgCode is quote-doubled; the prefix and year are concatenated as they
			// are.
			sql = "SELECT ZWPZLX_LXBH GUID,ZWPZLX_LXBH CODE,ZWPZLX_LXMC NAME,ZWPZLX_PZZ FROM " + this.DBUser + "ZWPZLX" + objYear + " WHERE ZWPZLX_DWBH='" + orgCode.Replace("'", "''") + "' ORDER BY ZWPZLX_LXBH";
			Hashtable hashtable = new Hashtable();
			// ConnStr and QueryInfo are the two keys GetCWTableInfo receives on both the local and
			// the service path.
			hashtable["ConnStr"] = connStr;
			hashtable["QueryInfo"] = sql;
			DataTable dataTable = new DataTable();
			if (this.blLocal)
			{
				dataTable = this.local.GetCWTableInfo(hashtable);
			}
			else
			{
				dataTable = (netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", hashtable) as DataTable);
			}
			// The error flag is checked on netAccesser. In the local path, that object was last
			// used for the year query, not for GetCWTableInfo.
			if (netAccesser.HasError)
			{
				System.Windows.Forms.MessageBox.Show(netAccesser.Error.Message);
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				arrayList.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
				sql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
				sql += " values (";
				StringBuilder stringBuilder = new StringBuilder();
				// Each source row becomes one insert. Its type number supplies the GUID,
				// ZWPZLX_PZZ supplies the CODE, and the type name supplies the NAME, all
				// quote-doubled.
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					stringBuilder = new StringBuilder();
					stringBuilder.Append("'" + dataTable.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
					stringBuilder.Append(",'" + dataTable.Rows[i]["ZWPZLX_PZZ"].ToString().Replace("'", "''") + "'");
					stringBuilder.Append(",'" + dataTable.Rows[i]["NAME"].ToString().Replace("'", "''") + "'");
					arrayList.Add(sql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + stringBuilder.ToString() + ")");
				}
				// Same convention as the EAS import: the DELETE runs first, and an empty result
				// string means success.
				string result = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arrayList).ToString();
				if (result.Length == 0)
				{
					this.ShowMessage("导入成功!");
				}
				else
				{
					this.ShowMessage(result);
				}
			}
			this.Cursor = Cursors.Default;
		}
	}
}
