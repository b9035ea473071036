-- Painting: paints, buckets, paint-bucket links, colour numbers; bucket state and chain records written by stations.
CREATE TABLE tb_PaintInfo (
  ID VARCHAR(36) PRIMARY KEY,
  PaintCode VARCHAR(50),
  PaintName VARCHAR(100),
  PaintModel VARCHAR(50),
  CarModelCode VARCHAR(50),
  IsUsing INT NOT NULL DEFAULT 1,
  IsPaint INT NOT NULL DEFAULT 1,
  CreateTime DATETIME,
  UserID VARCHAR(36)
);

CREATE TABLE tb_BucketInfo (
  ID VARCHAR(36) PRIMARY KEY,
  BucketCode VARCHAR(50),
  BucketName VARCHAR(100),
  IsUsing SMALLINT NOT NULL DEFAULT 1,
  CreateTime DATETIME,
  UserID VARCHAR(36)
);

CREATE TABLE tb_Paint_Bucket (
  ID VARCHAR(36) PRIMARY KEY,
  PaintID VARCHAR(36),
  BucketID VARCHAR(36),
  UserID VARCHAR(36)
);

CREATE TABLE tb_PaintColorInfo (
  ID VARCHAR(36) PRIMARY KEY,
  Color VARCHAR(50),
  Paint_No VARCHAR(50),
  StockNo VARCHAR(50),
  UserID VARCHAR(36)
);

CREATE TABLE tb_BucketState (
  ID VARCHAR(36) PRIMARY KEY,
  BucketCode VARCHAR(50),
  PaintCode VARCHAR(50),
  State VARCHAR(50),
  UpdateTime DATETIME
);

CREATE TABLE tb_ChainUpRecord (
  ID VARCHAR(36) PRIMARY KEY,
  BarCode VARCHAR(100),
  Flag INT NOT NULL DEFAULT 0,
  CreateTime DATETIME NOT NULL
);

CREATE TABLE tb_ChainDownRecord (
  ID VARCHAR(36) PRIMARY KEY,
  BarCode VARCHAR(100),
  CreateTime DATETIME NOT NULL
);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M06', '喷涂管理', NULL, NULL, 6),
  ('M0601', '油漆', 'M06', 'PaintInfo.aspx', 1),
  ('M0602', '漆桶', 'M06', 'BucketInfo.aspx', 2),
  ('M0603', '油漆漆桶', 'M06', 'Paint-Bucket.aspx', 3),
  ('M0604', '油漆色号', 'M06', 'PaintColorInfo.aspx', 4),
  ('M0605', '漆桶状态', 'M06', 'BucketState.aspx', 5),
  ('M0606', '上线记录', 'M06', 'ChaimUpRecord.aspx', 6),
  ('M0607', '下线记录', 'M06', 'ChaimDownRecord.aspx', 7);
