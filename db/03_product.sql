-- Products and moulds: products, product types, colours, car types, manufacturers, BOM, moulds.
CREATE TABLE tb_ProductType (
  ProductTypeID VARCHAR(36) PRIMARY KEY,
  ProductTypeNo VARCHAR(50),
  ProductTypeName VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Manufacturer (
  ID VARCHAR(36) PRIMARY KEY,
  ManufacturerName VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_CarType (
  ID VARCHAR(36) PRIMARY KEY,
  CarTypeName VARCHAR(50),
  ManufacturerID VARCHAR(36),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Product (
  ProductID VARCHAR(36) PRIMARY KEY,
  ProductTypeID VARCHAR(36),
  CarTypeID VARCHAR(36),
  StockNo VARCHAR(50),
  PartName VARCHAR(100),
  ProductName VARCHAR(100),
  ColorName VARCHAR(50),
  PartNo VARCHAR(50),
  `Rows` INT,
  Cols INT,
  Layers INT,
  PackCount INT,
  PackCountSize VARCHAR(50),
  PicturePath VARCHAR(200),
  Des VARCHAR(200),
  isImport INT NOT NULL DEFAULT 0,
  OpenFailNum INT,
  QLevel VARCHAR(50),
  IsPrintOneTag VARCHAR(10),
  IsPrintPackList VARCHAR(10),
  IsSupply VARCHAR(10),
  IsOneMore VARCHAR(10),
  BackPlatingNum INT,
  IsPlating VARCHAR(10),
  IsSame INT,
  CustomerNo VARCHAR(50),
  CarModelCode VARCHAR(50),
  ColorCodeB VARCHAR(50),
  IsHigh VARCHAR(10),
  PDFName VARCHAR(100),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Color (
  ID VARCHAR(36) PRIMARY KEY,
  ColorCode VARCHAR(50),
  ColorNo VARCHAR(50),
  ColorQQCode VARCHAR(50),
  ColorDQCode VARCHAR(50),
  Des VARCHAR(200),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Product_Color (
  ID VARCHAR(36) PRIMARY KEY,
  ProductID VARCHAR(36),
  ColorID VARCHAR(36)
);

CREATE TABLE tb_Bom (
  BomID VARCHAR(36) PRIMARY KEY,
  PartNo1 VARCHAR(50),
  PartNo2 VARCHAR(50),
  UserID VARCHAR(36)
);

CREATE TABLE tb_ModelInfo (
  ID VARCHAR(36) PRIMARY KEY,
  ModelName VARCHAR(100),
  ModelNo VARCHAR(50),
  PermanentAssetsNo VARCHAR(50),
  Tonnage VARCHAR(50),
  ServiceLife VARCHAR(50),
  Supplier VARCHAR(100),
  PartWeight VARCHAR(50),
  InjectionPeriod VARCHAR(50),
  LocatingRingSize VARCHAR(50),
  OutForm VARCHAR(50),
  ModelWeight VARCHAR(50),
  RunnerForm VARCHAR(50),
  ModelCavityNo VARCHAR(50),
  ModelSize VARCHAR(50),
  UserID VARCHAR(36)
);

CREATE TABLE tb_Model_Update (
  ID VARCHAR(36) PRIMARY KEY,
  ModelID VARCHAR(36),
  Purpose VARCHAR(200),
  State VARCHAR(50),
  Supplier VARCHAR(100),
  Remarks VARCHAR(200),
  AddTime DATETIME
);

CREATE TABLE tb_Model_Product (
  ID VARCHAR(36) PRIMARY KEY,
  ProuctID VARCHAR(36),
  ModelID VARCHAR(36)
);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M03', '产品模具', NULL, NULL, 3),
  ('M0301', '产品', 'M03', 'Product.aspx', 1),
  ('M0302', '产品类型', 'M03', 'ProductType.aspx', 2),
  ('M0303', '产品颜色', 'M03', 'ProductColor.aspx', 3),
  ('M0304', '颜色', 'M03', 'Color.aspx', 4),
  ('M0305', '车型', 'M03', 'CarType.aspx', 5),
  ('M0306', '制造商', 'M03', 'Manufacturer.aspx', 6),
  ('M0307', 'BOM', 'M03', 'Bom.aspx', 7),
  ('M0308', '模具', 'M03', 'ModelInfo.aspx', 8),
  ('M0309', '模具产品', 'M03', 'ModelProduct.aspx', 9);
