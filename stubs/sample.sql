-- Sample rows for a fresh ERP database (stand-in data, not the product's): run once by the database stand-in
-- after the schema ERP.sql, so that the program can be tried at once.

-- 单据类型定义
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FSelectMX, FTable, FTableMX, FWhere, FWhereParent,
    FWhereMX, FOrder, FFilter, FTableName, FAttachMX, FAttachField, FGroup0, FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS,
    FSUMFIELDS, FDETAILSUMFIELDS, FHIDDENFIELDS, FCHECKFIELDS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (1, 1, '01', '采购', '采购入库单',
    'DJBH 单据编号,RQ 日期,DWBH 供应商,DWMC 单位名称,BMBH 部门,JBR 经办人,JE 金额,SE 税额,JSHJ 价税合计,FVch 是否已作凭证',
    'DJBH 单据编号,HH 货号,SPMC 商品名称,SL 数量,DJ 单价,JE 金额,SE 税额,JSHJ 价税合计',
    'YW_CGRK', 'YW_CGRKMX', 'YW_CGRK.ORGCODE=''$OrgCode$''', '单据编号', 'DJBH', 'DJBH',
    '[单据编号,DJBH][单位名称,DWMC][经办人,JBR][金额,JE]', 'YW_CGRK', 0, '单据编号', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', '金额', '数量', '供应商,部门', '供应商', 1, 0, 'DC000000-0000-0000-0000-000000000001', 1);
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FSelectMX, FTable, FTableMX, FWhere, FWhereParent,
    FWhereMX, FOrder, FFilter, FTableName, FAttachMX, FAttachField, FGroup0, FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS,
    FSUMFIELDS, FDETAILSUMFIELDS, FHIDDENFIELDS, FCHECKFIELDS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (2, 2, '02', '销售', '销售出库单',
    'DJBH 单据编号,RQ 日期,KHBH 客户,DWMC 单位名称,BMBH 部门,JBR 经办人,JE 金额,SE 税额,JSHJ 价税合计,FVch 是否已作凭证',
    'DJBH 单据编号,HH 货号,SPMC 商品名称,SL 数量,DJ 单价,JE 金额,SE 税额,JSHJ 价税合计',
    'YW_XSCK', 'YW_XSCKMX', 'YW_XSCK.ORGCODE=''$OrgCode$''', '单据编号', 'DJBH', 'DJBH',
    '[单据编号,DJBH][单位名称,DWMC][经办人,JBR][金额,JE]', 'YW_XSCK', 0, '单据编号', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', '金额', '数量', '客户,部门', '客户', 1, 0, 'DC000000-0000-0000-0000-000000000001', 1);
INSERT INTO V_Vch(FID, OrderIndex, FType, FTypeName, FName, FSelect, FTable, FWhere, FOrder, FFilter, FTableName,
    FAttachField, FGroup0, FUPDATEWHERE, FDATEFIELD, FGUID, FGUIDALIAS, FHIDDENFIELDS, FDetailMX, FVch, FDataCenterGuid, IsVisible)
VALUES (3, 3, '03', '资金', '收款单',
    'DJBH 单据编号,RQ 日期,KHBH 客户,DWMC 单位名称,JBR 经办人,JE 金额,KMBM 科目编码2,FVch 是否已作凭证', 'YW_SK', 'YW_SK.ORGCODE=''$OrgCode$''',
    'DJBH', '[单据编号,DJBH][单位名称,DWMC][金额,JE]', 'YW_SK', '1', 'DJBH',
    'DJBH', 'RQ', 'DJBH', '单据编号', '客户,科目编码2', 0, 0, 'DC000000-0000-0000-0000-000000000001', 1);

-- 凭证模板: 一个接口方案(K3), 它的凭证字和科目表
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, FCLASS1, FCLASSNAME1, FCLASS2, FCLASSNAME2,
    FCLASS3, FCLASSNAME3, FCLASS4, FCLASSNAME4)
VALUES ('00000000-0000-0000-0000-0000000000A1', '01', '默认方案', 2, 'Data Source=k3.db', '01', '8', '供应商', '1', '客户',
    '2', '部门', '3', '职员');
INSERT INTO VOUCHERTYPE_ORG(ORGGUID, GUID, CODE, NAME) VALUES ('00000000-0000-0000-0000-0000000000A1', 'PZZ01', '01', '记');
INSERT INTO VOUCHERTYPE_ORG(ORGGUID, GUID, CODE, NAME) VALUES ('00000000-0000-0000-0000-0000000000A1', 'PZZ02', '02', '收');
INSERT INTO Account_ORG(ORGGUID, GUID, CODE, NAME, FULLNAME, FLEVEL, ISDETAIL, DIRECTION, PARENTGUID, ISCLASS1, CLASSCODE1, CLASSNAME1,
    ISCLASS2, CLASSCODE2, CLASSNAME2)
VALUES ('00000000-0000-0000-0000-0000000000A1', 'KM1002', '1002', '银行存款', '银行存款', 1, 1, 1, '', 0, '', '', 0, '', ''),
       ('00000000-0000-0000-0000-0000000000A1', 'KM1122', '1122', '应收账款', '应收账款', 1, 1, 1, '', 0, '', '', 1, '1', '客户'),
       ('00000000-0000-0000-0000-0000000000A1', 'KM1405', '1405', '库存商品', '库存商品', 1, 1, 1, '', 0, '', '', 0, '', ''),
       ('00000000-0000-0000-0000-0000000000A1', 'KM2202', '2202', '应付账款', '应付账款', 1, 1, 0, '', 1, '8', '供应商', 0, '', ''),
       ('00000000-0000-0000-0000-0000000000A1', 'KM2221', '2221', '应交税费', '应交税费', 1, 0, 0, '', 0, '', '', 0, '', ''),
       ('00000000-0000-0000-0000-0000000000A1', 'KM222101', '222101', '应交增值税', '应交税费_应交增值税', 2, 1, 0, 'KM2221', 0, '', '', 0, '', ''),
       ('00000000-0000-0000-0000-0000000000A1', 'KM6001', '6001', '主营业务收入', '主营业务收入', 1, 1, 0, '', 0, '', '', 0, '', '');

-- 业务项目/编码: 接口方案(指向 stubs/Packages 的财务软件替身库)与 ERP 的项目
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, PATH1, PATH2) VALUES ('F0000000-0000-0000-0000-000000000009', 'KIS', '金蝶KIS', 9, 'Data Source=kis.db', '01', 'kis.db', 'system.mdw');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000002', 'K3', '金蝶K3', 2, 'Data Source=k3.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000005', 'JSP', '金算盘', 5, 'Data Source=jsp.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, PATH1) VALUES ('F0000000-0000-0000-0000-000000000001', 'EAS', '金蝶EAS', 1, 'Data Source=eas.db', '01', 'http://127.0.0.1:8790/eas');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000003', 'U8', '用友U8', 3, 'Data Source=u8.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000007', 'BK', 'BK', 7, 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=bk.db', '01');
-- 其余财务软件各一个方案: 数据库为 stubs/Packages 的替身库; 经网络的服务(U8+ OpenAPI, EAS, NC XChange, SAP)在
-- stubs/FinanceServer(127.0.0.1:8790)
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, PATH1, PATH2) VALUES ('F0000000-0000-0000-0000-000000000004', 'NC', '用友NC', 4, 'Data Source=nc.db', '01', 'http://127.0.0.1:8790/nc/XChange?account=[组织机构]', 'ncxml');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, DBUSER) VALUES ('F0000000-0000-0000-0000-000000000008', 'LC', '浪潮GS', 8, 'Data Source=inspur.db', '0101', 'LC0019999');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000010', 'TPLUS', '用友T+', 10, 'Data Source=tplus.db;URL=http://127.0.0.1:8790/tplus', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, DBUSER) VALUES ('F0000000-0000-0000-0000-000000000011', 'PS', '浪潮PS', 11, 'Data Source=inspurps.db', '01', 'LC0019999');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000012', 'K3CLOUD', '金蝶K3 Cloud', 12, 'Data Source=k3cloud.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE, PATH1) VALUES ('F0000000-0000-0000-0000-000000000013', 'SAP', 'SAP', 13, 'Data Source=sap.db', '1000', 'Data Source=sapcenter.db');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000014', 'T3', '用友T3', 14, 'Data Source=t3.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000015', 'T6', '用友T6', 15, 'Data Source=t6.db', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000016', 'U8API', '用友U8+(OpenAPI)', 16, 'AppKey=erp;AppSecret=erp;FromAccount=erp;ToAccount=u8api;URL=http://127.0.0.1:8790/u8', '01');
INSERT INTO VOUCHERINTERFACESETTING(GUID, CODE, NAME, FTYPE, CONNSTRING, ORGCODE) VALUES ('F0000000-0000-0000-0000-000000000116', 'U8PLUS', '用友U8+', 16, 'Data Source=u8plus.db', '01');
INSERT INTO GL_SUPER VALUES ('S001', '01.001', '华北医药公司', '', '');
INSERT INTO GL_SUPER VALUES ('S002', '02', '康泰药业', '', '');
INSERT INTO GL_SUPER VALUES ('S003', '', '新供应商(未编码)', '', '');
INSERT INTO GL_SUPER VALUES ('S004', '01.002', '同仁药材', '', '');
INSERT INTO GL_CUSTOM VALUES ('C001', 'K01', '仁和医院', '', '');
INSERT INTO GL_CUSTOM VALUES ('C002', 'K02', '人民药房', '', '');
INSERT INTO GL_CUSTOM VALUES ('C003', 'K03', '第三医院', '', '');
INSERT INTO GL_DEPT VALUES ('01', '采购部', '');
INSERT INTO GL_DEPT VALUES ('02', '销售部', '');
INSERT INTO GL_DEPT VALUES ('03', '财务部', '');
INSERT INTO GL_RYK VALUES ('E01', '001', '张三', '');
INSERT INTO GL_RYK VALUES ('E02', '002', '李四', '');
INSERT INTO GL_RYK VALUES ('E03', '', '王五(未编码)', '');
INSERT INTO YW_KCK VALUES ('H001', '1.01', '阿莫西林', '0.25g*24');
INSERT INTO YW_KCK VALUES ('H002', '', '板蓝根颗粒(未编码)', '10g*20');
INSERT INTO YW_KCK VALUES ('H003', '1.03', '维C银翘片', '12片*2板');
INSERT INTO dataitem (GUID, Code, Name, DataitemTypeGuid) VALUES ('D1', '01', '医院', '20000508');
INSERT INTO dataitem (GUID, Code, Name, DataitemTypeGuid) VALUES ('D2', '02', '药店', '20000508');
INSERT INTO SUPPLIERS VALUES ('S001', '', 'HBYY', '华北医药公司', '');
INSERT INTO SUPPLIERS VALUES ('S002', '', 'KTYY', '康泰药业', '');
INSERT INTO CUSTOMERS VALUES ('C001', '', 'RHYY', '仁和医院', '');
INSERT INTO CUSTOMERS VALUES ('C002', '', 'RMYF', '人民药房', '');
INSERT INTO DEPARTMENTS VALUES ('D01', '', '采购部');
INSERT INTO DEPARTMENTS VALUES ('D02', '', '销售部');
INSERT INTO EMPLOYEES VALUES ('E01', '', '张三');
INSERT INTO EMPLOYEES VALUES ('E02', '', '李四');

