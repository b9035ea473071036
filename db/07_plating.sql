-- Plating inspection and stock-in: rows written by the inspection and stock-in stations.
CREATE TABLE tb_InspectResult (
  ID VARCHAR(36) PRIMARY KEY,
  barcode VARCHAR(100) NOT NULL,
  side VARCHAR(10),
  position VARCHAR(50),
  workClass VARCHAR(20),
  productInfo VARCHAR(200),
  productOption VARCHAR(50),
  inspectResult VARCHAR(20),
  damnPosition VARCHAR(200),
  reason VARCHAR(200),
  InspectTimes VARCHAR(5) NOT NULL DEFAULT '1',
  createTime DATETIME NOT NULL
);

CREATE TABLE tb_StockIn (
  ID VARCHAR(36) PRIMARY KEY,
  barcode VARCHAR(100) NOT NULL,
  workClass VARCHAR(20),
  productInfo VARCHAR(200),
  color VARCHAR(50),
  createTime DATETIME NOT NULL
);

INSERT INTO tb_Menu (MenuID, MenuName, ParentMenuID, Url, Sort) VALUES
  ('M07', '电镀检测', NULL, NULL, 7),
  ('M0701', '检测记录', 'M07', 'PlatingInspection.aspx', 1),
  ('M0702', '抛光统计', 'M07', 'PlatingPolish.aspx', 2),
  ('M0703', '报废统计', 'M07', 'PlatingScrap.aspx', 3),
  ('M0704', '合格率趋势', 'M07', 'QualifiedTrendExcel.aspx', 4),
  ('M0705', '返修记录', 'M07', 'PlaitingInspectionRepair.aspx', 5),
  ('M0706', '外观分析', 'M07', 'AnalysisApi.aspx', 6),
  ('M0707', '喷涂入库', 'M07', 'StockIn.aspx', 7);
