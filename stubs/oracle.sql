-- Stand-in for the Oracle built-ins the pages use and MariaDB's ORACLE mode lacks.
USE phrms;
DELIMITER //
-- TO_DATE(text, 'dd-mm-rrrr'): any punctuation between day, month and year; '' is NULL.
CREATE FUNCTION to_date(s VARCHAR2, f VARCHAR2) RETURN DATE AS
BEGIN
  IF s IS NULL OR TRIM(s) = '' THEN RETURN NULL; END IF;
  RETURN STR_TO_DATE(REGEXP_REPLACE(TRIM(s), '[^0-9]+', '-'), '%d-%m-%Y');
END;
//
CREATE FUNCTION to_number(s VARCHAR2) RETURN DOUBLE AS
BEGIN
  RETURN CAST(s AS DOUBLE);
END;
//
DELIMITER ;
