#!/usr/bin/env bash
# Starts the local Firebird 3 server (Debian's firebird3.0-server) if it is not running, makes
# sure the ERP user exists, and creates an ERP database from TrayIntegracao.Repositorio's schema
# when it does not exist.
#   scripts/firebird.sh [database-file] [--recreate] [--sqlserver] [--load data.sql]
# The default database is /var/lib/firebird/3.0/data/trayintegracao.fdb, user INTEGRACAO,
# password integracao. --sqlserver creates the database that the SQL Server stand-in serves:
# there, as on SQL Server, Filtros.Filtros holds text. --load runs a script of data on it.
# Needs root (or sudo) to start the server.
set -euo pipefail
cd "$(dirname "$0")/.."

BANCO=/var/lib/firebird/3.0/data/trayintegracao.fdb
RECRIAR= ; SQLSERVER= ; CARGA=
while [ $# -gt 0 ]; do
    case "$1" in
        --recreate) RECRIAR=1 ;;
        --sqlserver) SQLSERVER=1 ;;
        --load) CARGA=$2; shift ;;
        *) BANCO=$1 ;;
    esac
    shift
done
USUARIO=INTEGRACAO
SENHA=integracao
if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi

if ! pidof fbguard > /dev/null; then
    $SUDO /etc/init.d/firebird3.0 start > /dev/null
fi
for _ in $(seq 1 50); do
    (exec 3<>/dev/tcp/127.0.0.1/3050) 2> /dev/null && break
    sleep 0.2
done

# The ERP user, allowed to create databases (the grant lands in the security database)
if ! gsec -user "$(. /etc/firebird/3.0/SYSDBA.password; echo "$ISC_USER")" \
          -password "$(. /etc/firebird/3.0/SYSDBA.password; echo "$ISC_PASSWORD")" \
          -display $USUARIO 2> /dev/null | grep -qi "^$USUARIO"; then
    . /etc/firebird/3.0/SYSDBA.password
    gsec -user "$ISC_USER" -password "$ISC_PASSWORD" -add $USUARIO -pw $SENHA
    AUXILIAR=/var/lib/firebird/3.0/data/auxiliar_permissao.fdb
    echo "CREATE DATABASE '127.0.0.1:$AUXILIAR' USER '$ISC_USER' PASSWORD '$ISC_PASSWORD';
          GRANT CREATE DATABASE TO USER $USUARIO; COMMIT; DROP DATABASE;" | isql-fb -q
fi

if [ -n "$RECRIAR" ] && [ -f "$BANCO" ]; then
    echo "DROP DATABASE;" | isql-fb -q -user $USUARIO -password $SENHA "127.0.0.1:$BANCO"
fi

if [ ! -f "$BANCO" ]; then
    echo "CREATE DATABASE '127.0.0.1:$BANCO' USER '$USUARIO' PASSWORD '$SENHA' PAGE_SIZE 8192 DEFAULT CHARACTER SET WIN1252;" | isql-fb -q
    ESQUEMA=TrayIntegracao.Repositorio/sql/erp_firebird.sql
    if [ -n "$SQLSERVER" ]; then
        sed 's/FILTROS BLOB SUB_TYPE 0,/FILTROS BLOB SUB_TYPE TEXT,/' $ESQUEMA > /tmp/erp_sqlserver_$$.sql
        ESQUEMA=/tmp/erp_sqlserver_$$.sql
    fi
    isql-fb -q -ch UTF8 -user $USUARIO -password $SENHA "127.0.0.1:$BANCO" -i $ESQUEMA
    if [ -n "$SQLSERVER" ]; then rm -f $ESQUEMA; fi
fi

if [ -n "$CARGA" ]; then
    isql-fb -q -ch UTF8 -user $USUARIO -password $SENHA "127.0.0.1:$BANCO" -i "$CARGA"
fi
