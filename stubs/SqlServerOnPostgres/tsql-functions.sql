-- A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
-- The functions, the DATETIME type and the text + operator that T-SQL statements use. TsqlConnection runs
-- this script on the first open of each connection string in a process; it can also be run by hand
-- (psql -f) as the database owner. Running it again changes nothing.

BEGIN;

-- One runner at a time: CREATE OR REPLACE of the same function from two sessions at once fails.
SELECT pg_advisory_xact_lock(7150311);

-- SQL Server (us_english) reads 'mm.dd.yyyy' month first; so does PostgreSQL under MDY.
DO $$
BEGIN
    EXECUTE format('ALTER DATABASE %I SET DateStyle = %L', current_database(), 'ISO, MDY');
END
$$;
SET DateStyle = 'ISO, MDY';

CREATE OR REPLACE FUNCTION tsql_bit_equals(flag boolean, number integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT flag = (number <> 0) $$;
CREATE OR REPLACE FUNCTION tsql_bit_equals(flag boolean, number text) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT flag = (CAST(number AS integer) <> 0) $$;

DO $$
BEGIN
    -- CAST(x AS DATETIME)
    IF NOT EXISTS (SELECT 1 FROM pg_type WHERE typname = 'datetime' AND typnamespace = current_schema()::regnamespace) THEN
        CREATE DOMAIN datetime AS timestamp;
    END IF;
    -- 'a' + 'b' joins text as in T-SQL; NULL on either side gives NULL.
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    END IF;
    -- A BIT column compared with a number, as in CE.KILIT = 0.
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_bit_equals);
    END IF;
    -- A BIT column compared with a text parameter, as in ISPAID = '1'.
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = text, FUNCTION = tsql_bit_equals);
    END IF;
END
$$;

-- GETDATE(): local date and time without zone, milliseconds like DATETIME.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT localtimestamp(3) $$;

-- CONVERT(DATE|DATETIME, text, style); the rewriter turns CONVERT(type, x, style) into
-- CAST(tsql_datetime(x, style) AS type). Style 104 is dd.mm.yyyy.
CREATE OR REPLACE FUNCTION tsql_datetime(value text, style integer) RETURNS timestamp
    LANGUAGE plpgsql STABLE STRICT AS $$
BEGIN
    IF style = 104 THEN
        RETURN to_date(value, 'DD.MM.YYYY');
    END IF;
    RAISE EXCEPTION 'CONVERT style % is not supported', style;
END
$$;

-- A number as a DATETIME: days after 1900-01-01, as in DATEADD(mm, n, 0).
CREATE OR REPLACE FUNCTION tsql_datetime(days integer) RETURNS timestamp
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT timestamp '1900-01-01' + days * interval '1 day' $$;

-- Text as SQL Server reads it for a DATETIME (month first), or NULL when it is no date.
CREATE OR REPLACE FUNCTION tsql_try_datetime(value text) RETURNS timestamp
    LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN value::timestamp;
EXCEPTION WHEN others THEN
    RETURN NULL;
END
$$;

-- A DATEADD/DATEDIFF/DATEPART date part (the rewriter quotes the bare word) in one spelling.
CREATE OR REPLACE FUNCTION tsql_datepart_name(part text) RETURNS text
    LANGUAGE plpgsql IMMUTABLE STRICT AS $$
BEGIN
    CASE lower(part)
        WHEN 'year', 'yy', 'yyyy' THEN RETURN 'year';
        WHEN 'quarter', 'qq', 'q' THEN RETURN 'quarter';
        WHEN 'month', 'mm', 'm' THEN RETURN 'month';
        WHEN 'dayofyear', 'dy', 'y' THEN RETURN 'dayofyear';
        WHEN 'day', 'dd', 'd' THEN RETURN 'day';
        WHEN 'week', 'wk', 'ww' THEN RETURN 'week';
        WHEN 'weekday', 'dw', 'w' THEN RETURN 'weekday';
        WHEN 'hour', 'hh' THEN RETURN 'hour';
        WHEN 'minute', 'mi', 'n' THEN RETURN 'minute';
        WHEN 'second', 'ss', 's' THEN RETURN 'second';
        WHEN 'millisecond', 'ms' THEN RETURN 'millisecond';
        ELSE RAISE EXCEPTION '% is not a recognized date part', part;
    END CASE;
