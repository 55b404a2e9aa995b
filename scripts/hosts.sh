#!/usr/bin/env bash
# Points the fixed host names of the code at this machine, where their stand-ins run:
# the e-mail API (sendmail.example) and the FTP server of WelneLin (ftp.servidor.example).
set -euo pipefail
if [ "$(id -u)" = 0 ]; then SUDO=; else SUDO=sudo; fi
for nome in sendmail.example ftp.servidor.example; do
    if ! grep -qE "^127\.0\.0\.1\s.*\b$nome\b" /etc/hosts; then
        echo "127.0.0.1 $nome" | $SUDO tee -a /etc/hosts > /dev/null
    fi
done
