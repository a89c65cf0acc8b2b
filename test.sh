#!/usr/bin/env bash
# Builds and runs every test. Correlator cuts its own path at the last backslash, as on Windows,
# so the tests run from a copy of their build folder whose name holds one.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/PipeGallery.Tests.csproj -o out/tests
rm -rf 'out\tests'
cp -r out/tests 'out\tests'
dotnet test 'out\tests/PipeGallery.Tests.dll'
