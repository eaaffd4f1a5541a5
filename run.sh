#!/usr/bin/env bash
# PriteNor's one entry point: "bash run.sh test" builds everything and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"

case "${1:-}" in
  test)
    dotnet test PriteNor.sln
    ;;
  *)
    echo "usage: bash run.sh test" >&2
    exit 2
    ;;
esac
