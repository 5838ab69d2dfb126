#!/usr/bin/env bash
# Installs what a clean machine lacks (Mono from Debian), builds every project and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete
fi
export MONO_IOMAP=all
dotnet build Program.sln
dotnet test Program.sln --no-build
