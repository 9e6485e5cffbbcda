-- Stand-in for a SAP system's tables (FTYPE 13; read through stubs/FinanceServer's SAP RFC stand-in): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

