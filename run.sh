#!/usr/bin/env bash
# Starts one program under Mono: ./run.sh <update|mapupdate|lite|main> [args]
set -u
cd "$(dirname "$0")"
program=${1:-}
[ $# -gt 0 ] && shift
case "$program" in
    update)    exe=001_Update/bin/Debug/net48/Update.exe; project=001_Update/Update.csproj ;;
    mapupdate) exe=014_MapUpdate/bin/Debug/net48/MapUpdate.exe; project=014_MapUpdate/MapUpdate.csproj ;;
    lite)      exe="018_VantagePointLite/bin/Debug/net48/VantagePoint Lite.exe"; project=018_VantagePointLite/VantagePointLite.csproj ;;
    main)      exe=019_MapSend/bin/Debug/net48/VantagePoint.exe; project=019_MapSend/MapSend.csproj ;;
    *) echo "usage: ./run.sh <update|mapupdate|lite|main> [args]" >&2; exit 2 ;;
esac
[ -f "$exe" ] || dotnet build "$project" -nologo -v q -clp:ErrorsOnly || exit 1
export MONO_IOMAP=all
export LANG=${LANG:-en_US.UTF-8}
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$exe" "$@"
else
    exec xvfb-run -a mono "$exe" "$@"
fi
