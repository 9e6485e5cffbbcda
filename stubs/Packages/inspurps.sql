-- Stand-in for an Inspur PS (FTYPE 11) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

