-- The Dispatch register's tables and data (run in sql_mode=ORACLE).
CREATE DATABASE IF NOT EXISTS phrms;
CREATE DATABASE IF NOT EXISTS hrm;
CREATE TABLE phrms.t_dispatch (
  serial_no NUMBER(10) NOT NULL,
  serial_no_alpha VARCHAR2(10),
  ttype NUMBER(1) NOT NULL, -- 1 = IN, 0 = OUT
  curr_date DATE,
  letter_no VARCHAR2(50),
  letter_date DATE,
  subject VARCHAR2(500),
  sr_name VARCHAR2(100),
  receiver VARCHAR2(100),
  CONSTRAINT UK_TDISPATCH UNIQUE (serial_no, serial_no_alpha, ttype)
);
CREATE TABLE hrm.tgbran (brcod NUMBER(5) PRIMARY KEY, brnam VARCHAR2(100));
INSERT INTO hrm.tgbran VALUES (9001, 'IT Division');
INSERT INTO hrm.tgbran VALUES (9002, 'Accounts Division');
INSERT INTO hrm.tgbran VALUES (9003, 'HR Division');
INSERT INTO hrm.tgbran VALUES (101, 'Head Office Branch');
CREATE USER IF NOT EXISTS dispatch@'127.0.0.1' IDENTIFIED BY 'dispatch';
GRANT ALL ON phrms.* TO dispatch@'127.0.0.1';
GRANT SELECT ON hrm.* TO dispatch@'127.0.0.1';
