-- Plans, assembly, traceability and displays: line-247 plans and box records, assembly plans and steps,
-- five-screen data, images and videos.
CREATE TABLE tb_Plan_247 (
  ID VARCHAR(36) PRIMARY KEY,
  OrderNo VARCHAR(50),
  Item INT,
  PartNo VARCHAR(50),
  OrderCount INT,
  Des VARCHAR(200),
  LyCount INT NOT NULL DEFAULT 0,
  RepairCount INT NOT NULL DEFAULT 0,
  ScrapCount1 INT NOT NULL DEFAULT 0,
  ScrapCount2 INT NOT NULL DEFAULT 0,
  CompleteCount INT NOT NULL DEFAULT 0,
  IsFinish INT NOT NULL DEFAULT 0,
  CreateTime DATETIME
);

-- Written by the line-247 packing station.
CREATE TABLE tb_Record_247 (
  ID VARCHAR(36) PRIMARY KEY,
  BoxNo VARCHAR(50),
  PartNo1 VARCHAR(50),
  PartNo2 VARCHAR(50),
  OrderNo VARCHAR(50),
  CreateTime DATETIME NOT NULL
);

CREATE TABLE tb_ZPPlan (
  ID VARCHAR(36) PRIMARY KEY,
  OrderNo VARCHAR(20),
  Item INT,
  PartNo VARCHAR(50),
  OrderDate DATETIME,
  OrderCount INT,
  ProductCount INT NOT NULL DEFAULT 0,
  CreateTime DATETIME
);

CREATE TABLE tb_ZPBom (
  ID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  ProductID1 VARCHAR(36),
  ProductID2 VARCHAR(36),
  MouldNo VARCHAR(50),
  Step INT,
  IsScanCode INT,
  IsPhoto INT,
  UserID VARCHAR(36)
);

-- Written by the job that prepares the five-screen display: bar categories and values, comma-separated.
CREATE TABLE tb_Report_FiveScreen (
  ID VARCHAR(36) PRIMARY KEY,
  TableName VARCHAR(50) NOT NULL,
  Categories TEXT,
  DataValue TEXT,
  CreateTime DATETIME NOT NULL
);

CREATE TABLE tb_Report_FiveScreenLast (
  ID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  StationNo VARCHAR(50),
  UseRate VARCHAR(20),
  PassRate VARCHAR(20),
  Remark1 VARCHAR(200),
  CreateTime DATETIME
);

CREATE TABLE tb_Report_FiveScreenStandard (
  ID VARCHAR(36) PRIMARY KEY,
  Name VARCHAR(50),
  LastYear DECIMAL(10,2), Jan DECIMAL(10,2), Feb DECIMAL(10,2), Mar DECIMAL(10,2), Apr DECIMAL(10,2), May DECIMAL(10,2), Jun DECIMAL(10,2),
  Jul DECIMAL(10,2), Aug DECIMAL(10,2), Sept DECIMAL(10,2), Oct DECIMAL(10,2), Nov DECIMAL(10,2), `Dec` DECIMAL(10,2),
  CreateTime DATETIME
);

CREATE TABLE tb_ImgVideo (
  ID VARCHAR(36) PRIMARY KEY,
  fileName VARCHAR(200),
  fileUrl VARCHAR(200),
  fileType VARCHAR(20),
  CreateTime DATETIME,
  UpdateTime DATETIME
);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M09', '计划追溯', NULL, NULL, 9),
  ('M0901', '247计划', 'M09', 'Plan_247.aspx', 1),
  ('M0902', '247装箱记录', 'M09', 'Record_247.aspx', 2),
  ('M0903', '装配计划', 'M09', 'ZPPlan.aspx', 3),
  ('M0904', '装配工步', 'M09', 'ZPBom.aspx', 4),
  ('M0905', '追溯查询', 'M09', 'RetrospectSearch.aspx', 5),
  ('M0906', '五屏显示', 'M09', 'FiveScreen.aspx', 6),
  ('M0907', '五屏去年数据', 'M09', 'FiveScreenLast.aspx', 7),
  ('M0908', '五屏标准', 'M09', 'FiveScreenStandard.aspx', 8),
  ('M0909', '图片视频', 'M09', 'ImgVideo.aspx', 9);