-- 财务当前年度、期间; 业务数据中心(指向 stubs/Packages/yw.sql 的替身库)
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FinanceCurrYear', '2026');
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FinanceCurrPeriod', '12');
INSERT INTO DATACENTER(GUID, CODE, NAME, CONNSTRING, DATATYPE) VALUES ('DC000000-0000-0000-0000-000000000001', 'YW', '业务数据', 'Data Source=yw.db', 'SQLSERVER');

-- 002 财务数据导入 (frmDataImport)
-- ERP 的核算项目(核算项目对应的备选, 财务软件不列核算项目时)
INSERT INTO dataitem (GUID, Code, Name, DataitemTypeGuid, HELPCODE, NOTES) VALUES ('D1000-01', '01', '供应商', '1000', 'GYS', '供应商');
INSERT INTO dataitem (GUID, Code, Name, DataitemTypeGuid, HELPCODE, NOTES) VALUES ('D1000-02', '02', '客户', '1000', 'KH', '客户');
INSERT INTO dataitem (GUID, Code, Name, DataitemTypeGuid, HELPCODE, NOTES) VALUES ('D1000-03', '03', '部门', '1000', 'BM', '部门');

-- 002 基础数据导出 (frmDataOutput, frmDataOutput1)
-- 导出选项(全部基础数据); 导出查询(业务数据中心 yw.db): Common_Import_* 导出窗口的列表(TJBH 业务编号, 财务编码, 名称 ...),
-- YWTOFIN* 用友NC 的交换文件(code, name ...), EAS*OUT 金蝶EAS; [选择条件] 为选中的行
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'ExportItem', '供应商,客户,商品,职员,部门,供应商结算项目');
INSERT INTO DataQueryDefine(GUID, CODE, NAME, SELECTSQL, HiddenCols) VALUES
    ('Common_Import_Supplier', 'Common_Import_Supplier', '供应商', 'SELECT TJBH, TJBH 供应商编号, DWID 财务编码, MC 供应商名称, DZ 地址 FROM GL_SUPER ORDER BY TJBH', 'TJBH'),
    ('Common_Import_Customer', 'Common_Import_Customer', '客户', 'SELECT TJBH, TJBH 客户编号, DWID 财务编码, MC 客户名称, DZ 地址 FROM GL_CUSTOM ORDER BY TJBH', 'TJBH'),
    ('Common_Import_Materiel', 'Common_Import_Materiel', '商品', 'SELECT HH TJBH, HH 货号, SPID 财务编码, TYMC 商品通用名称, GG 规格, SL 税率 FROM YW_KCK ORDER BY HH', 'TJBH'),
    ('Common_Import_Employee', 'Common_Import_Employee', '职员', 'SELECT DH TJBH, DH 职员编号, RYID 财务编码, XM 职员名称 FROM GL_RYK ORDER BY DH', 'TJBH'),
    ('Common_Import_Department', 'Common_Import_Department', '部门', 'SELECT FDEPTID TJBH, FDEPTID 部门编号, BMID 财务编码, BMMC 部门名称 FROM GL_DEPT ORDER BY FDEPTID', 'TJBH'),
    ('Common_Import_SupBalItem', 'Common_Import_SupBalItem', '供应商结算项目', 'SELECT Code TJBH, Code 结算项目编号, FinanceCode 财务编码, Name 结算项目名称 FROM GL_GYSJSXM ORDER BY Code', 'TJBH'),
    ('YWTOFINGYS', 'YWTOFINGYS', 'NC 供应商', 'SELECT DWID code, MC name, DZ address FROM GL_SUPER WHERE 1=1 [选择条件] ORDER BY TJBH', ''),
    ('YWTOFINKH', 'YWTOFINKH', 'NC 客户', 'SELECT DWID code, MC name, DZ address FROM GL_CUSTOM WHERE 1=1 [选择条件] ORDER BY TJBH', ''),
    ('YWTOFINYWY', 'YWTOFINYWY', 'NC 职员', 'SELECT RYID code, XM name FROM GL_RYK WHERE 1=1 [选择条件] ORDER BY DH', ''),
    ('YWTOFINBM', 'YWTOFINBM', 'NC 部门', 'SELECT BMID code, BMMC name FROM GL_DEPT WHERE 1=1 [选择条件] ORDER BY FDEPTID', ''),
    ('YWTOFINGYSJSXM', 'YWTOFINGYSJSXM', 'NC 供应商结算项目', 'SELECT FinanceCode code, Name name FROM GL_GYSJSXM WHERE 1=1 [选择条件] ORDER BY Code', ''),
    ('EASSUPPLIEROUT', 'EASSUPPLIEROUT', 'EAS 供应商', 'SELECT TJBH, TJBH 供应商编号, DWID 财务编码, MC 供应商名称, DZ 地址 FROM GL_SUPER WHERE 1=1 [选择条件] ORDER BY TJBH', ''),
    ('EASCUSTOMOUT', 'EASCUSTOMOUT', 'EAS 客户', 'SELECT TJBH, TJBH 客户编号, DWID 财务编码, MC 客户名称, DZ 地址 FROM GL_CUSTOM WHERE 1=1 [选择条件] ORDER BY TJBH', '');

