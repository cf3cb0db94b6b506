#!/bin/bash
# Stand-in for the SQL Server database: PostgreSQL 15 with role root, database root and table RaporTasarimi.
set -e
pg_isready -q || { rm -f /run/postgresql/.s.* /run/postgresql/15-main.pid /var/lib/postgresql/15/main/postmaster.pid; pg_ctlcluster 15 main start; }
cd /tmp
su postgres -c psql <<'SQL'
select 'create role root superuser login' where not exists (select from pg_roles where rolname = 'root')\gexec
select 'create database root' where not exists (select from pg_database where datname = 'root')\gexec
SQL
psql -c "create table if not exists RaporTasarimi (Id int primary key, Data bytea)"
