#!/usr/bin/env bash
# 构建并启动程序，它需要的替身都来自 stubs/（需要 X 显示：没有时用 xvfb-run -a bash start.sh）
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
dotnet build stubs/SiteServer -nologo -v q
# 网站替身的地址与 src/App.config 中的相同
mono stubs/SiteServer/bin/Debug/net48/SiteServer.exe http://127.0.0.1:18080/ stubs/SiteServer &
trap 'kill $!' EXIT
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit PATH="$PWD/stubs/path:$PATH"
cd src/bin/Debug/net48
mono PlayInternetAudiobook.exe