-- 002 财务对账 (frmReport)
-- 业务年度、期间(对账的默认期间); 浪潮余额的查询: [FYear] 年度, [FPeriod] 期间(MM), [DWBH] 方案的单位编号
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FStartYear', '2025');
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FStartPeriod', '1');
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FCurrYear', '2026');
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'FCurrPeriod', '3');
INSERT INTO DataQueryDefine(GUID, CODE, NAME, SELECTSQL) VALUES ('LCZWFZYS1TAX', 'LCZWFZYS1TAX', '浪潮供应商税金余额', 'SELECT ZWFZYS_WLDW DWBH, SUM(ZWFZYS_YE) FTAXYE FROM ZWFZYS WHERE ZWFZYS_KJND=''[FYear]'' AND ZWFZYS_KJQJ=''[FPeriod]'' AND ZWFZYS_DWBH=''[DWBH]'' AND ZWFZYS_KMBH LIKE ''2221%'' GROUP BY ZWFZYS_WLDW');
INSERT INTO DataQueryDefine(GUID, CODE, NAME, SELECTSQL) VALUES ('LCZWYFYE', 'LCZWYFYE', '浪潮应付账款余额', 'SELECT ZWFZYS_WLDW DWBH, SUM(ZWFZYS_YE) YE, SUM(ZWFZYS_JFJE) JFJE, SUM(ZWFZYS_DFJE) DFJE FROM ZWFZYS WHERE ZWFZYS_KJND=''[FYear]'' AND ZWFZYS_KJQJ=''[FPeriod]'' AND ZWFZYS_DWBH=''[DWBH]'' AND ZWFZYS_KMBH LIKE ''2202%'' GROUP BY ZWFZYS_WLDW');
INSERT INTO DataQueryDefine(GUID, CODE, NAME, SELECTSQL) VALUES ('LCZWYSYE', 'LCZWYSYE', '浪潮应收账款余额', 'SELECT ZWFZYS_WLDW DWBH, SUM(ZWFZYS_YE) YE, SUM(ZWFZYS_JFJE) JFJE, SUM(ZWFZYS_DFJE) DFJE FROM ZWFZYS WHERE ZWFZYS_KJND=''[FYear]'' AND ZWFZYS_KJQJ=''[FPeriod]'' AND ZWFZYS_DWBH=''[DWBH]'' AND ZWFZYS_KMBH LIKE ''1122%'' GROUP BY ZWFZYS_WLDW');
-- 已导出到财务的供应商、客户的财务代码(KM2); 2026年2、3月的应付、应收余额(浪潮的见 Packages/inspur.sql); 应付发票
UPDATE GL_SUPER SET KM2=DWID WHERE TJBH IN ('S001', 'S002', 'S004');
UPDATE GL_CUSTOM SET KM2=DWID WHERE TJBH='C002';
INSERT INTO CWYFYE VALUES ('S001', 2026, 2, 9000, 1000, 2000, 10000, 1000);
INSERT INTO CWYFYE VALUES ('S001', 2026, 3, 10000, 3000, 5000, 12000, 1300);
INSERT INTO CWYFYE VALUES ('S002', 2026, 3, 8000, 2000, 4000, 10000, 680);
INSERT INTO CWYFYE VALUES ('S003', 2026, 3, 0, 0, 800, 800, 104);
INSERT INTO CWYFYE VALUES ('S004', 2026, 3, 5000, 250.25, 1500.5, 6250.25, 195.07);
INSERT INTO CWYSYE VALUES ('C001', 2026, 3, 3000, 1000, 0, 4000);
INSERT INTO CWYSYE VALUES ('C002', 2026, 3, 20000, 6000, 5000, 21000);
INSERT INTO CWYSYE VALUES ('C003', 2026, 3, 0, 500, 0, 500);
INSERT INTO YFFP VALUES ('S001', 300, '2026-03-10');
INSERT INTO YFFP VALUES ('S001', 100, '2026-03-28');
INSERT INTO YFFP VALUES ('S002', 80, '2026-02-27');

