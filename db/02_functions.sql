-- Helper functions of the host program database that the parts' own SQL calls.
\connect millewin
CREATE FUNCTION now_ts() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE FUNCTION today() RETURNS date LANGUAGE sql STABLE AS 'SELECT current_date';
-- Timestamp as text; the format defaults to ISO (YYYY-MM-DD HH24:MI:SS.MS).
CREATE FUNCTION ts2txt(ts timestamp, fmt text) RETURNS text LANGUAGE sql IMMUTABLE
    AS 'SELECT to_char(ts, coalesce(fmt, ''YYYY-MM-DD HH24:MI:SS.MS''))';
-- Its arguments as one text, a NULL counting as empty (the RRS patient searches join a doctor's names with it).
CREATE FUNCTION string(VARIADIC parts text[]) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT array_to_string(parts, '''')';
