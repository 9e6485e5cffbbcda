-- Stand-in for a UFIDA NC (FTYPE 4) database (Oracle dialect): the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类别 (the view v_pzlb)
CREATE TABLE v_pzlb (CODE VARCHAR(20) PRIMARY KEY, NAME VARCHAR(50));
INSERT INTO v_pzlb VALUES ('01', '记账凭证');
INSERT INTO v_pzlb VALUES ('02', '现金凭证');
-- 科目 (the view V_kmb: BALANORIENT 0 借 1 贷, FZCODE/FZNAME 辅助核算, comma separated) and 辅助核算 (the view v_fzhs)
CREATE TABLE V_kmb (KMCODE VARCHAR(40), KMNAME VARCHAR(100), ACCLEV INTEGER, BALANORIENT INTEGER, FZCODE VARCHAR(100), FZNAME VARCHAR(200));
INSERT INTO V_kmb VALUES ('1002', '银行存款', 1, 0, '', '');
INSERT INTO V_kmb VALUES ('100201', '工商银行', 2, 0, '', '');
INSERT INTO V_kmb VALUES ('1122', '应收账款', 1, 0, '01', '客户');
INSERT INTO V_kmb VALUES ('2202', '应付账款', 1, 1, '02,03', '供应商,部门');
CREATE TABLE v_fzhs (code VARCHAR(20), name VARCHAR(50));
INSERT INTO v_fzhs VALUES ('01', '客户');
INSERT INTO v_fzhs VALUES ('02', '供应商');
INSERT INTO v_fzhs VALUES ('03', '部门');

-- 002 基础数据导出 (frmDataOutput)
-- 外部交换平台(XChange)收下的档案: account 组织机构, roottag 档案类型(supplier, customer, psndoc, deptdoc, balitem)
CREATE TABLE xchange_doc (account VARCHAR(20), roottag VARCHAR(20), code VARCHAR(50), name VARCHAR(200), PRIMARY KEY (account, roottag, code));
INSERT INTO xchange_doc VALUES ('01', 'supplier', '01.001', '华北医药公司');