-- 001 凭证生成 (frmVoucherMake)
-- 版本(SYSTEMPROFILE VersionType)
INSERT INTO SYSTEMPROFILE(KeyName, KeyValue) VALUES ('VersionType', 'Medicine');
-- 凭证模板(接口方案"默认方案"): 采购入库单的两个(一个按经办人分张), 销售出库单、收款单的各一个
INSERT INTO V_VchTemplate(FID, FName, FType, IsVisible, FDefault, FBodyTable, FVOUCHERSETTINGGUID, FGroupID)
VALUES (1, '采购入库凭证', '1', 1, 1, '', '00000000-0000-0000-0000-0000000000A1', 'PZZ01'),
       (2, '采购入库(按经办人分张)', '1', 1, 0, '经办人', '00000000-0000-0000-0000-0000000000A1', 'PZZ01'),
       (3, '销售出库凭证', '2', 1, 1, '', '00000000-0000-0000-0000-0000000000A1', 'PZZ01');
-- 凭证模板的分录与核算项目: FDC 0 借 1 贷; 核算项目 FAcctID/FVchID 为方案的第n个项目(1 供应商 2 客户 3 部门)
-- 1 采购入库凭证: 借 库存商品(金额)、进项税(税额), 贷 应付账款(价税合计, 按供应商; 部门为生成时所选的固定值)
-- 2 按经办人分张: 借 库存商品、进项税, 贷 应付账款(自动平衡)
-- 3 销售出库凭证: 借 应收账款(价税合计, 按客户拆分), 贷 主营业务收入(明细金额与数量, 每张单据一行), 贷 应交税费(生成时选下级科目)
-- 4 收款凭证: 借 银行存款, 贷 应收账款的下级科目(单据的科目编码2, 按客户拆分)
INSERT INTO V_VchTemplate(FID, FName, FType, IsVisible, FDefault, FBodyTable, FVOUCHERSETTINGGUID, FGroupID)
VALUES (4, '收款凭证', '3', 1, 1, '', '00000000-0000-0000-0000-0000000000A1', 'PZZ02');
INSERT INTO V_VchTemplateEntry(FID, FEntryID, ORDERINDEX, FDC, FAcctID, FAcctNumber, FBodyExp, FBodyExpDesc, FHeadExpDesc, FBillBody,
    FManyEntryKey, FAuto, IsSelectNextAccount, HasNextAccount, IsMultiItem)
