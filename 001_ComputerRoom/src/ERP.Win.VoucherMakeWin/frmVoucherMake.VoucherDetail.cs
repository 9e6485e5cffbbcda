/*
 * Builds the voucher detail entries for one voucher template row by running an aggregate SQL query
 * over a staging table and passing the grouped sums to an entry builder. The method first wraps
 * the amount, foreign-amount and quantity expressions in the database's null-to-zero function and
 * clears the eleven AuxItem objects. It then loads the template's item rows; the rows found decide
 * whether CreateObjSelect fills the form-level strSelect and strGroupBy fields. From these,
 * strManyGroupBy, optional currency, rate and unit columns, and an optional per-row account
 * column, it assembles one GROUP BY query against tmpTable or tmpTableMX. It sends that query
 * through objSystem.DoPostBack and, when a per-row account number was prefixed, turns each account
 * code into a GUID. The result goes to one of the CreateBillSumInfo variants, or to
 * CreateVoucherDetailInfo when there is nothing to group. The running debit, credit and foreign
 * totals are passed by ref all the way down to those builders.
 */
using System;
using System.Collections;
using System.Data;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmVoucherMake : Romens.Common.Win.FormBase
    {
		/// <summary>
		/// strText, strForText and strQuantityText are SQL column expressions, not values, and they
		/// are pasted into SELECT lists. fieldName and fieldValue, when fieldName is non-empty, add
		/// one equality filter on the staging table. intEntryID, arySQL and the debit, credit and
		/// foreign totals are only passed by ref to whichever builder runs, so any change to them
		/// comes from that builder.
		/// </summary>
		private void CreateVoucherDetail(DataRow dtVchTempRow, bool blBillBody, string strQuantityText, string strText, string strForText, string fieldName, string fieldValue, bool hasNextAccount, bool IsMultiItem, string strAccountGuid, string strAccountNumber, string orgExp, double dblSumJe, double dblSL, double dblPrice, ref int intEntryID, bool blDC, ref ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, string strBillSettle, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
		{
			// An empty foreign-amount expression falls back to the base amount expression, so
			// ForHz and Hz then sum the same column.
			if (strForText.Length == 0)
			{
				strForText = strText;
			}
			// The database type is compared in upper case, so "oracle" and "Oracle" both choose
			// NVL; every other type uses IsNull. For example, an expression Amt becomes
			// "NVL(Amt,0)" on Oracle and "IsNull(Amt,0)" otherwise, so a NULL row adds 0 to SUM.
			string isNull = this.dataCenterType.ToUpper() == "ORACLE" ? "NVL(" : "IsNull(";
			strText = isNull + strText + ",0)";
			strForText = isNull + strForText + ",0)";
			// An empty quantity expression stays empty instead of becoming "IsNull(,0)". Every
			// later branch tests its length to decide whether to add the SlHz column.
			strQuantityText = strQuantityText.Length > 0 ? isNull + strQuantityText + ",0)" : "";
			// A null fieldValue is treated as empty, and each single quote is doubled because the
			// value sits inside a quoted SQL literal; a'b becomes a''b. The raw fieldValue, not
			// this copy, is what the builders receive.
			string sqlFieldValue = (fieldValue ?? string.Empty).Replace("'", "''");
			// The raw, unescaped account GUID is kept for the builder calls. The escaped
			// strAccountGuid is used only inside SQL text.
			string accountGuid = strAccountGuid;
			if (strAccountGuid != null)
			{
				// Null stays null. Both account strings are escaped the same way, so the later
				// strAccountGuid != strAccountNumber test gives the same answer it would on the
				// raw values.
				strAccountGuid = strAccountGuid.Replace("'", "''");
			}
			if (strAccountNumber != null)
			{
				strAccountNumber = strAccountNumber.Replace("'", "''");
			}
			// Both DataSets are replaced by the DoPostBack results before use; these instances
			// only give the variables a starting value.
			DataSet dsItem = new DataSet();
			DataSet dsBillSum = new DataSet();
			bool blAllFixed = false;
			// Every AuxItem has its Item, FixedField, AisID and AisName reset on every call, so
			// nothing set while building a previous template row is carried into this one.
			this.AuxItem1.Item = 0;
			this.AuxItem2.Item = 0;
			this.AuxItem3.Item = 0;
			this.AuxItem4.Item = 0;
			this.AuxItem5.Item = 0;
			this.AuxItem6.Item = 0;
			this.AuxItem7.Item = 0;
			this.AuxItem8.Item = 0;
			this.AuxItem9.Item = 0;
			this.AuxItem10.Item = 0;
			this.AuxItem11.Item = 0;
			this.AuxItem1.FixedField = "";
			this.AuxItem2.FixedField = "";
			this.AuxItem3.FixedField = "";
			this.AuxItem4.FixedField = "";
			this.AuxItem5.FixedField = "";
			this.AuxItem6.FixedField = "";
			this.AuxItem7.FixedField = "";
			this.AuxItem8.FixedField = "";
			this.AuxItem9.FixedField = "";
			this.AuxItem10.FixedField = "";
			this.AuxItem11.FixedField = "";
			// AisID is reset to the string "-1", not to an empty string.
			this.AuxItem1.AisID = "-1";
			this.AuxItem2.AisID = "-1";
			this.AuxItem3.AisID = "-1";
			this.AuxItem4.AisID = "-1";
			this.AuxItem5.AisID = "-1";
			this.AuxItem6.AisID = "-1";
			this.AuxItem7.AisID = "-1";
			this.AuxItem8.AisID = "-1";
			this.AuxItem9.AisID = "-1";
			this.AuxItem10.AisID = "-1";
			this.AuxItem11.AisID = "-1";
			this.AuxItem1.AisName = "";
			this.AuxItem2.AisName = "";
			this.AuxItem3.AisName = "";
			this.AuxItem4.AisName = "";
			this.AuxItem5.AisName = "";
			this.AuxItem6.AisName = "";
			this.AuxItem7.AisName = "";
			this.AuxItem8.AisName = "";
			this.AuxItem9.AisName = "";
			this.AuxItem10.AisName = "";
			this.AuxItem11.AisName = "";
			// Template item rows are fetched through the "RCP" channel for the current voucher
			// mode and this template row's FEntryID. Whether any rows come back picks between the
			// two main branches below.
			string strSQL = "Select * From V_VchTemplateItem Where FID='" + this.voucherModeType + "' And FEntryID='" + dtVchTempRow["FEntryID"].ToString() + "'";
			dsItem = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataSet", strSQL) as DataSet;
			// This default is replaced by CreateObjSelect's result when items exist; the no-item
			// branch never reads it.
			blAllFixed = true;
			// strSelect and strGroupBy are form fields shared with CreateObjSelect and reused by
			// later calls. Clearing them here keeps one template row's columns out of the next
			// row's query.
			this.strSelect = "";
			this.strGroupBy = "";
			// strField gathers optional extra grouping columns as a comma list. For example, with
			// the currency and unit flags set to "1" and the rate flag not set, it becomes
			// "币别,计量单位". Each flag must equal the string "1" exactly.
			string strField = "";
			// Detail-table flags (the MX ones) are used when building from the bill body, and
			// header-table flags otherwise, matching the choice of tmpTableMX or tmpTable in the
			// FROM clause.
			if (blBillBody)
			{
				if (this.bbTableMX == "1")
				{
					strField += strField.Length == 0 ? "币别" : ",币别";
				}
				if (this.hlTableMX == "1")
				{
					strField += strField.Length == 0 ? "汇率" : ",汇率";
				}
				if (this.jldwTableMX == "1")
				{
					strField += strField.Length == 0 ? "计量单位" : ",计量单位";
				}
			}
			else
			{
				if (this.bbTable == "1")
				{
					strField += strField.Length == 0 ? "币别" : ",币别";
				}
				if (this.hlTable == "1")
				{
					strField += strField.Length == 0 ? "汇率" : ",汇率";
				}
				if (this.jldwTable == "1")
				{
					strField += strField.Length == 0 ? "计量单位" : ",计量单位";
				}
			}
			if (dsItem.Tables[0].Rows.Count > 0)
			{
				// CreateObjSelect receives the template item rows and its return value decides
				// which of the two query families below is used. After it runs, strSelect and
				// strGroupBy are read as the select list and the group list.
				blAllFixed = this.CreateObjSelect(dsItem.Tables[0]);
				// strManyGroupBy is appended to both lists once. Both sides are padded with commas
				// so only a whole entry counts: with strGroupBy "A,B" and strManyGroupBy "B",
				// ",A,B," contains ",B," and nothing is added, while "AB" would not match.
				if (this.strManyGroupBy.Length > 0)
				{
					if (this.strGroupBy.Length == 0)
					{
						this.strGroupBy = this.strManyGroupBy;
					}
					else if (!("," + this.strGroupBy + ",").Contains("," + this.strManyGroupBy + ","))
					{
						this.strGroupBy = this.strGroupBy + "," + this.strManyGroupBy;
					}
					if (this.strSelect.Length == 0)
					{
						this.strSelect = this.strManyGroupBy;
					}
					else if (!("," + this.strSelect + ",").Contains("," + this.strManyGroupBy + ","))
					{
						this.strSelect = this.strSelect + "," + this.strManyGroupBy;
					}
				}
				if (blAllFixed)
				{
					// strSlHz stays empty without a quantity expression, so the query then returns
					// no SlHz column.
					string strSlHz = "";
					if (this.strManyGroupBy.Length > 0)
					{
						if (strQuantityText.Length > 0)
						{
							strSlHz = ",SUM(" + strQuantityText + ") As SlHz";
						}
						// The per-row account column is named 科目编码 followed by FENTRYID; FENTRYID
						// 3 gives 科目编码3. It joins strField only if the grid's bound table has that
						// column, so the column is grouped and returned as stored, with no account
						// prefix added.
						if (hasNextAccount)
						{
							DataTable dtGrid = this.browGrid.DataGrid.DataSource as DataTable;
							if (dtGrid.Columns.Contains("科目编码" + this.FENTRYID.ToString()))
							{
								strField = strField + (strField.Length == 0 ? "" : ",") + "科目编码" + this.FENTRYID.ToString();
							}
						}
						if (strField.Length > 0)
						{
							// Selects strSelect and strField plus the sums, and groups by
							// strGroupBy then strField. It orders by strManyGroupBy when that is
							// not blank after trimming, else by strGroupBy, then by strField.
							strSQL = string.Concat(new string[]
							{
								"Select ",
                                this.strSelect,
								",",
								strField,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
                                " Group By ",
                                this.strGroupBy,
                                ",",
								strField,
								" Order By ",
								(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy,
								",",
								strField
							});
						}
						else
						{
							// Same as the previous query but without extra columns, so grouping
							// and ordering use only the template lists.
							strSQL = string.Concat(new string[]
							{
								"Select ",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By ",
								this.strGroupBy,
								" Order By ",
								(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy
							});
						}
					}
					else
					{
						// With no multi-group columns, a bill-body build with an empty tmpTableMX
						// reads tmpTable instead. The assignment stays on the form, so later calls
						// see tmpTableMX already set.
						if (blBillBody && string.IsNullOrEmpty(this.tmpTableMX))
						{
							this.tmpTableMX = this.tmpTable;
						}
						if (strQuantityText.Length > 0)
						{
							strSlHz = ",SUM(" + strQuantityText + ") As SlHz";
						}
						if (hasNextAccount)
						{
							DataTable dtGrid = this.browGrid.DataGrid.DataSource as DataTable;
							if (dtGrid.Columns.Contains("科目编码" + this.FENTRYID.ToString()))
							{
								strField = strField + (strField.Length == 0 ? "" : ",") + "科目编码" + this.FENTRYID.ToString();
							}
						}
						if (strField.Length > 0)
						{
							// With no strManyGroupBy, only the extra columns drive GROUP BY and
							// strSelect is left out; there is no ORDER BY.
							strSQL = string.Concat(new string[]
							{
								"Select ",
								strField,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" GROUP BY ",
								strField
							});
						}
						else
						{
							// Nothing to group by, so the query returns a single totals row over
							// the filtered staging table.
							strSQL = string.Concat(new string[]
							{
								"Select SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : "")
							});
						}
					}
				}
				else
				{
					// Here not every template item was fixed, so strSelect and strGroupBy are
					// always included and the per-row account column, if wanted, is built as an
					// expression.
					string strSlHz = string.Empty;
					if (strQuantityText.Length > 0)
					{
						strSlHz = strSlHz + ",SUM(" + strQuantityText + ") As SlHz";
					}
					// The account column is built by prefixing a quoted literal to the per-row
					// code: || with to_char on Oracle, + with cast to varchar(30) elsewhere. With
					// literal 1122 and a code whose text is 01, the alias holds 112201. The same
					// expression is repeated in GROUP BY, and in ORDER BY when strManyGroupBy is
					// blank.
					if (hasNextAccount)
					{
						if (this.dataCenterType.ToUpper() == "ORACLE")
						{
							if (strField.Length > 0)
							{
								// When the GUID and the number differ, the account number is the
								// prefix and the resulting codes are turned into GUIDs after the
								// query. When they are equal, the GUID itself is the prefix and no
								// lookup runs.
								if (strAccountGuid != strAccountNumber)
								{
									strSQL = string.Concat(new string[]
									{
										"Select '",
										strAccountNumber,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										") As 科目编码",
										this.FENTRYID.ToString(),
										",",
										this.strSelect,
										",",
										strField,
										",SUM(",
										strForText,
										") As ForHz,SUM(",
										strText,
										") As Hz ",
										strSlHz,
										" From ",
										(blBillBody ? this.tmpTableMX : this.tmpTable),
										((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
										" Group By '",
										strAccountNumber,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										"),",
										this.strGroupBy,
										",",
										strField,
										" ORDER By ",
										(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy,
										",",
										strField
									});
								}
								else
								{
									// The GUID-prefixed form of the previous query; its rows keep
									// the concatenated value as returned.
									strSQL = string.Concat(new string[]
									{
										"Select '",
										strAccountGuid,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										") As 科目编码",
										this.FENTRYID.ToString(),
										",",
										this.strSelect,
										",",
										strField,
										",SUM(",
										strForText,
										") As ForHz,SUM(",
										strText,
										") As Hz ",
										strSlHz,
										" From ",
										(blBillBody ? this.tmpTableMX : this.tmpTable),
										((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
										" Group By '",
										strAccountGuid,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										"),",
										this.strGroupBy,
										",",
										strField,
										" ORDER By ",
										(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy,
										",",
										strField
									});
								}
							}
							else if (strAccountGuid != strAccountNumber)
							{
								// Same account-prefixed Oracle query without extra columns: groups
								// by the account expression then strGroupBy.
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz ",
									strSlHz,
									" From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									this.strGroupBy,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy
								});
							}
							else
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz ",
									strSlHz,
									" From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									this.strGroupBy,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy
								});
							}
						}
						else if (strField.Length > 0)
						{
							// The SQL Server form of the same four account queries: string + and
							// cast(... as varchar(30)) replace || and to_char, and the structure
							// is otherwise identical.
							if (strAccountGuid != strAccountNumber)
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountNumber,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)) As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz ",
									strSlHz,
									" From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountNumber,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)),",
									this.strGroupBy,
									",",
									strField,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy,
									",",
									strField
								});
							}
							else
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountGuid,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)) As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz ",
									strSlHz,
									" From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountGuid,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)),",
									this.strGroupBy,
									",",
									strField,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy,
									",",
									strField
								});
							}
						}
						else if (strAccountGuid != strAccountNumber)
						{
							// Account-number prefix without extra columns; these codes are
							// resolved to GUIDs after the query because the two account strings
							// differ.
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz ",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)),",
								this.strGroupBy,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy
							});
						}
						else
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz ",
								strSlHz,
								" From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)),",
								this.strGroupBy,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy
							});
						}
					}
					else if (strField.Length > 0)
					{
						// No per-row account column: the template select and group lists plus the
						// extra columns, ordered by strManyGroupBy when present, else strGroupBy.
						strSQL = string.Concat(new string[]
						{
							"Select ",
							this.strSelect,
							",",
							strField,
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz ",
							strSlHz,
							" From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By ",
							this.strGroupBy,
							",",
							strField,
							" ORDER By ",
							(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy,
							",",
							strField
						});
					}
					else
					{
						// Template lists only, with no extra columns and no account column.
						strSQL = string.Concat(new string[]
						{
							"Select ",
							this.strSelect,
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz ",
							strSlHz,
							" From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By ",
							this.strGroupBy,
							" ORDER By ",
							(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy
						});
					}
				}
				// A new Hashtable replaces the form's htVoucher on each query, carrying only the
				// data center ID and the SQL text, and the query runs through the "Voucher"
				// channel. Only the first returned table is read.
				this.htVoucher = new Hashtable();
				this.htVoucher["DataCenterID"] = this.dataCenterID;
				this.htVoucher["SQL"] = strSQL;
				dsBillSum = this.objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", this.htVoucher) as DataSet;
				DataTable dtBillSum = dsBillSum.Tables[0];
				if (dtBillSum.Rows.Count > 0)
				{
					// The lookup runs only when both hold: an account column was requested and the
					// account number, not the GUID, was used as prefix. Each non-null code costs
					// one Account_ORG query by Code, and the GUID returned replaces the code in
					// place. Rows with DBNull are left as they are.
					if (hasNextAccount && strAccountGuid != strAccountNumber)
					{
						for (int i = 0; i < dtBillSum.Rows.Count; i++)
						{
							if (dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != null && dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != DBNull.Value)
							{
								string codeGuid = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "select GUID from Account_ORG where Code='" + dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()].ToString().Replace("'", "''") + "'").ToString();
								dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] = codeGuid;
								// EndEdit commits the in-place change to the row before the table
								// goes to the builder.
								dtBillSum.Rows[i].EndEdit();
							}
						}
					}
					// The builder depends on two flags: CreateBillSumInfo0 for multi-item with a
					// next account, CreateBillSumInfo1 for multi-item without one, and
					// CreateBillSumInfo otherwise. All of them get the grouped rows, the raw
					// accountGuid and strBillSettle. An empty result calls no builder, so this
					// call adds no entry.
					if (IsMultiItem)
					{
						if (hasNextAccount)
						{
							this.CreateBillSumInfo0(dtVchTempRow, dtBillSum, orgExp, fieldName, fieldValue, dblSumJe, strQuantityText, dblSL, dblPrice, hasNextAccount, ref intEntryID, blDC, accountGuid, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, strBillSettle, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
						}
						else
						{
							this.CreateBillSumInfo1(dtVchTempRow, dtBillSum, orgExp, fieldName, fieldValue, dblSumJe, strQuantityText, dblSL, dblPrice, hasNextAccount, ref intEntryID, blDC, accountGuid, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, strBillSettle, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
						}
					}
					else
					{
						this.CreateBillSumInfo(dtVchTempRow, dtBillSum, orgExp, fieldName, fieldValue, dblSumJe, strQuantityText, dblSL, dblPrice, hasNextAccount, ref intEntryID, blDC, accountGuid, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, strBillSettle, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
					}
				}
			}
			else
			{
				// No template items: the filtered staging rows are read in full with GetDataTable
				// so GetBrief can build the brief text from them.
				DataTable dtBill = new DataTable();
				if (fieldName.Length > 0)
				{
					strSQL = "Select * From " + (blBillBody ? this.tmpTableMX : this.tmpTable) + " Where " + fieldName + "='" + sqlFieldValue + "'";
				}
				else
				{
					strSQL = "Select * From " + (blBillBody ? this.tmpTableMX : this.tmpTable);
				}
				this.htVoucher = new Hashtable();
				this.htVoucher["DataCenterID"] = this.dataCenterID;
				this.htVoucher["SQL"] = strSQL;
				dtBill = this.objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", this.htVoucher) as DataTable;
				string brief = this.GetBrief(orgExp, fieldName, fieldValue, dtBill);
				// Unlike the item branch, strManyGroupBy is appended here without checking whether
				// the lists already contain it.
				if (this.strManyGroupBy.Length > 0)
				{
					if (this.strGroupBy.Length == 0)
					{
						this.strGroupBy = this.strManyGroupBy;
					}
					else
					{
						this.strGroupBy = this.strGroupBy + "," + this.strManyGroupBy;
					}
					if (this.strSelect.Length == 0)
					{
						this.strSelect = this.strManyGroupBy;
					}
					else
					{
						this.strSelect = this.strSelect + "," + this.strManyGroupBy;
					}
					// A quantity without a per-row account puts SUM(quantity) As SlHz straight
					// into the query. The ",SUM(" right after Hz keeps the later ") As Hz From "
					// replacement from adding a second SlHz.
					if (strQuantityText.Length > 0 && !hasNextAccount)
					{
						if (strField.Length > 0)
						{
							strSQL = string.Concat(new string[]
							{
								"Select ",
								this.strSelect,
								",",
								strField,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz,SUM(",
								strQuantityText,
								") As SlHz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By ",
								this.strGroupBy,
								",",
								strField,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy,
								",",
								strField
							});
						}
						else
						{
							strSQL = string.Concat(new string[]
							{
								"Select ",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz,SUM(",
								strQuantityText,
								") As SlHz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By ",
								this.strGroupBy,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy
							});
						}
					}
					else if (hasNextAccount)
					{
						// Per-row account queries for this branch follow the same prefix, group
						// and order rules as in the item branch. Their SELECT ends in ") As Hz
						// From ", which the replacement below looks for.
						if (this.dataCenterType.ToUpper() == "ORACLE")
						{
							if (strField.Length > 0)
							{
								if (strAccountGuid != strAccountNumber)
								{
									strSQL = string.Concat(new string[]
									{
										"Select '",
										strAccountNumber,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										") As 科目编码",
										this.FENTRYID.ToString(),
										",",
										this.strSelect,
										",",
										strField,
										",SUM(",
										strForText,
										") As ForHz,SUM(",
										strText,
										") As Hz From ",
										(blBillBody ? this.tmpTableMX : this.tmpTable),
										((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
										" Group By '",
										strAccountNumber,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										"),",
										this.strGroupBy,
										",",
										strField,
										" ORDER By ",
										(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy,
										",",
										strField
									});
								}
								else
								{
									strSQL = string.Concat(new string[]
									{
										"Select '",
										strAccountGuid,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										") As 科目编码",
										this.FENTRYID.ToString(),
										",",
										this.strSelect,
										",",
										strField,
										",SUM(",
										strForText,
										") As ForHz,SUM(",
										strText,
										") As Hz From ",
										(blBillBody ? this.tmpTableMX : this.tmpTable),
										((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
										" Group By '",
										strAccountGuid,
										"' || to_char(科目编码",
										this.FENTRYID.ToString(),
										"),",
										this.strGroupBy,
										",",
										strField,
										" ORDER By ",
										(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy,
										",",
										strField
									});
								}
							}
							else if (strAccountGuid != strAccountNumber)
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									this.strGroupBy,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy
								});
							}
							else
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									this.strGroupBy,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' || to_char(科目编码" + this.FENTRYID.ToString() + ")," + this.strGroupBy) : this.strManyGroupBy
								});
							}
						}
						else if (strField.Length > 0)
						{
							if (strAccountGuid != strAccountNumber)
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountNumber,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)) As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountNumber,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)),",
									this.strGroupBy,
									",",
									strField,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy,
									",",
									strField
								});
							}
							else
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountGuid,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)) As 科目编码",
									this.FENTRYID.ToString(),
									",",
									this.strSelect,
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountGuid,
									"' + cast(科目编码",
									this.FENTRYID.ToString(),
									" as varchar(30)),",
									this.strGroupBy,
									",",
									strField,
									" ORDER By ",
									(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy,
									",",
									strField
								});
							}
						}
						else if (strAccountGuid != strAccountNumber)
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)),",
								this.strGroupBy,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountNumber + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy
							});
						}
						else
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								this.strSelect,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(30)),",
								this.strGroupBy,
								" ORDER By ",
								(this.strManyGroupBy.Trim().Length <= 0) ? ("'" + strAccountGuid + "' + cast(科目编码" + this.FENTRYID.ToString() + " as varchar(30))," + this.strGroupBy) : this.strManyGroupBy
							});
						}
					}
					else if (strField.Length > 0)
					{
						// Without a per-row account or quantity, the query groups by the merged
						// template lists and the extra columns.
						strSQL = string.Concat(new string[]
						{
							"Select ",
							this.strSelect,
							",",
							strField,
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By ",
							this.strGroupBy,
							",",
							strField,
							" ORDER By ",
							(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy,
							",",
							strField
						});
					}
					else
					{
						strSQL = string.Concat(new string[]
						{
							"Select ",
							this.strSelect,
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By ",
							this.strGroupBy,
							" ORDER By ",
							(this.strManyGroupBy.Trim().Length > 0) ? this.strManyGroupBy : this.strGroupBy
						});
					}
					// When a quantity expression exists, SlHz is inserted after Hz by text
					// replacement. For example, "SUM(IsNull(Amt,0)) As Hz From T" becomes
					// "SUM(IsNull(Amt,0)) As Hz,SUM(IsNull(Qty,0)) As SlHz From T". Queries
					// already holding SlHz lack the search text and stay unchanged.
					strSQL = strQuantityText.Length > 0 ? strSQL.Replace(") As Hz From ", ") As Hz,SUM(" + strQuantityText + ") As SlHz From ") : strSQL;
					this.htVoucher = new Hashtable();
					this.htVoucher["DataCenterID"] = this.dataCenterID;
					this.htVoucher["SQL"] = strSQL;
					dsBillSum = this.objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", this.htVoucher) as DataSet;
					DataTable dtBillSum = dsBillSum.Tables[0];
					if (dtBillSum.Rows.Count > 0)
					{
						// Same code-to-GUID pass as in the item branch, needed whenever the
						// account number was used as prefix.
						if (hasNextAccount && strAccountGuid != strAccountNumber)
						{
							for (int i = 0; i < dtBillSum.Rows.Count; i++)
							{
								if (dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != null && dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != DBNull.Value)
								{
									string codeGuid = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "select GUID from Account_ORG where Code='" + dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()].ToString().Replace("'", "''") + "'").ToString();
									dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] = codeGuid;
									dtBillSum.Rows[i].EndEdit();
								}
							}
						}
						// CreateBillSumInfo2 is the only builder here, and it receives blBillBody
						// where the other builders receive strBillSettle.
						this.CreateBillSumInfo2(dtVchTempRow, dtBillSum, orgExp, fieldName, fieldValue, dblSumJe, strQuantityText, dblSL, dblPrice, hasNextAccount, ref intEntryID, blDC, accountGuid, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, blBillBody, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
					}
				}
				else if (hasNextAccount)
				{
					if (this.dataCenterType.ToUpper() == "ORACLE")
					{
						if (strField.Length > 0)
						{
							if (strAccountGuid != strAccountNumber)
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									strField,
									" ORDER By '",
									strAccountNumber,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									strField
								});
							}
							else
							{
								strSQL = string.Concat(new string[]
								{
									"Select '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									") As 科目编码",
									this.FENTRYID.ToString(),
									",",
									strField,
									",SUM(",
									strForText,
									") As ForHz,SUM(",
									strText,
									") As Hz From ",
									(blBillBody ? this.tmpTableMX : this.tmpTable),
									((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
									" Group By '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									strField,
									" ORDER By '",
									strAccountGuid,
									"' || to_char(科目编码",
									this.FENTRYID.ToString(),
									"),",
									strField
								});
							}
						}
						else if (strAccountGuid != strAccountNumber)
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountNumber,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								") As 科目编码",
								this.FENTRYID.ToString(),
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountNumber,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								") ORDER By '",
								strAccountNumber,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								")"
							});
						}
						else
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountGuid,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								") As 科目编码",
								this.FENTRYID.ToString(),
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountGuid,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								") ORDER By '",
								strAccountGuid,
								"' || to_char(科目编码",
								this.FENTRYID.ToString(),
								")"
							});
						}
					}
					else if (strField.Length > 0)
					{
						// SQL Server forms for this branch cast the code to varchar(20).
						if (strAccountGuid != strAccountNumber)
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								strField,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)),",
								strField,
								" ORDER By '",
								strAccountNumber,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)),",
								strField
							});
						}
						else
						{
							strSQL = string.Concat(new string[]
							{
								"Select '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)) As 科目编码",
								this.FENTRYID.ToString(),
								",",
								strField,
								",SUM(",
								strForText,
								") As ForHz,SUM(",
								strText,
								") As Hz From ",
								(blBillBody ? this.tmpTableMX : this.tmpTable),
								((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
								" Group By '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)),",
								strField,
								" ORDER By '",
								strAccountGuid,
								"' + cast(科目编码",
								this.FENTRYID.ToString(),
								" as varchar(20)),",
								strField
							});
						}
					}
					else if (strAccountGuid != strAccountNumber)
					{
						// Account-number prefix with no extra columns: one row per distinct
						// prefixed code, resolved to GUIDs after the query.
						strSQL = string.Concat(new string[]
						{
							"Select '",
							strAccountNumber,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20)) As 科目编码",
							this.FENTRYID.ToString(),
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By '",
							strAccountNumber,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20)) ORDER By '",
							strAccountNumber,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20))"
						});
					}
					else
					{
						strSQL = string.Concat(new string[]
						{
							"Select '",
							strAccountGuid,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20)) As 科目编码",
							this.FENTRYID.ToString(),
							",SUM(",
							strForText,
							") As ForHz,SUM(",
							strText,
							") As Hz From ",
							(blBillBody ? this.tmpTableMX : this.tmpTable),
							((fieldName.Length > 0) ? (" Where " + fieldName + " ='" + sqlFieldValue + "'") : ""),
							" Group By '",
							strAccountGuid,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20)) ORDER By '",
							strAccountGuid,
							"' + cast(科目编码",
							this.FENTRYID.ToString(),
							" as varchar(20))"
						});
					}
					// Same SlHz insertion as above. None of these queries add SlHz themselves, so
					// every one with a quantity gets it here.
					strSQL = strQuantityText.Length > 0 ? strSQL.Replace(") As Hz From ", ") As Hz,SUM(" + strQuantityText + ") As SlHz From ") : strSQL;
					this.htVoucher = new Hashtable();
					this.htVoucher["DataCenterID"] = this.dataCenterID;
					this.htVoucher["SQL"] = strSQL;
					dsBillSum = this.objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", this.htVoucher) as DataSet;
					DataTable dtBillSum = dsBillSum.Tables[0];
					if (dtBillSum.Rows.Count > 0)
					{
						// Codes are turned into GUIDs only for number-prefixed rows;
						// hasNextAccount is always true on this path.
						if (hasNextAccount && strAccountGuid != strAccountNumber)
						{
							for (int i = 0; i < dtBillSum.Rows.Count; i++)
							{
								if (dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != null && dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] != DBNull.Value)
								{
									string codeGuid = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "select GUID from Account_ORG where Code='" + dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()].ToString().Replace("'", "''") + "'").ToString();
									dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()] = codeGuid;
									dtBillSum.Rows[i].EndEdit();
								}
							}
						}
						// An empty result skips CreateBillSumInfo2, so no entry is added for this
						// template row.
						this.CreateBillSumInfo2(dtVchTempRow, dtBillSum, orgExp, fieldName, fieldValue, dblSumJe, strQuantityText, dblSL, dblPrice, hasNextAccount, ref intEntryID, blDC, accountGuid, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, blBillBody, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
					}
				}
				else
				{
					// With no items, no multi-group columns and no per-row account, no aggregate
					// query runs here. CreateVoucherDetailInfo gets the wrapped expressions, the
					// filter and the brief text from the staging rows read above.
					this.CreateVoucherDetailInfo(blBillBody, strQuantityText, strForText, strText, fieldName, fieldValue, dblSumJe, dblSL, dblPrice, ref intEntryID, brief, accountGuid, blDC, ref arySQL, ref dblJfje, dblJfsl, ref dblDfje, dblDfsl, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
				}
			}
        }
    }
}
