-- Stand-in for an Oracle server: what the library's given SQL needs of Oracle that neither
-- PostgreSQL nor orafce has. Loaded by start.sh after db/schema.sql.

-- decode(text, number, ...) as Oracle does it, converting the text to a number before comparing:
-- Bank_Account_H.SelectByYear compares substr(year_month,5,6) with 1..12.
create function decode(expr text, search numeric, result numeric, otherwise numeric) returns numeric
    language sql immutable
    as 'select case when expr::numeric = search then result else otherwise end';

-- || as Oracle joins text: a NULL side counts as '', an empty result is NULL, and a number is
-- written as Oracle writes a NUMBER (120.5, .5, -.5). For the operand types the given statements
-- join: varchar with varchar or a string literal, and varchar with numeric.
create function oracle_concat(a varchar, b varchar) returns varchar
    language sql stable
    as 'select nullif(concat(a, b), '''')';
create function oracle_concat(a varchar, b numeric) returns varchar
    language sql stable
    as 'select oracle_concat(a, regexp_replace(trim_scale(b)::text, ''^(-?)0\.'', ''\1.'')::varchar)';
create operator || (leftarg = varchar, rightarg = varchar, function = oracle_concat);
create operator || (leftarg = varchar, rightarg = numeric, function = oracle_concat);
