#!/usr/bin/env bash
# Installs Mono and gcc when they are missing, then builds every project: the library, the
# add-in, the stand-ins in stubs/ and the tests.
set -euo pipefail
cd "$(dirname "$0")"
missing=()
command -v mono >/dev/null 2>&1 || missing+=(mono-complete)
command -v gcc >/dev/null 2>&1 || missing+=(gcc)
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi
dotnet build Backend.slnx -nologo -v q
