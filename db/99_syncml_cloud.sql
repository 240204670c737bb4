-- The SyncML sync server stand-in's own database (stubs/SyncMLServer): the host program schema,
-- without rows (a copy of newrrs_cloud, made by 99_newrrs_cloud.sql).
\connect postgres
DROP DATABASE IF EXISTS syncml_cloud WITH (FORCE);
CREATE DATABASE syncml_cloud OWNER millewin TEMPLATE newrrs_cloud;
