-- Test data for the redeem report, loaded over db/schema.sql by tests/run.
CREATE TABLE CostTableProductTmp (ProductID INT NOT NULL PRIMARY KEY, TotalProductCost DECIMAL(18,4) NOT NULL);

INSERT INTO productgroup VALUES (1, 'เครื่องดื่ม', 0), (2, 'Snacks', 0), (3, 'Old Group', 1), (4, 'Empty Group', 0);
INSERT INTO productdept VALUES (10, 1), (20, 2), (30, 3);
INSERT INTO products VALUES (100, 10, 'P100', 'Coffee'), (101, 10, 'P101', 'Tea'), (200, 20, 'P200', 'Chips'), (300, 30, 'P300', 'Old Item');
INSERT INTO productlevel VALUES (1, 'Central Shop', 1, 0, 0), (2, 'North Shop', 1, 0, 0), (3, 'Head Office', 1, 1, 0),
    (4, 'Closed Shop', 1, 0, 1), (5, 'Warehouse', 0, 0, 0);
INSERT INTO members VALUES (1, 'M001', 'สมชาย', 'ใจดี'), (2, 'M002', 'Anna', 'Smith');
INSERT INTO CostTableProductTmp VALUES (100, 12.5), (101, 8), (200, 5);

INSERT INTO redeempointordertransaction VALUES
    (1, 1, '2026-03-05', 1, 1, 2),
    (2, 1, '2026-03-05', 2, 2, 2),
    (3, 1, '2026-03-05', 1, 2, 1),
    (4, 1, '2026-03-20', 1, 1, 2),
    (5, 1, '2026-04-02', 2, 1, 2);
INSERT INTO redeempointorderdetail VALUES
    (1, 1, 100, 2, 10, 20), (1, 1, 200, 1, 5, 5),
    (2, 1, 101, 3, 8, 24),
    (3, 1, 100, 9, 10, 90),
    (4, 1, 100, 1, 10, 10),
    (5, 1, 200, 4, 5, 20);
