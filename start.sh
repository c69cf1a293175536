#!/bin/sh
# Builds the program and its stand-in tools when needed, then starts it; under Xvfb when no
# display is set.
cd "$(dirname "$0")" || exit 1
dotnet build src/Mp4Gui.csproj -v q -nologo || exit 1
if [ -n "$DISPLAY" ]; then
    exec mono bin/Mp4Gui.exe "$@"
else
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono bin/Mp4Gui.exe "$@"
fi
