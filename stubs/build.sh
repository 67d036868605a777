#!/bin/sh
# Builds the Linux stand-in for user32/gdi32 (libuser32.so) into the given folder, the exe's
# folder, and puts the dllmap config beside the exe.  Usage: bash stubs/build.sh <outdir>
set -e
out="${1:?usage: build.sh <outdir>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libuser32.so" "$here/win32_standin.c" -lX11 -lXext -lXcomposite -lgdiplus
cp "$here/LanveVan.exe.config" "$out/LanveVan.exe.config"