VALUES (1, 1, 1, 0, 'KM1405', '1405', '金额', '', '采购入库 [START:单据编号]-[END:单据编号]', 0, '', 0, 0, 0, 0),
       (1, 2, 2, 0, 'KM222101', '222101', '税额', '', '进项税额', 0, '', 0, 0, 0, 0),
       (1, 3, 3, 1, 'KM2202', '2202', '价税合计', '', '应付[单位名称]', 0, '', 0, 0, 0, 0),
       (2, 1, 1, 0, 'KM1405', '1405', '金额', '', '[经办人]采购入库', 0, '', 0, 0, 0, 0),
       (2, 2, 2, 0, 'KM222101', '222101', '税额', '', '进项税额', 0, '', 0, 0, 0, 0),
       (2, 3, 3, 1, 'KM2202', '2202', '', '', '应付货款', 0, '', 1, 0, 0, 0),
       (3, 1, 1, 0, 'KM1122', '1122', '价税合计', '', '销售[单位名称]', 0, '', 0, 0, 0, 1),
       (3, 2, 2, 1, 'KM6001', '6001', '金额', '数量', '销售收入[单据编号]', 1, '单据编号', 0, 0, 0, 0),
       (3, 3, 3, 1, 'KM2221', '2221', '税额', '', '销项税额', 0, '', 0, 1, 0, 0),
       (4, 1, 1, 0, 'KM1002', '1002', '金额', '', '收款[单据编号]', 0, '', 0, 0, 0, 0),
       (4, 2, 2, 1, 'KM1122', '1122', '金额', '', '收[单位名称]货款', 0, '', 0, 0, 1, 1);
