#!/usr/bin/env bash
# Sets up the example's database (kept from run to run), builds the example host and runs it.
# Usage: scripts/example.sh TITLE [QUESTION [ANSWER...]]
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/setup.sh polls_example
dotnet build example/Example.csproj -nologo -v q
mono example/bin/Debug/net48/Example.exe "$@"
