-- Stand-in for a UFIDA NC (FTYPE 4) database (Oracle dialect): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

