-- Stand-in for the UFIDA U8+ account behind its OpenAPI (FTYPE 16; reached through stubs/FinanceServer, ToAccount=u8api): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)

