-- Maintenance and checks: levels, items, plans, item versions, records; devices, check items, daily check versions and records.
CREATE TABLE tb_Device (
  ID VARCHAR(36) PRIMARY KEY,
  DeviceNo VARCHAR(50),
  DeviceName VARCHAR(100)
);

CREATE TABLE tb_KeepLevel (
  ID VARCHAR(36) PRIMARY KEY,
  KeepLevelName VARCHAR(50) NOT NULL,
  Sort INT NOT NULL DEFAULT 0
);

CREATE TABLE tb_KeepItems (
  ID VARCHAR(36) PRIMARY KEY,
  KeepLevelID VARCHAR(36),
  KeepItems VARCHAR(200),
  Des VARCHAR(200),
  UserID VARCHAR(36),
  CreateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdateTime DATETIME
);

CREATE TABLE tb_KeepPlan (
  ID VARCHAR(36) PRIMARY KEY,
  KeepLevelID VARCHAR(36),
  DeviceID VARCHAR(36),
  KeepDay DATETIME,
  Des VARCHAR(200),
  CreateTime DATETIME,
  UpdateTime DATETIME
);

CREATE TABLE tb_KeepVersion (
  ID VARCHAR(36) PRIMARY KEY,
  DeviceID VARCHAR(36),
  Version VARCHAR(50),
  Description VARCHAR(200),
  IsUseing INT NOT NULL DEFAULT 0,
  CreateUserID VARCHAR(36),
  CreateTime DATETIME,
  UpdateUserID VARCHAR(36),
  UpdateTime DATETIME
);

CREATE TABLE tb_KeepItemsVersion (
  ID VARCHAR(36) PRIMARY KEY,
  VersionID VARCHAR(36),
  KeepItemsID VARCHAR(36),
  CreateUserID VARCHAR(36)
);

CREATE TABLE tb_KeepRecord (
  ID VARCHAR(36) PRIMARY KEY,
  KeepPlanID VARCHAR(36),
  KeepItemsVersionID VARCHAR(36),
  Result VARCHAR(200),
  CheckUserID VARCHAR(36),
  ConfirmUserID VARCHAR(36),
  CheckDate DATETIME,
  CreateUserID VARCHAR(36),
  CreateTime DATETIME,
  UpdateUserID VARCHAR(36),
  UpdateTime DATETIME
);

CREATE TABLE tb_CheckItem (
  ID VARCHAR(36) PRIMARY KEY,
  DeviceID VARCHAR(36),
  CheckContent VARCHAR(200),
  Standard VARCHAR(200),
  Way VARCHAR(100),
  Cycle VARCHAR(50),
  CheckVersion VARCHAR(50),
  UserID VARCHAR(36),
  CreateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_CommonlyInspectionVersion (
  ID VARCHAR(36) PRIMARY KEY,
  DeviceID VARCHAR(36),
  Version VARCHAR(50),
  Description VARCHAR(200),
  IsUseing INT NOT NULL DEFAULT 0,
  CreateUserID VARCHAR(36),
  CreateTime DATETIME,
  UpdateUserID VARCHAR(36),
  UpdateTime DATETIME
);

CREATE TABLE tb_CommonlyInspection (
  ID VARCHAR(36) PRIMARY KEY,
  VersionID VARCHAR(36),
  InspectionContentID VARCHAR(36)
);

CREATE TABLE tb_CommonlyInspectionRecord (
  ID VARCHAR(36) PRIMARY KEY,
  CommonlyInspectionID VARCHAR(36),
  Result VARCHAR(200),
  CheckUserID VARCHAR(36),
  ConfirmUserID VARCHAR(36),
  CheckDate DATE,
  CheckType VARCHAR(50),
  ErrMes VARCHAR(200),
  CreateUserID VARCHAR(36),
  CreateTime DATETIME,
  UpdateUserID VARCHAR(36),
  UpdateTime DATETIME
);

INSERT INTO tb_KeepLevel (ID, KeepLevelName, Sort) VALUES
  ('7d0c1a9e-2b3f-4c5d-8e6f-000000000001', '一级保养', 1),
  ('7d0c1a9e-2b3f-4c5d-8e6f-000000000002', '二级保养', 2),
  ('7d0c1a9e-2b3f-4c5d-8e6f-000000000003', '三级保养', 3);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M08', '设备保养', NULL, NULL, 8),
  ('M0801', '保养项', 'M08', 'KeepItems.aspx', 1),
  ('M0802', '保养计划', 'M08', 'KeepPlan.aspx', 2),
  ('M0803', '保养项版本', 'M08', 'KeepVersion.aspx', 3),
  ('M0804', '保养记录', 'M08', 'KeepRecord.aspx', 4),
  ('M0805', '点检项', 'M08', 'CheckItem.aspx', 5),
  ('M0806', '日常点检', 'M08', 'CommonlyInspection.aspx', 6),
  ('M0807', '点检版本', 'M08', 'CommonlyInspectionVersion.aspx', 7);
