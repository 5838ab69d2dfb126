#!/usr/bin/env bash
# Installs what a clean machine lacks (Mono, and nginx with mono-fastcgi-server4 for the portal,
# from Debian), builds every project and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v nginx >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete nginx mono-fastcgi-server4
fi
export MONO_IOMAP=all
dotnet build Program.sln
dotnet test Program.sln --no-build
