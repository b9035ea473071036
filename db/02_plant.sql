-- Plant and people: places, lines, stations, machines, operators, injection part settings.
CREATE TABLE tb_Place (
  PlaceID VARCHAR(36) PRIMARY KEY,
  FactoryID VARCHAR(36),
  PlaceName VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Line (
  LineID VARCHAR(36) PRIMARY KEY,
  PlaceID VARCHAR(36),
  LineName VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Station (
  StationID VARCHAR(36) PRIMARY KEY,
  LineID VARCHAR(36),
  StationNo VARCHAR(50),
  Des VARCHAR(200),
  ChangeMould INT NOT NULL DEFAULT 0,
  UserID VARCHAR(36)
);

CREATE TABLE tb_Machine (
  MachineID VARCHAR(36) PRIMARY KEY,
  MachineNo VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Operator (
  OperatorID VARCHAR(36) PRIMARY KEY,
  StationID VARCHAR(36),
  OperatorNo VARCHAR(50),
  OperatorName VARCHAR(50),
  OperatorPsw VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Plastic (
  ID VARCHAR(36) PRIMARY KEY,
  StockNo VARCHAR(50),
  PartNo VARCHAR(50),
  StationID VARCHAR(36),
  CycleTime INT NOT NULL DEFAULT 0,
  IsBackup INT NOT NULL DEFAULT 0,
  Weight INT NOT NULL DEFAULT 0,
  OpenDebugTime INT NOT NULL DEFAULT 0,
  PrinterNo INT NOT NULL DEFAULT 0,
  UserID VARCHAR(36)
);

-- The injection line that StationHandler.QueryForComboboxByLineID names.
INSERT INTO tb_Place (PlaceID, PlaceName) VALUES ('4b6f0a52-1c3e-4d7a-8e9f-000000000001', '注塑车间');
INSERT INTO tb_Line (LineID, PlaceID, LineName) VALUES ('68dd1857-5e78-43f9-a065-6be76335e7fe', '4b6f0a52-1c3e-4d7a-8e9f-000000000001', '注塑线');

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M02', '工厂建模', NULL, NULL, 2),
  ('M0201', '厂房', 'M02', 'Place.aspx', 1),
  ('M0202', '产线', 'M02', 'Line.aspx', 2),
  ('M0203', '工位', 'M02', 'Station.aspx', 3),
  ('M0204', '机台', 'M02', 'Machine.aspx', 4),
  ('M0205', '操作工', 'M02', 'Operator.aspx', 5),
  ('M0206', '注塑件设置', 'M02', 'Plastic.aspx', 6),
  ('M0207', '工厂', 'M02', 'Factory.aspx', 7),
  ('M0208', '设备', 'M02', 'Device.aspx', 8),
  ('M0209', '缺陷', 'M02', 'Defect.aspx', 9);
