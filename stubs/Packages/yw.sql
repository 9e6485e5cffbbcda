-- Stand-in for the ERP's business data centre (DATACENTER 'YW', Data Source=yw.db): the business tables that the
-- bill types (V_Vch) and the export queries (DataQueryDefine) read, a few rows each.

-- 002 基础数据导出 (frmDataOutput, frmDataOutput1)
-- 供应商、客户: TJBH 编号, DWID 财务编码, DWMC 名称, DZ 地址; 商品: HH 货号, SPID 财务编码, TYMC 通用名称, GG 规格, SL 税率;
-- 职员: DH 编号, RYID 财务编码, XM 姓名; 部门: FDEPTID 编号, BMID 财务编码, BMMC 名称; 供应商结算项目: Code, FinanceCode, Name
CREATE TABLE GL_SUPER (TJBH VARCHAR(50) PRIMARY KEY, DWID VARCHAR(50), DWMC VARCHAR(100), DZ VARCHAR(200));
CREATE TABLE GL_CUSTOM (TJBH VARCHAR(50) PRIMARY KEY, DWID VARCHAR(50), DWMC VARCHAR(100), DZ VARCHAR(200));
CREATE TABLE YW_KCK (HH VARCHAR(50) PRIMARY KEY, SPID VARCHAR(50), TYMC VARCHAR(100), GG VARCHAR(100), SL DECIMAL(5,2));
CREATE TABLE GL_RYK (DH VARCHAR(50) PRIMARY KEY, RYID VARCHAR(50), XM VARCHAR(100));
CREATE TABLE GL_DEPT (FDEPTID VARCHAR(50) PRIMARY KEY, BMID VARCHAR(50), BMMC VARCHAR(100));
CREATE TABLE GL_GYSJSXM (Code VARCHAR(50) PRIMARY KEY, FinanceCode VARCHAR(50), Name VARCHAR(100));
INSERT INTO GL_SUPER VALUES ('G001', '01.003', '恒安医药', '北京市'), ('G002', '01.004', '天元制药', '天津市'), ('G003', '04', '南方药业', '广州市');
INSERT INTO GL_CUSTOM VALUES ('C101', 'K11', '仁济医院', '上海市'), ('C102', 'K12', '康复医院', '南京市'), ('C103', 'K13', '百姓大药房', '杭州市');
INSERT INTO YW_KCK VALUES ('H101', '1.11', '布洛芬缓释胶囊', '0.3g*20', 13), ('H102', '1.12', '感冒灵颗粒', '10g*9', 13), ('H103', '1.13', '葡萄糖注射液', '250ml', 9);
INSERT INTO GL_RYK VALUES ('Y01', '101', '赵六'), ('Y02', '102', '钱七'), ('Y03', '103', '孙八');
INSERT INTO GL_DEPT VALUES ('B01', '11', '质量部'), ('B02', '12', '储运部'), ('B03', '13', '信息部');
INSERT INTO GL_GYSJSXM VALUES ('J01', 'J01', '预付货款'), ('J02', 'J02', '应付货款'), ('J03', 'J03', '质保金');

-- 001 凭证生成 (frmVoucherMake)

