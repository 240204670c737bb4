-- The host program database and the role its DSN logs in with (see db/registry/); made anew on
-- each load, so the schema files always start from empty.
DROP DATABASE IF EXISTS millewin WITH (FORCE);
DROP ROLE IF EXISTS millewin;
CREATE ROLE millewin LOGIN PASSWORD 'millewin';
CREATE DATABASE millewin OWNER millewin ENCODING 'UTF8' TEMPLATE template0;
\connect millewin
ALTER SCHEMA public OWNER TO millewin;
