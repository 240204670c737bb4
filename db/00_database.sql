-- The host program database and the role its DSN logs in with (see db/registry/); the database is
-- made anew on each load, so the schema files always start from empty.
DROP DATABASE IF EXISTS millewin WITH (FORCE);
DO $$ BEGIN
    IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'millewin') THEN
        CREATE ROLE millewin LOGIN PASSWORD 'millewin';
    END IF;
END $$;
CREATE DATABASE millewin OWNER millewin ENCODING 'UTF8' TEMPLATE template0;
\connect millewin
ALTER SCHEMA public OWNER TO millewin;