INSERT INTO V_VchTemplateItem(FID, FEntryID, FAcctID, FVchID, FFixed, FAISID)
VALUES (1, 3, 1, 1, '', '8'), (1, 3, 3, 3, '{部门}', '2'), (3, 1, 2, 2, '', '1'), (4, 2, 2, 2, '', '1');
-- 应收账款的下级科目(收款单的科目编码2 为其后缀)
INSERT INTO Account_ORG(ORGGUID, GUID, CODE, NAME, FULLNAME, FLEVEL, ISDETAIL, DIRECTION, PARENTGUID, ISCLASS2, CLASSCODE2, CLASSNAME2)
VALUES ('00000000-0000-0000-0000-0000000000A1', 'KM112201', '112201', '第三医院', '应收账款_第三医院', 2, 1, 1, 'KM1122', 1, '1', '客户');
-- 凭证编号, 会计期间, 生成后在 K3 中打开(1)与否, 选择项"部门"
INSERT INTO BillNumber(BillGuid, BillNo, Prefix, DateFormat, MaxNum, NumDigit) VALUES ('3001080', '3001080', '', '[年][月]', 0, 4);
INSERT INTO GLEndDate(FTYPE, FYEAR, FPERIOD, FSTARTDATE)
VALUES (6, 2026, 1, '2026-01-01'), (6, 2026, 2, '2026-02-01'), (6, 2026, 3, '2026-03-01'), (6, 2026, 4, '2026-04-01'),
       (6, 2026, 5, '2026-05-01'), (6, 2026, 6, '2026-06-01'), (6, 2026, 7, '2026-07-01'), (6, 2026, 8, '2026-08-01'),
       (6, 2026, 9, '2026-09-01'), (6, 2026, 10, '2026-10-01'), (6, 2026, 11, '2026-11-01'), (6, 2026, 12, '2026-12-01'),
       (6, 2027, 1, '2027-01-01');
INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'OpenK3Voucher', '0');
INSERT INTO DataSelectDefine(DataSelectType, NAME, TABLENAME) VALUES ('部门', '部门', 'GL_DEPT');

