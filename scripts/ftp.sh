#!/usr/bin/env bash
# Starts an FTP server on 127.0.0.1:21 (Debian's python3-pyftpdlib) for WelneLin's FtpManager,
# with the user and password of its FtpCredentials, serving /srv/trayintegracao-ftp (folders
# "exemplo" and "testes" inside), and points ftp.servidor.example at this machine.
set -euo pipefail
cd "$(dirname "$0")"
./hosts.sh
if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
RAIZ=/srv/trayintegracao-ftp
$SUDO mkdir -p $RAIZ/exemplo $RAIZ/testes
if ! (exec 3<>/dev/tcp/127.0.0.1/21) 2> /dev/null; then
    $SUDO nohup /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -w -d $RAIZ \
        -u 'usuario@servidor.example' -P '<FTP_PASSWORD>' > /tmp/trayintegracao-ftp.log 2>&1 &
    for _ in $(seq 1 50); do
        (exec 3<>/dev/tcp/127.0.0.1/21) 2> /dev/null && break
        sleep 0.2
    done
fi
