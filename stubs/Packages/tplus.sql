-- Stand-in for a UFIDA T+ (FTYPE 10) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类别
CREATE TABLE AA_DOCTYPE (ID INTEGER PRIMARY KEY, CODE VARCHAR(20), NAME VARCHAR(50));
INSERT INTO AA_DOCTYPE VALUES (101, '01', '记');
INSERT INTO AA_DOCTYPE VALUES (102, '02', '收');
-- 科目 of this year (AA_Account: DCDIRECTION 652 借 653 贷, isauxacc* 辅助核算), 科目类型 (AA_ACCOUNTTYPE), 项目 (AA_Project)
CREATE TABLE AA_Account (ID INTEGER PRIMARY KEY, CODE VARCHAR(40), NAME VARCHAR(100), DISABLED INTEGER DEFAULT 0, depth INTEGER,
    ISENDNODE INTEGER, DCDIRECTION VARCHAR(10), idaccountTypeDTO INTEGER, isquantity INTEGER DEFAULT 0, IDUNIT VARCHAR(20) DEFAULT '',
    ISCASH INTEGER DEFAULT 0, isbank INTEGER DEFAULT 0, AccountingYear INTEGER DEFAULT (CAST(strftime('%Y', 'now') AS INTEGER)),
    isauxacccustomer INTEGER DEFAULT 0, isauxaccdepartment INTEGER DEFAULT 0, isauxaccperson INTEGER DEFAULT 0,
    isexauxacc1 INTEGER, isexauxacc2 INTEGER, isexauxacc3 INTEGER, isexauxacc4 INTEGER, isexauxacc5 INTEGER,
    isexauxacc6 INTEGER, isexauxacc7 INTEGER, isexauxacc8 INTEGER, isexauxacc9 INTEGER, isexauxacc10 INTEGER);
INSERT INTO AA_Account (ID, CODE, NAME, depth, ISENDNODE, DCDIRECTION, idaccountTypeDTO, isbank) VALUES (1, '1002', '银行存款', 1, 0, '652', 1, 1);
INSERT INTO AA_Account (ID, CODE, NAME, depth, ISENDNODE, DCDIRECTION, idaccountTypeDTO, isbank) VALUES (2, '100201', '工商银行', 2, 1, '652', 1, 1);
INSERT INTO AA_Account (ID, CODE, NAME, depth, ISENDNODE, DCDIRECTION, idaccountTypeDTO, isauxacccustomer) VALUES (3, '1122', '应收账款', 1, 1, '652', 1, 1);
INSERT INTO AA_Account (ID, CODE, NAME, depth, ISENDNODE, DCDIRECTION, idaccountTypeDTO, isauxacccustomer, isauxaccdepartment) VALUES (4, '2202', '应付账款', 1, 1, '653', 2, 1, 1);
INSERT INTO AA_Account (ID, CODE, NAME, depth, ISENDNODE, DCDIRECTION, idaccountTypeDTO, AccountingYear) VALUES (9, '1001', '库存现金(上年)', 1, 1, '652', 1, 2000);
CREATE TABLE AA_ACCOUNTTYPE (ID INTEGER PRIMARY KEY, CODE VARCHAR(10));
INSERT INTO AA_ACCOUNTTYPE VALUES (1, '1');
INSERT INTO AA_ACCOUNTTYPE VALUES (2, '2');
CREATE TABLE AA_Project (id INTEGER PRIMARY KEY, code VARCHAR(20), name VARCHAR(50));
INSERT INTO AA_Project VALUES (1, 'P01', '工程项目');

-- 002 基础数据导出 (frmDataOutput)
-- 往来单位(partnerType 供应商/客户): 档案导入写入
CREATE TABLE AA_Partner (code VARCHAR(50) PRIMARY KEY, name VARCHAR(200), partnerType VARCHAR(20));
INSERT INTO AA_Partner VALUES ('K01', '仁和医院', '客户');

