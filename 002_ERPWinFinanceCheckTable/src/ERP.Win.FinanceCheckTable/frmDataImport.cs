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

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.ComboBox cmbJKFA;

		private System.Windows.Forms.Button btnExit;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Button btnHSXM;

		private System.Windows.Forms.Button btnCurrenty;

		public string DBUser
		{
			get;
			set;
		}

		private System.ComponentModel.IContainer components = null;

		private bool blLocal = false;

		private DataTable voucherSet = new DataTable();

		private ERP.Facade.VoucherFacade.LocalVoucher local = new ERP.Facade.VoucherFacade.LocalVoucher();

		public frmDataImport()
		{
			this.InitializeComponent();
			this.btnKM.Click += new System.EventHandler(this.btnKM_Click);
			this.btnPZZ.Click += new System.EventHandler(this.btnPZZ_Click);
			base.Load += new System.EventHandler(this.frmLCImport_Load);
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			this.btnHSXM.Click += new System.EventHandler(this.btnHSXM_Click);
			this.btnCurrenty.Click += new System.EventHandler(this.btnCurrenty_Click);
			this.cmbJKFA.SelectedIndexChanged += new System.EventHandler(this.cmbJKFA_SelectedIndexChanged);
		}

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

		private void btnCurrenty_Click(object sender, System.EventArgs e)
		{
			string text = "";
			DataRowView dataRowView;
			if (this.cmbJKFA.SelectedValue != null)
			{
				dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				text = dataRowView["FTYPE"].ToString();
			}
			else
			{
				text = "";
				return;
			}
			string text2 = text;
			if (text2 != null)
			{
				switch (text2)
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

		private void btnHSXM_Click(object sender, System.EventArgs e)
		{
			DataTable dataTable = new DataTable();
			string text = "";
			DataRowView dataRowView;
			if (this.cmbJKFA.SelectedValue != null)
			{
				dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				text = dataRowView["FTYPE"].ToString();
			}
			else
			{
				text = "";
				return;
			}
			string text2 = text;
			switch (text2)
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
				KINGDEE_CLOUD_IN kINGDEE_CLOUD_IN = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
				dataTable = kINGDEE_CLOUD_IN.HSXMList(dataRowView);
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
				string text3 = dataRowView["ConnString"].ToString().ToUpper();
				if (text3.ToUpper().Contains("APPKEY") && text3.ToUpper().Contains("APPSECRET") && text3.ToUpper().Contains("FROMACCOUNT") && text3.ToUpper().Contains("TOACCOUNT") && text3.ToUpper().Contains("URL"))
				{
					dataTable = this.U8PlusHSXMList(dataRowView);
				}
				else
				{
					dataTable = this.U8PlusDBHSXMList(dataRowView);
				}
				break;
			}
			default:
				base.ShowMessage("此核算项目设置目前不支持此财务类型!");
				return;
			}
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
			this.voucherSet = this.GetVoucherSet();
			this.cmbJKFA.SelectedValue = dataRowView["GUID"];
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}

		private void frmLCImport_Load(object sender, System.EventArgs e)
		{
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			this.voucherSet = this.GetVoucherSet();
			if (this.cmbJKFA.Items.Count > 0)
			{
				this.cmbJKFA.SelectedIndex = 0;
				if (this.voucherSet != null && this.voucherSet.Columns.Contains("DBUSER"))
				{
					this.DBUser = (string.IsNullOrEmpty(this.voucherSet.Rows[0]["DBUSER"].ToString()) ? string.Empty : (this.voucherSet.Rows[0]["DBUSER"].ToString() + "."));
				}
			}
			string text = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
			if (text == "1")
			{
				this.blLocal = true;
			}
			else
			{
				this.blLocal = false;
			}
			this.ControlButtonDisplay();
		}

		public DataTable GetVoucherSet()
		{
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			DataTable result = new DataTable();
			object obj = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherSetting", "");
			if (netAccesser.HasError)
			{
				base.ShowMessage(netAccesser.Error.Message);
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

		private void ControlButtonDisplay()
		{
			string text = "";
			if (this.cmbJKFA.SelectedValue != null)
			{
				DataRowView dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
				text = dataRowView["FTYPE"].ToString();
			}
			else
			{
				text = "";
				return;
			}
			string text2 = text;
			switch (text2)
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

		private void btnPZZ_Click(object sender, System.EventArgs e)
		{
			try
			{
				string text = "";
				DataRowView dataRowView;
				if (this.cmbJKFA.SelectedValue != null)
				{
					dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
					text = dataRowView["FTYPE"].ToString();
				}
				else
				{
					text = "";
					return;
				}
				string text2 = text;
				if (text2 != null)
				{
					switch (text2)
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
						InspurPS inspurPS = new InspurPS(this.facadeURL, this.linkType);
						inspurPS.BlLocal = this.blLocal;
						inspurPS.DBUser = this.DBUser;
						inspurPS.LocalFacade = this.local;
						inspurPS.ImportPZZ(dataRowView);
						break;
					}
					case "12":
					{
						KINGDEE_CLOUD_IN kINGDEE_CLOUD_IN = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
						kINGDEE_CLOUD_IN.BlLocal = this.blLocal;
						kINGDEE_CLOUD_IN.DBUser = this.DBUser;
						kINGDEE_CLOUD_IN.LocalFacade = this.local;
						kINGDEE_CLOUD_IN.ImportPZZ(dataRowView);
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
						string text3 = dataRowView["ConnString"].ToString().ToUpper();
						if (text3.ToUpper().Contains("APPKEY") && text3.ToUpper().Contains("APPSECRET") && text3.ToUpper().Contains("FROMACCOUNT") && text3.ToUpper().Contains("TOACCOUNT") && text3.ToUpper().Contains("URL"))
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
				base.ShowMessage(ex.Message);
				this.Cursor = Cursors.Default;
			}
		}

		private void btnKM_Click(object sender, System.EventArgs e)
		{
			try
			{
				string text = "";
				this.Cursor = Cursors.WaitCursor;
				DataRowView dataRowView;
				if (this.cmbJKFA.SelectedValue != null)
				{
					dataRowView = this.cmbJKFA.SelectedItem as DataRowView;
					text = dataRowView["FTYPE"].ToString();
				}
				else
				{
					this.Cursor = Cursors.Default;
					return;
				}
				string text2 = text;
				if (text2 != null)
				{
					switch (text2)
					{
					case "10":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportTTAccount(dataRowView);
						}
						break;
					case "3":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportUFAccount(dataRowView);
						}
						break;
					case "4":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportNCAccount(dataRowView);
						}
						break;
					case "1":
						this.ImportEASAccount(dataRowView);
						break;
					case "2":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportK3Account(dataRowView);
						}
						break;
					case "5":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportJSPAccount(dataRowView);
						}
						break;
					case "7":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportBKAccount(dataRowView);
						}
						break;
					case "8":
						this.ImportLCAccount(dataRowView);
						break;
					case "9":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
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
						KINGDEE_CLOUD_IN kINGDEE_CLOUD_IN = new KINGDEE_CLOUD_IN(this.facadeURL, this.linkType);
						kINGDEE_CLOUD_IN.BlLocal = this.blLocal;
						kINGDEE_CLOUD_IN.DBUser = this.DBUser;
						kINGDEE_CLOUD_IN.LocalFacade = this.local;
						kINGDEE_CLOUD_IN.ImportAccount(dataRowView);
						break;
					}
					case "13":
					{
						SAP sAP = new SAP(this.facadeURL, this.linkType);
						sAP.BlLocal = this.blLocal;
						sAP.DBUser = this.DBUser;
						sAP.LocalFacade = this.local;
						sAP.ImportBasicData(dataRowView);
						break;
					}
					case "14":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportT3Account(dataRowView);
						}
						break;
					case "15":
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							this.ImportT6Account(dataRowView);
						}
						break;
					case "16":
					{
						string text3 = dataRowView["ConnString"].ToString().ToUpper();
						if (base.ShowMessage("科目导入前，请先确认已经做好核算项目对应,继续导入科目吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
						{
							if (text3.ToUpper().Contains("APPKEY") && text3.ToUpper().Contains("APPSECRET") && text3.ToUpper().Contains("FROMACCOUNT") && text3.ToUpper().Contains("TOACCOUNT") && text3.ToUpper().Contains("URL"))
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
				try
				{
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
				base.ShowMessage(ex.Message);
			}
			this.Cursor = Cursors.Default;
		}

		private void ImportEASPZZ(DataRowView drv)
		{
			try
			{
				Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
				string text = "";
				text = drv["Guid"].ToString();
				string text2 = drv["ConnString"].ToString();
				string text3 = "SELECT CODE,NAME FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + text.Replace("'", "''") + "'";
				DataTable dataTable = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataTable", text3) as DataTable;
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
					arrayList2.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
					text3 = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
					text3 += " values (";
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 0; i < arrayList.Count; i++)
					{
						string code = arrayList[i].ToString().Replace("'", "''");
						stringBuilder = new StringBuilder();
						stringBuilder.Append("'" + code + "'");
						stringBuilder.Append(",'" + code + "'");
						stringBuilder.Append(",'" + code + "'");
						arrayList2.Add(text3 + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + stringBuilder.ToString() + ")");
					}
					string text4 = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arrayList2).ToString();
					if (text4.Length == 0)
					{
						base.ShowMessage("导入成功!");
					}
					else
					{
						base.ShowMessage(text4);
					}
				}
				frmEASPZZ.Dispose();
			}
			catch (System.Exception ex)
			{
				base.ShowMessage(ex.Message);
			}
		}

		private void ImportLCPZZ(DataRowView drv)
		{
			Romens.RCP.NET.NetAccesser netAccesser = new Romens.RCP.NET.NetAccesser(this.facadeURL, this.linkType);
			this.Cursor = Cursors.WaitCursor;
			string text = "";
			text = drv["OrgCode"].ToString();
			string text2 = drv["ConnString"].ToString();
			string text3 = "";
			if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
			{
				text3 = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
			}
			else
			{
				text3 = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
			}
			object obj = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", text3);
			if (obj == null || obj == DBNull.Value)
			{
				obj = "0";
			}
			text3 = string.Concat(new string[]
			{
				"SELECT ZWPZLX_LXBH GUID,ZWPZLX_LXBH CODE,ZWPZLX_LXMC NAME,ZWPZLX_PZZ FROM ",
				this.DBUser,
				"ZWPZLX",
				(obj != null) ? obj.ToString() : null,
				" WHERE ZWPZLX_DWBH='",
				text.Replace("'", "''"),
				"' ORDER BY ZWPZLX_LXBH"
			});
			Hashtable hashtable = new Hashtable();
			hashtable["ConnStr"] = text2;
			hashtable["QueryInfo"] = text3;
			DataTable dataTable = new DataTable();
			if (this.blLocal)
			{
				dataTable = this.local.GetCWTableInfo(hashtable);
			}
			else
			{
				dataTable = (netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", hashtable) as DataTable);
			}
			if (netAccesser.HasError)
			{
				System.Windows.Forms.MessageBox.Show(netAccesser.Error.Message);
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				arrayList.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
				text3 = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
				text3 += " values (";
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					stringBuilder = new StringBuilder();
					stringBuilder.Append("'" + dataTable.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
					stringBuilder.Append(",'" + dataTable.Rows[i]["ZWPZLX_PZZ"].ToString().Replace("'", "''") + "'");
					stringBuilder.Append(",'" + dataTable.Rows[i]["NAME"].ToString().Replace("'", "''") + "'");
					arrayList.Add(text3 + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + stringBuilder.ToString() + ")");
				}
				string text4 = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arrayList).ToString();
				if (text4.Length == 0)
				{
					base.ShowMessage("导入成功!");
				}
				else
				{
					base.ShowMessage(text4);
				}
			}
			this.Cursor = Cursors.Default;
		}
	}
}
