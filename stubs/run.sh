#!/usr/bin/env bash
# Starts LearningEnglish as a user would, with stubs/DictionaryServer, the stand-in for the online
# dictionary, sound and update sites, answering as the proxy on a loopback port.
# Usage: bash stubs/run.sh [latest version the update site gives]
set -e
cd "$(dirname "$0")/.."
dotnet build LearningEnglish.sln --nologo -v quiet
port=${DICTIONARY_PORT:-18080}
mono stubs/DictionaryServer/bin/Debug/net48/DictionaryServer.exe "$port" "${1:-1.0.0.0}" &
server=$!
trap 'kill $server' EXIT
sleep 1
http_proxy=http://127.0.0.1:$port mono src/LearningEnglish/bin/Debug/net48/LearningEnglish.exe
