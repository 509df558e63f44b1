#!/usr/bin/env bash
# Creates the MariaDB user and databases of the sample data on localhost (run as root):
# biblecrawler (the same rows as data/SQLite/biblecrawler.s3db), MT (the MT variants that passages show as MT.MTVAR)
# and wihebplus (the Emdros stand-in's objects).
set -e
cd "$(dirname "$0")"
mariadb <<'SQL'
DROP DATABASE IF EXISTS biblecrawler;
CREATE DATABASE biblecrawler CHARACTER SET utf8mb4 COLLATE utf8mb4_bin;
CREATE USER IF NOT EXISTS 'biblecrawler'@'localhost' IDENTIFIED BY 'biblecrawler';
GRANT ALL ON biblecrawler.* TO 'biblecrawler'@'localhost';
SQL
mariadb --init-command="SET SESSION sql_mode='NO_BACKSLASH_ESCAPES'" biblecrawler < biblecrawler.sql
mariadb <<'SQL'
DROP DATABASE IF EXISTS MT;
CREATE DATABASE MT CHARACTER SET utf8mb4 COLLATE utf8mb4_bin;
CREATE TABLE MT.MTVAR AS SELECT * FROM biblecrawler.mtvar;
GRANT SELECT ON MT.* TO 'biblecrawler'@'localhost';
DROP DATABASE IF EXISTS wihebplus;
CREATE DATABASE wihebplus CHARACTER SET utf8mb4 COLLATE utf8mb4_bin;
CREATE USER IF NOT EXISTS 'emdf'@'localhost' IDENTIFIED BY 'changeme';
GRANT ALL ON wihebplus.* TO 'emdf'@'localhost';
SQL
mariadb wihebplus < wihebplus.sql
