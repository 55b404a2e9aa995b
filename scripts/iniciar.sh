#!/usr/bin/env bash
# Starts a program of the project with the stand-ins of stubs/:
#   scripts/iniciar.sh principal [-nolock] [autostart true|false] [unified true|false]
#   scripts/iniciar.sh unificada
# Before the program it starts, when they are not running yet:
# - the Firebird server and the example ERP databases (scripts/firebird.sh; the tests' data set):
#   /var/lib/firebird/3.0/data/trayintegracao.fdb for Firebird connections and
#   /var/lib/firebird/3.0/data/trayintegracao_sqlserver.fdb behind the SQL Server stand-in;
# - the SQL Server stand-in on 127.0.0.1:1433;
# - the store API stand-in on http://127.0.0.1:8085/web_api (the tests' store data) and the
#   e-mail API stand-in on port 80 behind the hosts entry sendmail.example (mails in
#   /tmp/trayintegracao-emails).
# The program runs under Mono, under Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")/.."
RAIZ=$(pwd)
PROGRAMA=${1:-principal}
shift || true
DADOS=tests/TrayIntegracao.Tests/Dados

dotnet build TrayIntegracao.sln -v q -nologo > /tmp/trayintegracao-build.log || { cat /tmp/trayintegracao-build.log; exit 1; }

if [ ! -f /var/lib/firebird/3.0/data/trayintegracao.fdb ] || ! pidof fbguard > /dev/null; then
    scripts/firebird.sh > /dev/null
fi
if ! echo "select 1 from empresas;" | isql-fb -q -user INTEGRACAO -password integracao 127.0.0.1:/var/lib/firebird/3.0/data/trayintegracao.fdb | grep -q 1; then
    scripts/firebird.sh /var/lib/firebird/3.0/data/trayintegracao.fdb --load $DADOS/erp_teste.sql
fi
if [ ! -f /var/lib/firebird/3.0/data/trayintegracao_sqlserver.fdb ]; then
    scripts/firebird.sh /var/lib/firebird/3.0/data/trayintegracao_sqlserver.fdb --sqlserver --load $DADOS/erp_teste.sql
fi
scripts/hosts.sh

ouvindo() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2> /dev/null; }
if ! ouvindo 1433; then
    nohup mono stubs/SqlServer/bin/Debug/net48/SqlServerStandIn.exe --porta 1433 > /tmp/trayintegracao-sqlserver.log 2>&1 &
fi
if ! ouvindo 8085; then
    nohup mono stubs/TrayApi/bin/Debug/net48/TrayApi.exe --porta 8085 --porta-email 80 \
        --emails /tmp/trayintegracao-emails $DADOS/loja.json > /tmp/trayintegracao-loja.log 2>&1 &
fi
for _ in $(seq 1 50); do ouvindo 1433 && ouvindo 8085 && break; sleep 0.2; done

export LANG=pt_BR.UTF-8 MONO_IOMAP=all
case "$PROGRAMA" in
    principal) EXE=$RAIZ/TrayIntegracao.Apresentacao/bin/Debug/net48/TrayIntegracao.exe ;;
    unificada) EXE=$RAIZ/TrayIntegracao.Unificada/bin/Debug/net48/TrayIntegracao.Unificada.exe ;;
    *) echo "uso: scripts/iniciar.sh principal|unificada [argumentos]"; exit 2 ;;
esac
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$EXE" "$@"
else
    exec xvfb-run -a mono "$EXE" "$@"
fi
