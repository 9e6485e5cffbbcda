-- Stand-in for an Inspur PS (FTYPE 11) database: the tables and columns the ERP reads and writes, a few rows.

-- 002 财务数据导入 (frmDataImport)
-- 凭证类型; the SQL names it with the scheme's DBUSER (LC0019999.ZWPZLX)
CREATE TABLE ZWPZLX (ZWPZLX_LXBH VARCHAR(10), ZWPZLX_LXMC VARCHAR(50), ZWPZLX_PZZ VARCHAR(10));
INSERT INTO ZWPZLX VALUES ('01', '记账凭证', '记');
INSERT INTO ZWPZLX VALUES ('02', '付款凭证', '付');
-- 科目 (ZWKMZD: zwkmzd_js 级次, _mx 明细, _yefx 0 借 1 贷, _xjkm 1 现金 2 银行; 核算 DWWL 往来单位, BMHS 部门, GRWL 个人, ZXHS 专项)
CREATE TABLE ZWKMZD (zwkmzd_kmbh VARCHAR(40), zwkmzd_kmmc VARCHAR(100), zwkmzd_js INTEGER, zwkmzd_mx INTEGER, zwkmzd_yefx INTEGER,
    zwkmzd_sx VARCHAR(4), zwkmzd_zjm VARCHAR(20), zwkmzd_xjkm INTEGER, ZWKMZD_DWWL VARCHAR(1), ZWKMZD_BMHS VARCHAR(1),
    ZWKMZD_GRWL VARCHAR(1), ZWKMZD_ZXHS VARCHAR(1));
INSERT INTO ZWKMZD VALUES ('1002', '银行存款', 1, 0, 0, '01', 'YHCK', 2, '0', '0', '0', '0');
INSERT INTO ZWKMZD VALUES ('1002001', '工商银行', 2, 1, 0, '01', 'GSYH', 2, '0', '0', '0', '0');
INSERT INTO ZWKMZD VALUES ('1122', '应收账款', 1, 1, 0, '01', 'YSZK', 0, '1', '0', '0', '0');
INSERT INTO ZWKMZD VALUES ('2202', '应付账款', 1, 1, 1, '02', 'YFZK', 0, '1', '1', '0', '0');

-- 002 基础数据导出 (frmDataOutput)

