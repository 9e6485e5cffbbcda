-- Stand-in for a Kingdee KIS (FTYPE 9) database: the tables and columns the ERP reads and writes, a few rows.
-- 核算项目: FCLSID 1 往来单位 2 部门 3 职员 4 商品; '*' is the root of each class.
CREATE TABLE GLOBJ (
    FOBJID VARCHAR(50) NOT NULL, FOBJNAME VARCHAR(100), FCLSID INTEGER NOT NULL,
    FParentID VARCHAR(50), FLevel INTEGER, FDetail INTEGER, FFullPath VARCHAR(255),
    PRIMARY KEY (FCLSID, FOBJID)
);
INSERT INTO GLOBJ VALUES ('*', '往来单位', 1, '', 0, 0, '');
INSERT INTO GLOBJ VALUES ('*', '部门', 2, '', 0, 0, '');
INSERT INTO GLOBJ VALUES ('*', '职员', 3, '', 0, 0, '');
INSERT INTO GLOBJ VALUES ('*', '商品', 4, '', 0, 0, '');
INSERT INTO GLOBJ VALUES ('01.002', '同仁药材', 1, '*', 1, 1, '同仁药材');
INSERT INTO GLOBJ VALUES ('01', '采购部', 2, '*', 1, 1, '采购部');
INSERT INTO GLOBJ VALUES ('001', '张三', 3, '*', 1, 1, '张三');

-- 科目
CREATE TABLE GLACCT (FACCTID VARCHAR(50) PRIMARY KEY, FACCTNAME VARCHAR(100), FDETAIL INTEGER);
INSERT INTO GLACCT VALUES ('2121', '应付账款', 1);
INSERT INTO GLACCT VALUES ('1131', '应收账款', 1);

-- 002 财务数据导入 (frmDataImport)
-- 凭证字
CREATE TABLE GLVchGroup (FGROUP VARCHAR(10) PRIMARY KEY);
INSERT INTO GLVchGroup VALUES ('记');
INSERT INTO GLVchGroup VALUES ('收');
INSERT INTO GLVchGroup VALUES ('付');

-- 002 基础数据导出 (frmDataOutput)

