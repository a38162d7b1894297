#!/usr/bin/env bash
# Sets up a fresh test database, builds everything and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/setup.sh --fresh polls_test
dotnet build example/Example.csproj -nologo -v q
dotnet test tests/Tests.csproj -nologo
