#!/bin/bash
# Stands in for a printer (a device, which can't be had here): starts CUPS unless it runs and adds
# Debian's cups-pdf as the default printer "PDF" unless it is there. Mono's System.Drawing.Printing
# lists it, so DrawChart.PrintView's print preview has a page to show; what is printed becomes a
# PDF file (cups-pdf's folder). Needs root and `apt-get install -y cups printer-driver-cups-pdf`.
set -e
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
  cupsd
  for i in $(seq 30); do
    lpstat -r 2>/dev/null | grep -q "is running" && break
    sleep 1
  done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E
fi
lpadmin -d PDF
echo "CUPS ready, default printer: $(lpstat -d)"
