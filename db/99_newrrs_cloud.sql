-- The NewRRS cloud stand-in's own database (stubs/NewRRSCloud): the host program schema, copied
-- from millewin once that is complete, without its rows.
\connect postgres
DROP DATABASE IF EXISTS newrrs_cloud WITH (FORCE);
-- A template must have no sessions (the load has just made millewin anew, as 00 does).
DO $$ BEGIN PERFORM pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = 'millewin' AND pid <> pg_backend_pid(); END $$;
CREATE DATABASE newrrs_cloud OWNER millewin TEMPLATE millewin;
\connect newrrs_cloud
DO $$ DECLARE t text; BEGIN
  FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'public' LOOP
    EXECUTE format('TRUNCATE TABLE %I CASCADE', t);
  END LOOP;
END $$;
-- A second workstation of the same doctor (tests/SyncRRS.Tests): the same empty schema.
DROP DATABASE IF EXISTS millewin_ws2 WITH (FORCE);
CREATE DATABASE millewin_ws2 OWNER millewin TEMPLATE newrrs_cloud;
