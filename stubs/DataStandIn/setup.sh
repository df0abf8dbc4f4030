#!/usr/bin/env bash
# Stand-in for the MS Access/Jet databases and the Windows ODBC administrator: creates the SQLite
# databases Issdb and ETReporterV1 from db/*.sql in DIR (default .data), writes DIR/odbc.ini with
# both DSNs (SQLite3 ODBC driver) and records each DSN's file under HKLM\SOFTWARE\ODBC\ODBC.INI\<dsn>
# as DBQ. Use it with: export ODBCINI=DIR/odbc.ini MONO_IOMAP=all
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
dir=$(mkdir -p "${1:-$top/.data}" && cd "${1:-$top/.data}" && pwd)
rm -f "$dir/issdb.db" "$dir/etreports.db"
sqlite3 "$dir/issdb.db" < "$top/db/issdb.sql"
sqlite3 "$dir/etreports.db" < "$top/db/etreports.sql"
cat > "$dir/odbc.ini" <<INI
[Issdb]
Driver=SQLite3
Database=$dir/issdb.db

[ETReporterV1]
Driver=SQLite3
Database=$dir/etreports.db
INI
csharp -e "
foreach (var dsn in new[] { new[] { \"Issdb\", \"$dir/issdb.db\" }, new[] { \"ETReporterV1\", \"$dir/etreports.db\" } })
    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\ODBC\ODBC.INI\\\" + dsn[0]).SetValue(\"DBQ\", dsn[1]);
" >/dev/null
echo "$dir/odbc.ini"
