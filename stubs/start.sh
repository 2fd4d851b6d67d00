#!/bin/sh
# Starts PrinoVex on this machine with the stand-ins of stubs/ (see README.md): lays out the sample
# Windows computers and Exchange server that they answer for, then runs the built program, under
# Xvfb when there is no display.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p /EXCH1 /PC1/C/Mail /PC3/C/Mail
cp -n "$here"/sample/pst/*.pst /PC1/C/Mail/
cp -n "$here"/sample/pst/Archive.pst /PC3/C/Mail/
[ -e '/PC1/C$' ] || ln -s /PC1/C '/PC1/C$'
rm -rf /PC2
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
    exec mono "$here/../PrinoVex/bin/Debug/net48/PrinoVex.exe"
fi
exec xvfb-run -a -s "-screen 0 1280x900x24" mono "$here/../PrinoVex/bin/Debug/net48/PrinoVex.exe"
