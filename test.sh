#!/usr/bin/env bash
# 构建全部并运行全部测试（Xvfb 上的 openbox 窗口管理器让最小化到托盘能发生）
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit PATH="$PWD/stubs/path:$PATH"
xvfb-run -a -s "-screen 0 1024x768x24" sh -c 'openbox >/dev/null 2>&1 & timeout 900 dotnet test tests/PlayInternetAudiobook.Tests'
