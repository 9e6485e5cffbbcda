-- Stand-in for the ERP's business data centre (DATACENTER 'YW', Data Source=yw.db): the business tables that the
-- bill types (V_Vch) and the export queries (DataQueryDefine) read, a few rows each.

-- 002 基础数据导出 (frmDataOutput, frmDataOutput1)

-- 001 凭证生成 (frmVoucherMake)
-- 单据(V_Vch 的 FTable/FTableMX): 主表 DJBH 单据编号, RQ 日期, ORGCODE 机构, DWBH/KHBH 供应商/客户编号, BMBH 部门, JBR 经办人,
-- JE 金额, SE 税额, JSHJ 价税合计, FVch 1 已作凭证; 明细 HH 货号, SL 数量, DJ 单价; KMBM 往来科目的下级编码
CREATE TABLE YW_CGRK (DJBH VARCHAR(30) PRIMARY KEY, RQ DATETIME, ORGCODE VARCHAR(20), DWBH VARCHAR(30), DWMC VARCHAR(100), BMBH VARCHAR(20),
    JBR VARCHAR(50), JE DECIMAL(18,2), SE DECIMAL(18,2), JSHJ DECIMAL(18,2), FVch INTEGER DEFAULT 0);
CREATE TABLE YW_CGRKMX (DJBH VARCHAR(30), HH VARCHAR(30), SPMC VARCHAR(100), SL DECIMAL(18,4), DJ DECIMAL(18,4), JE DECIMAL(18,2),
    SE DECIMAL(18,2), JSHJ DECIMAL(18,2));
CREATE TABLE YW_XSCK (DJBH VARCHAR(30) PRIMARY KEY, RQ DATETIME, ORGCODE VARCHAR(20), KHBH VARCHAR(30), DWMC VARCHAR(100), BMBH VARCHAR(20),
    JBR VARCHAR(50), JE DECIMAL(18,2), SE DECIMAL(18,2), JSHJ DECIMAL(18,2), FVch INTEGER DEFAULT 0);
CREATE TABLE YW_XSCKMX (DJBH VARCHAR(30), HH VARCHAR(30), SPMC VARCHAR(100), SL DECIMAL(18,4), DJ DECIMAL(18,4), JE DECIMAL(18,2),
    SE DECIMAL(18,2), JSHJ DECIMAL(18,2));
CREATE TABLE YW_SK (DJBH VARCHAR(30) PRIMARY KEY, RQ DATETIME, ORGCODE VARCHAR(20), KHBH VARCHAR(30), DWMC VARCHAR(100), JBR VARCHAR(50),
    JE DECIMAL(18,2), KMBM VARCHAR(20), FVch INTEGER DEFAULT 0);
-- 采购入库单: 当天与40天前两张未作凭证, 两天前一张已作凭证, 另一机构(02)的一张不显示
INSERT INTO YW_CGRK VALUES ('CG001', date('now','localtime'), '01', '01.002', '同仁药材', '01', '张三', 1000, 130, 1130, 0);
INSERT INTO YW_CGRK VALUES ('CG002', date('now','localtime','-40 days'), '01', '01.002', '同仁药材', '01', '李四', 500, 65, 565, 0);
INSERT INTO YW_CGRK VALUES ('CG003', date('now','localtime','-2 days'), '01', '01.002', '同仁药材', '01', '李四', 200, 26, 226, 1);
INSERT INTO YW_CGRK VALUES ('CG901', date('now','localtime'), '02', '01.002', '同仁药材', '01', '王五', 300, 39, 339, 0);
INSERT INTO YW_CGRKMX VALUES ('CG001', 'H001', '阿莫西林', 100, 6, 600, 78, 678);
INSERT INTO YW_CGRKMX VALUES ('CG001', 'H003', '维C银翘片', 50, 8, 400, 52, 452);
INSERT INTO YW_CGRKMX VALUES ('CG002', 'H001', '阿莫西林', 50, 10, 500, 65, 565);
INSERT INTO YW_CGRKMX VALUES ('CG003', 'H003', '维C银翘片', 25, 8, 200, 26, 226);
INSERT INTO YW_CGRKMX VALUES ('CG901', 'H001', '阿莫西林', 30, 10, 300, 39, 339);
INSERT INTO YW_XSCK VALUES ('XS001', date('now','localtime'), '01', 'K03', '第三医院', '02', '李四', 2000, 260, 2260, 0);
INSERT INTO YW_XSCK VALUES ('XS002', date('now','localtime','-1 days'), '01', 'K03', '第三医院', '02', '李四', 800, 104, 904, 0);
INSERT INTO YW_XSCKMX VALUES ('XS001', 'H001', '阿莫西林', 100, 20, 2000, 260, 2260);
INSERT INTO YW_XSCKMX VALUES ('XS002', 'H003', '维C银翘片', 40, 20, 800, 104, 904);
INSERT INTO YW_SK VALUES ('SK001', date('now','localtime'), '01', 'K03', '第三医院', '李四', 2260, '01', 0);

