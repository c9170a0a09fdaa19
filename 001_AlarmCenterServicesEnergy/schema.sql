-- Tables of the energy module: one per model class, one column per stored property.
CREATE TABLE IF NOT EXISTS `Building` (
  `ID` VARCHAR(36) NOT NULL PRIMARY KEY,
  `BuildCode` VARCHAR(50),
  `Name` VARCHAR(100),
  `AliasName` VARCHAR(100),
  `Owner` VARCHAR(100),
  `State` INT,
  `DistrictCode` VARCHAR(50),
  `BuildAddr` VARCHAR(200),
  `Long` FLOAT,
  `Lat` FLOAT,
  `BuildYear` INT,
  `UpFloor` INT,
  `DownFloor` INT,
  `FuncCode` VARCHAR(50),
  `TotalArea` FLOAT,
  `AirArea` FLOAT,
  `HeatArea` FLOAT,
  `AirType` VARCHAR(50),
  `HeatType` VARCHAR(50),
  `BodyCoef` FLOAT,
  `StruType` VARCHAR(50),
  `WallMatType` VARCHAR(50),
  `WallWarmType` VARCHAR(50),
  `WallWinType` VARCHAR(50),
  `GlassType` VARCHAR(50),
  `WinFrameType` VARCHAR(50),
  `IsStandard` BOOLEAN,
  `DesignDept` VARCHAR(100),
  `WorkDept` VARCHAR(100),
  `CreateTime` DATETIME,
  `CreateUser` VARCHAR(50),
  `MonitorDate` DATETIME,
  `AcceptDate` DATETIME
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `Area` (
  `ID` VARCHAR(36) NOT NULL PRIMARY KEY,
  `Name` VARCHAR(100),
  `ParentID` VARCHAR(36)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `BuildingArea` (
  `ID` VARCHAR(36) NOT NULL PRIMARY KEY,
  `BuildingID` VARCHAR(36),
  `AreaID` VARCHAR(36)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `EnergyItem` (
  `ID` VARCHAR(36) NOT NULL PRIMARY KEY,
  `Code` VARCHAR(20),
  `Name` VARCHAR(100),
  `ParentCode` VARCHAR(20),
  `Type` VARCHAR(10),
  `Unit` VARCHAR(20),
  `Fml` VARCHAR(500),
  `State` INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `YCEnergyItem` (
  `ID` VARCHAR(36) NOT NULL PRIMARY KEY,
  `EnergyItemID` VARCHAR(36),
  `AreaID` VARCHAR(36),
  `EquipNo` INT,
  `YCNo` INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `Equip` (
  `equip_no` INT NOT NULL PRIMARY KEY,
  `equip_nm` VARCHAR(100)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS `Ycp` (
  `equip_no` INT NOT NULL,
  `yc_no` INT NOT NULL,
  `yc_nm` VARCHAR(100),
  PRIMARY KEY (`equip_no`, `yc_no`)
) DEFAULT CHARSET = utf8mb4;
