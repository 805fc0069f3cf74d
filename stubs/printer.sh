#!/usr/bin/env bash
# Stand-in for a printer (FormPrint): installs Debian's CUPS with the cups-pdf driver, starts the
# CUPS daemon and makes a PDF queue the default printer. Printed pages land as PDF files in ~/PDF.
set -euo pipefail
if ! dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
fi
# Runs as root: let cups-pdf write into the user's own home.
sed -i 's|^#\?Out .*|Out ${HOME}/PDF|' /etc/cups/cups-pdf.conf
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    (cupsd || /usr/sbin/cupsd) 2>/dev/null || true
    for _ in $(seq 1 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null \
        || lpadmin -p PDF -E -v cups-pdf:/ -m "$(lpinfo -m | awk '/CUPS-PDF/ {print $1; exit}')"
fi
lpadmin -d PDF
lpstat -d
