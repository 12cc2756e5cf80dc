-- The tables and columns that report_redeem.aspx reads.
-- CostTableProductTmp (ProductID, TotalProductCost) is optional: when it exists,
-- the date and month reports join it and show costs.
CREATE TABLE IF NOT EXISTS productgroup (
    ProductGroupID INT NOT NULL PRIMARY KEY,
    ProductGroupName VARCHAR(100) NOT NULL,
    Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS productdept (
    ProductDeptID INT NOT NULL PRIMARY KEY,
    ProductGroupID INT NOT NULL
);

CREATE TABLE IF NOT EXISTS products (
    ProductID INT NOT NULL PRIMARY KEY,
    ProductDeptID INT NOT NULL,
    ProductCode VARCHAR(50) NOT NULL,
    ProductName VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS productlevel (
    ProductLevelID INT NOT NULL PRIMARY KEY,
    ProductLevelName VARCHAR(100) NOT NULL,
    IsShop TINYINT NOT NULL DEFAULT 1,
    MasterShop TINYINT NOT NULL DEFAULT 0,
    Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS members (
    MemberID INT NOT NULL PRIMARY KEY,
    MemberCode VARCHAR(50) NOT NULL,
    MemberFirstName VARCHAR(100) NOT NULL,
    MemberLastName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS redeempointordertransaction (
    TransactionID INT NOT NULL,
    ComputerID INT NOT NULL,
    RedeemDate DATE NOT NULL,
    ShopID INT NOT NULL,
    MemberID INT NOT NULL,
    TransactionStatusID INT NOT NULL,
    PRIMARY KEY (TransactionID, ComputerID)
);

CREATE TABLE IF NOT EXISTS redeempointorderdetail (
    TransactionID INT NOT NULL,
    ComputerID INT NOT NULL,
    ProductID INT NOT NULL,
    Amount DECIMAL(18,4) NOT NULL,
    PointPerUnit DECIMAL(18,4) NOT NULL,
    TotalPoint DECIMAL(18,4) NOT NULL
);
