-- Stand-in for the ERP's business data centre (DATACENTER 'YW', Data Source=yw.db): the business tables that the
-- bill types (V_Vch) and the export queries (DataQueryDefine) read, a few rows each.

-- 002 基础数据导出 (frmDataOutput, frmDataOutput1)

-- 001 凭证生成 (frmVoucherMake)

