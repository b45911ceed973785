#!/usr/bin/env bash
# Builds everything, then runs the tests inside the tool's network namespace (stubs/netns.sh)
# under Xvfb and Mono. Needs root (network namespaces). Arguments go on to dotnet test.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build
bash stubs/netns.sh
ip netns exec lst-app env MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" dotnet test --no-build "$@"
