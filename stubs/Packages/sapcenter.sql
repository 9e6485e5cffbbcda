-- Stand-in for the SAP import centre database (FTYPE 13, the scheme's PATH1: cost and profit centres): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