END
$$;

CREATE OR REPLACE FUNCTION dateadd(part text, number integer, value timestamp) RETURNS timestamp
    LANGUAGE sql STABLE STRICT AS $$
    SELECT value + number * CASE tsql_datepart_name(part)
        WHEN 'year' THEN interval '1 year'
        WHEN 'quarter' THEN interval '3 months'
        WHEN 'month' THEN interval '1 month'
        WHEN 'week' THEN interval '7 days'
        WHEN 'hour' THEN interval '1 hour'
        WHEN 'minute' THEN interval '1 minute'
        WHEN 'second' THEN interval '1 second'
        WHEN 'millisecond' THEN interval '1 millisecond'
        ELSE interval '1 day' END
$$;

CREATE OR REPLACE FUNCTION dateadd(part text, number integer, days integer) RETURNS timestamp
    LANGUAGE sql STABLE STRICT AS $$ SELECT dateadd(part, number, tsql_datetime(days)) $$;

-- The number of part boundaries crossed from startdate to enddate, as in T-SQL (weeks start on Sunday).
CREATE OR REPLACE FUNCTION datediff(part text, startdate timestamp, enddate timestamp) RETURNS integer
    LANGUAGE sql STABLE STRICT AS $$
    SELECT CASE tsql_datepart_name(part)
        WHEN 'year' THEN (extract(year FROM enddate) - extract(year FROM startdate))::integer
        WHEN 'quarter' THEN ((extract(year FROM enddate) * 4 + extract(quarter FROM enddate))
            - (extract(year FROM startdate) * 4 + extract(quarter FROM startdate)))::integer
        WHEN 'month' THEN ((extract(year FROM enddate) * 12 + extract(month FROM enddate))
            - (extract(year FROM startdate) * 12 + extract(month FROM startdate)))::integer
        WHEN 'week' THEN (floor((enddate::date - date '1900-01-07') / 7.0) - floor((startdate::date - date '1900-01-07') / 7.0))::integer
        WHEN 'hour' THEN ((extract(epoch FROM date_trunc('hour', enddate)) - extract(epoch FROM date_trunc('hour', startdate))) / 3600)::integer
        WHEN 'minute' THEN ((extract(epoch FROM date_trunc('minute', enddate)) - extract(epoch FROM date_trunc('minute', startdate))) / 60)::integer
        WHEN 'second' THEN (extract(epoch FROM date_trunc('second', enddate)) - extract(epoch FROM date_trunc('second', startdate)))::integer
        WHEN 'millisecond' THEN ((extract(epoch FROM date_trunc('milliseconds', enddate)) - extract(epoch FROM date_trunc('milliseconds', startdate))) * 1000)::integer
        ELSE enddate::date - startdate::date END
$$;

CREATE OR REPLACE FUNCTION datediff(part text, startdays integer, enddate timestamp) RETURNS integer
    LANGUAGE sql STABLE STRICT AS $$ SELECT datediff(part, tsql_datetime(startdays), enddate) $$;

-- DATEPART with T-SQL's numbering: weekday 1 is Sunday, week 1 is the week of 1 January.
CREATE OR REPLACE FUNCTION datepart(part text, value timestamp) RETURNS integer
    LANGUAGE sql STABLE STRICT AS $$
    SELECT CASE tsql_datepart_name(part)
        WHEN 'year' THEN extract(year FROM value)
        WHEN 'quarter' THEN extract(quarter FROM value)
        WHEN 'month' THEN extract(month FROM value)
        WHEN 'dayofyear' THEN extract(doy FROM value)
        WHEN 'day' THEN extract(day FROM value)
        WHEN 'week' THEN floor((extract(doy FROM value) + extract(dow FROM date_trunc('year', value)) - 1) / 7) + 1
        WHEN 'weekday' THEN extract(dow FROM value) + 1
        WHEN 'hour' THEN extract(hour FROM value)
        WHEN 'minute' THEN extract(minute FROM value)
        WHEN 'second' THEN floor(extract(second FROM value))
        ELSE floor(extract(milliseconds FROM value))::integer % 1000 END::integer
