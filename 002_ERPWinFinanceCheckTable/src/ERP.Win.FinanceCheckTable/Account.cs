/*
 * Builds the single update that records which of ten class slots an account's items occupy. The
 * scheme row's FClass1 to FClass10 values are matched against comma-separated item codes, and each
 * match becomes an IsClassN/ClassNameN/ClassCODEN assignment. The assignments are joined into one
 * UPDATE of Account_Org for the scheme and account. The returned list holds that statement, or is
 * empty when the row is null, no codes are given or no code matches.
 */
using Romens.Common;
using Romens.RCP.NET;
using System;
using System.Collections;
using System.Data;

using System.Linq;

namespace ERP.Win.FinanceCheckTable
{
    /// <summary>
    /// 账套处理程序
    /// </summary>
    public class Account
    {
        /// <summary>
        /// drv is a scheme row whose GUID and FClass1 to FClass10 drive the result. strAccountItem
        /// and strAccountItemName are comma-separated lists paired by position, so the i-th name
        /// belongs to the i-th code.
        /// </summary>
        public static ArrayList GetAccountItemUpdateSql(string facadeURL, emLinkType linkType, DataRowView drv, string accountGuid, string strAccountItem, string strAccountItemName)
        {
            ArrayList list = new ArrayList();//返回结果
            Romens.RCP.NET.NetAccesser accesser = new Romens.RCP.NET.NetAccesser(facadeURL, linkType);
            // A null scheme row yields an empty list, leaving the caller nothing to run.
            if (drv == null)
                return list;
            string strOrgCode = "";
            strOrgCode = drv["OrgCode"].ToString();
            string strConnString = drv["ConnString"].ToString();
            string sql = "select FCLASS1,FCLASS2,FCLASS3,FCLASS4,FCLASS5,FCLASS6,FCLASS7,FCLASS8,FCLASS9,FCLASS10 FROM  voucherinterfacesetting WHERE GUID='"+drv["GUID"].ToString().Replace("'", "''")+"'";
            Romens.RCP.NET.NetAccesser kaccesser = new Romens.RCP.NET.NetAccesser(facadeURL, linkType);
            Hashtable v = kaccesser.DoPostBack("RCP", PublicString.UserGuid, "GetList", sql) as Hashtable;
            string f1 = "";
            string f2 = "";
            string f3 = "";
            string f4 = "";
            string f5 = "";
            string f6 = "";
            string f7 = "";
            string f8 = "";
            string f9 = "";
            string f10 = "";
            if (v.Count > 0)
            {
                f1 = v["FCLASS1"].ToString();
                f2 = v["FCLASS2"].ToString();
                f3 = v["FCLASS3"].ToString();
                f4 = v["FCLASS4"].ToString();
                f5 = v["FCLASS5"].ToString();
                f6 = v["FCLASS6"].ToString();
                f7 = v["FCLASS7"].ToString();
                f8 = v["FCLASS8"].ToString();
                f9 = v["FCLASS9"].ToString();
                f10 = v["FCLASS10"].ToString();
            }
            string strClass = "";
            // Blank or whitespace item text yields no statement.
            if (strAccountItem.Trim().Length > 0)
            {
                string[] strCodes = strAccountItem.Split(',');
                // Names have quotes doubled before splitting. Codes are doubled per item only
                // after the raw code has been compared with the slots.
                string[] strNames = strAccountItemName.Replace("'", "''").Split(',');
                for (int i = 0; i < strCodes.Length; i++)
                {
                    string strSet = "";
                    string strCodeSql = strCodes[i].Replace("'", "''");
                    // Slots are tested in order and each match overwrites strSet, so a code equal
                    // to several slots ends up in the highest-numbered one. E.g. code A named Cash
                    // in FClass1 gives IsClass1=1,ClassName1='Cash',ClassCODE1='A'.
                    if (drv["FClass1"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass1=1,ClassName1='" + strNames[i] + "',ClassCODE1='" + strCodeSql + "'";
                    }
                    if (drv["FClass2"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass2=1,ClassName2='" + strNames[i] + "',ClassCODE2='" + strCodeSql + "'";
                    }
                    if (drv["FClass3"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass3=1,ClassName3='" + strNames[i] + "',ClassCODE3='" + strCodeSql + "'";
                    }
                    if (drv["FClass4"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass4=1,ClassName4='" + strNames[i] + "',ClassCODE4='" + strCodeSql + "'";
                    }
                    if (drv["FClass5"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass5=1,ClassName5='" + strNames[i] + "',ClassCODE5='" + strCodeSql + "'";
                    }
                    if (drv["FClass6"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass6=1,ClassName6='" + strNames[i] + "',ClassCODE6='" + strCodeSql + "'";
                    }
                    if (drv["FClass7"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass7=1,ClassName7='" + strNames[i] + "',ClassCODE7='" + strCodeSql + "'";
                    }
                    if (drv["FClass8"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass8=1,ClassName8='" + strNames[i] + "',ClassCODE8='" + strCodeSql + "'";
                    }
                    if (drv["FClass9"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass9=1,ClassName9='" + strNames[i] + "',ClassCODE9='" + strCodeSql + "'";
                    }
                    if (drv["FClass10"].ToString() == strCodes[i])
                    {
                        strSet = "IsClass10=1,ClassName10='" + strNames[i] + "',ClassCODE10='" + strCodeSql + "'";
                    }

                    // Unmatched codes leave strSet empty and add nothing. E.g. for codes A,B,C
                    // with only B in slot 2 and C in slot 5, the result is the slot 2 assignment,
                    // a comma, then the slot 5 assignment.
                    if (strClass.Length == 0)
                        strClass = strSet;
                    else
                    {
                        if (strSet.Trim().Length > 0)
                            strClass = strClass + "," + strSet;
                    }

                }
                if (strClass.Length > 0)
                {
                    if (strClass.Substring(strClass.Length - 1) == ",")
                        strClass = strClass.Substring(0, strClass.Length - 1);
                    // Selects the row by OrgGuid equal to the scheme's GUID and GUID equal to
                    // accountGuid, treating a null accountGuid as an empty string and doubling
                    // quotes in both.
                    strClass = "Update Account_Org Set " + strClass + " Where OrgGuid='" + drv["GUID"].ToString().Replace("'", "''") + "' And GUID='" + (accountGuid ?? "").Replace("'", "''") + "'";
                }
            }
            // At most one statement is ever added.
            if (strClass.Length > 0)
                list.Add(strClass);
            return list;
        }

    }
}
