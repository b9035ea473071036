-- Injection: plans, shift records, product injection records, downtime, bad injection, barcodes.
CREATE TABLE tb_InjectionPlan (
  InjectionPlanID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  BeginTime DATETIME,
  EndTime DATETIME,
  StockNo VARCHAR(50),
  PartNo VARCHAR(200),
  ProductNature VARCHAR(50),
  workClass VARCHAR(20),
  PlanCount INT NOT NULL DEFAULT 0,
  RealCycle DECIMAL(10,2),
  JK_Weight INT,
  Waste_Weight INT,
  CompleteCount INT NOT NULL DEFAULT 0,
  BadCount INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 0,
  UserID VARCHAR(36)
);

CREATE TABLE tb_Injection_Record (
  ID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  workClass VARCHAR(20),
  JK_Weight INT,
  Waste_Weight INT,
  RecordDate DATETIME,
  StockNo VARCHAR(50),
  PartNo VARCHAR(50)
);

-- Written by the station: one row per product injection run.
CREATE TABLE tb_Product_Injection_w (
  ID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  StockNo VARCHAR(50),
  PartNo VARCHAR(50),
  Qty INT NOT NULL DEFAULT 0,
  RealCycle DECIMAL(10,2),
  JK_Weight DOUBLE,
  Waste_Weight DOUBLE,
  CreateTime DATETIME NOT NULL
);

-- Written by the station: start and end of each stop; staff classify it here.
CREATE TABLE tb_Injection_DownRecord (
  ID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  StartTime DATETIME,
  EndTime DATETIME,
  DownType VARCHAR(50),
  DownReason VARCHAR(100),
  Des VARCHAR(200),
  Remark1 VARCHAR(200)
);

CREATE TABLE tb_DownType (
  DownType VARCHAR(50) PRIMARY KEY,
  Sort INT NOT NULL DEFAULT 0
);

CREATE TABLE tb_DownReason (
  DownReason VARCHAR(100) PRIMARY KEY,
  Sort INT NOT NULL DEFAULT 0
);

-- Written by the stations: defects found at injection and at assembly, printed/scanned barcodes.
CREATE TABLE tb_BadInjection (
  ID VARCHAR(36) PRIMARY KEY,
  BarCode VARCHAR(100),
  StationID VARCHAR(36),
  BadType VARCHAR(50),
  Des VARCHAR(200),
  CreateTime DATETIME NOT NULL
);

CREATE TABLE tb_ZPBadInjection (
  ID VARCHAR(36) PRIMARY KEY,
  BarCode VARCHAR(100),
  StationID VARCHAR(36),
  BadType VARCHAR(50),
  Des VARCHAR(200),
  CreateTime DATETIME NOT NULL
);

CREATE TABLE tb_BarCode (
  ID VARCHAR(36) PRIMARY KEY,
  BarCode VARCHAR(100) NOT NULL,
  StationID VARCHAR(36),
  CreateTime DATETIME NOT NULL
);

INSERT INTO tb_DownType (DownType, Sort) VALUES ('换模', 1), ('维修', 2), ('待料', 3), ('计划停机', 4), ('其他', 5);
INSERT INTO tb_DownReason (DownReason, Sort) VALUES ('模具故障', 1), ('设备故障', 2), ('缺料', 3), ('换型', 4), ('其他', 5);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M04', '注塑管理', NULL, NULL, 4),
  ('M0401', '注塑计划', 'M04', 'InjectionPlan.aspx', 1),
  ('M0402', '注塑记录', 'M04', 'InjectionRecord.aspx', 2),
  ('M0403', '注塑废料记录', 'M04', 'InjectionWasteRecord.aspx', 3),
  ('M0404', '停机记录', 'M04', 'InjectionDownRecord.aspx', 4),
  ('M0405', '注塑不良查询', 'M04', 'BadInjectionSearch.aspx', 5),
  ('M0406', '装配注塑不良查询', 'M04', 'ZpBadInjectionSearch.aspx', 6),
  ('M0407', '条码记录', 'M04', 'BarCodeRecord.aspx', 7),
  ('M0408', '下线查重', 'M04', 'BarCodeRepeatSearch.aspx', 8);
