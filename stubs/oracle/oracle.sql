-- Stand-in for an Oracle server: what the library's given SQL needs of Oracle that neither
-- PostgreSQL nor orafce has. Loaded by start.sh after db/schema.sql.

-- decode(text, number, ...) as Oracle does it, converting the text to a number before comparing:
-- Bank_Account_H.SelectByYear compares substr(year_month,5,6) with 1..12.
create function decode(expr text, search numeric, result numeric, otherwise numeric) returns numeric
    language sql immutable
    as 'select case when expr::numeric = search then result else otherwise end';
