#!/usr/bin/env bash
# Builds and runs the CorrelatorSingle example. Correlator cuts its own path at the last backslash,
# as on Windows, so the example runs from a copy of its build folder whose name holds one.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CorrelatorSingle/example/CorrelatorExample.csproj -o out/example
rm -rf 'out\example'
cp -r out/example 'out\example'
dotnet 'out\example/CorrelatorExample.dll'