$$;

CREATE OR REPLACE FUNCTION year(value timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(year FROM value)::integer $$;

CREATE OR REPLACE FUNCTION month(value timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(month FROM value)::integer $$;

CREATE OR REPLACE FUNCTION day(value timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(day FROM value)::integer $$;

-- YEAR of text that holds a date; NULL when it holds none, so a test with ISDATE beside it
-- holds in whatever order the two are evaluated.
CREATE OR REPLACE FUNCTION year(value text) RETURNS integer
    LANGUAGE sql STABLE STRICT AS $$ SELECT year(tsql_try_datetime(value)) $$;

CREATE OR REPLACE FUNCTION isdate(value text) RETURNS integer
    LANGUAGE sql STABLE AS $$ SELECT CASE WHEN tsql_try_datetime(value) IS NULL THEN 0 ELSE 1 END $$;

-- The rewriter's CAST(tsql_truncate(x) AS INT): T-SQL drops the fraction where PostgreSQL rounds.
-- Whole numbers and text pass as they are.
CREATE OR REPLACE FUNCTION tsql_truncate(value double precision) RETURNS double precision
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trunc(value) $$;

CREATE OR REPLACE FUNCTION tsql_truncate(value numeric) RETURNS numeric
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trunc(value) $$;

CREATE OR REPLACE FUNCTION tsql_truncate(value integer) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT value $$;

CREATE OR REPLACE FUNCTION tsql_truncate(value bigint) RETURNS bigint
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT value $$;

CREATE OR REPLACE FUNCTION tsql_truncate(value text) RETURNS text
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT value $$;

-- LEN leaves trailing spaces out.
CREATE OR REPLACE FUNCTION len(value text) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT char_length(rtrim(value, ' ')) $$;

CREATE OR REPLACE FUNCTION replicate(value text, count integer) RETURNS text
    LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT CASE WHEN count < 0 THEN NULL ELSE repeat(value, count) END $$;

-- A LIKE pattern (%, _, [set], [^set]) as a regular expression.
CREATE OR REPLACE FUNCTION tsql_like_regex(pattern text) RETURNS text
    LANGUAGE plpgsql IMMUTABLE STRICT AS $$
DECLARE
    result text := '';
    inset boolean := false;
    c text;
BEGIN
    FOR i IN 1 .. char_length(pattern) LOOP
        c := substr(pattern, i, 1);
        IF inset THEN
            result := result || c;
            inset := c <> ']';
        ELSIF c = '[' THEN
            result := result || c;
            inset := true;
        ELSIF c = '%' THEN
            result := result || '.*';
        ELSIF c = '_' THEN
            result := result || '.';
        ELSIF strpos('\.^$|?*+(){}]', c) > 0 THEN
            result := result || '\' || c;
        ELSE
            result := result || c;
        END IF;
    END LOOP;
    RETURN result;
END
$$;

-- PATINDEX: where the pattern's first match starts (1-based), 0 when none. Like LIKE, the
-- pattern holds from the start of the text unless it opens with %, and to its end unless it
-- closes with %.
CREATE OR REPLACE FUNCTION patindex(pattern text, value text) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS $$
    SELECT regexp_instr(value,
        CASE WHEN left(pattern, 1) = '%' THEN '' ELSE '^' END
        || '(' || tsql_like_regex(substr(pattern,
                CASE WHEN left(pattern, 1) = '%' THEN 2 ELSE 1 END,
                char_length(pattern) - (CASE WHEN left(pattern, 1) = '%' THEN 1 ELSE 0 END)
                    - (CASE WHEN char_length(pattern) > 1 AND right(pattern, 1) = '%' THEN 1 ELSE 0 END)))
        || ')'
        || CASE WHEN right(pattern, 1) = '%' THEN '' ELSE '$' END)
$$;

COMMIT;
