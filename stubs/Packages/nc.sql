-- Stand-in for a UFIDA NC (FTYPE 4) database (Oracle dialect): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)

-- 002 基础数据导出 (frmDataOutput)
-- 外部交换平台(XChange)收下的档案: account 组织机构, roottag 档案类型(supplier, customer, psndoc, deptdoc, balitem)
CREATE TABLE xchange_doc (account VARCHAR(20), roottag VARCHAR(20), code VARCHAR(50), name VARCHAR(200), PRIMARY KEY (account, roottag, code));
INSERT INTO xchange_doc VALUES ('01', 'supplier', '01.001', '华北医药公司');

